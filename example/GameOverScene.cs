/*
 * Assembles the game's end-of-run screens, and the services they lean on, entirely from code, then
 * lets a caller replay the end of a run. Build resets the engine and each outside service before
 * any object exists, so a build never meets objects left by an earlier one. BuildScene makes the
 * level graph, then the core and service roots, then runs BuildShop, BuildLevelUp, BuildResults
 * and BuildMissions in that order, because each later builder reads fields that an earlier one
 * set. It finally wires the HUD to the level-up and results components and switches the chosen
 * roots on. PlayRun needs BuildScene to have finished, since it reads missionManager, missionRows
 * and gameMode.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds the game-over scene in code, as the Unity scene would hold it: every object starts
/// inactive, gets its components and inspector values, and is then activated, so Awake and
/// OnEnable see the values set. The results screen, the level-up window and the purchase-hack
/// window stay closed until the game opens them.
/// </summary>
public class GameOverScene
{
	public Graph levels;
	public Blackboard blackboard;
	public BravoAnalytics analytics;
	public GameMode gameMode;
	public GameHud gameHud;
	public SoundManager sound;
	public BravoFacebookManager facebook;
	public RunbotTapjoy tapjoy;
	public RunbotShop shop;
	/// <summary>
	/// The six shop items. BuildShop fills them before anything else reads them, because the
	/// results screen and the purchase-hack window point at coinDoubler and xpDoubler.
	/// </summary>
	public InAppRunbotShopItem coinDoubler, xpDoubler, removeAds, xpBoost, coinsPack, batteryPack;
	/// <summary>
	/// One row per shop item, in the same order as shop.items.
	/// </summary>
	public RunbotShopInAppItem[] shopRows;
	public PurchaseHackWindow purchaseHackWindow;
	public ScoresGameOverHudOld results;
	public GameOverLevelUpCanvas levelUp;
	public BoxReward box;
	public BravoMissionManager missionManager;
	public MissionsMenuRow[] missionRows;
	public RunbotMoneyReward batteriesReward, coinsReward;

	/// <summary>
	/// Experience to reach each level.
	/// </summary>
	public static readonly float[] levelTable = { 0, 100, 250, 450, 700, 1000, 1400, 1900, 2500, 3200 };

	/// <summary>
	/// A fresh start of the game: the scene is built anew and the outside services start empty.
	/// </summary>
	public static GameOverScene Build()
	{
		// Every Reset runs before the first object is made. Engine.Reset destroys the roots of an
		// earlier build and restarts time and the frame count at zero.
		Engine.Reset();
		FuseAPI.Reset();
		GameAnalytics.Reset();
		Adjust.Reset();
		FB.Reset();
		TapjoyPlugin.Reset();
		Prime31.InAppBilling.Reset();
		com.gi.adslibrary.AdsLibBinding.Reset();
		Application.LoadLevel("Game");

		GameOverScene scene = new GameOverScene();
		scene.BuildScene();
		return scene;
	}

	private void BuildScene()
	{
		// Each levelTable value becomes one Graph level's metersForLevel, in table order, so the
		// graph gets ten levels running from 0 to 3200.
		levels = ScriptableObject.CreateInstance<Graph>();
		foreach (float experience in levelTable)
			levels.levels.Add(new Graph.Level { metersForLevel = experience });

		GameObject core = Root("Blackboard");
		// ExperienceModule gets the graph before Blackboard is added. Neither wakes until this
		// root is switched on at the end of BuildScene.
		core.AddComponent<ExperienceModule>().levelsGraph = levels;
		blackboard = core.AddComponent<Blackboard>();

		GameObject analyticsObject = Root("BravoAnalytics");
		analytics = analyticsObject.AddComponent<BravoAnalytics>();
		analytics.fuseAndroidApiKey = "runbot-fuse-android";
		analytics.fuseAppleApiKey = "runbot-fuse-ios";

		GameObject services = Root("Services");
		services.AddComponent<AudioSource>();
		sound = services.AddComponent<SoundManager>();
		facebook = services.AddComponent<BravoFacebookManager>();
		facebook.facebookAppId = "runbot-facebook";
		services.AddComponent<BravoEveryplayManager>();
		services.AddComponent<QualitySettingsConfigurator>();
		services.AddComponent<SkinsManager>();
		tapjoy = services.AddComponent<RunbotTapjoy>();
		tapjoy.androidToken = "runbot-tapjoy-android";
		tapjoy.androidSecretKey = "runbot-tapjoy-android-key";
		tapjoy.iosToken = "runbot-tapjoy-ios";
		tapjoy.iosSecretKey = "runbot-tapjoy-ios-key";

		GameObject modeObject = Root("GameMode");
		gameMode = modeObject.AddComponent<GameMode>();
		// The player sits on a child whose own flag is active, but it stays out of the hierarchy
		// until the GameMode root is switched on.
		gameMode.runbotPlayer = Child(modeObject.transform, "Runbot").AddComponent<RunbotPlayer>();

		// Order matters here. BuildResults reads coinDoubler, xpDoubler and purchaseHackWindow
		// from BuildShop, and BuildLevelUp hands the box the levels graph built above.
		BuildShop();
		BuildLevelUp();
		BuildResults();
		BuildMissions();

		// The HUD is built last because it takes the level-up canvas and the results component
		// that the builders above created.
		GameObject hud = Root("GameHud");
		gameHud = hud.AddComponent<GameHud>();
		gameHud.facebookScores = hud.AddComponent<FacebookScores>();
		gameHud.rankReatchedUpgradeAvailible = levelUp;
		gameHud.scoresGameOverHud = results;

		// Roots wake in this order, so the Blackboard and the services, SoundManager.Instance and
		// BravoShop.Instance among them, are set before the HUD and the missions wake.
		// BuyParticles, like the windows left closed, is not in the list and stays inactive.
		foreach (GameObject root in new[] { core, analyticsObject, services, modeObject, shop.gameObject, hud, missionManager.gameObject })
			root.SetActive(true);
	}

	private void BuildShop()
	{
		GameObject shopObject = Root("Shop");
		shop = shopObject.AddComponent<RunbotShop>();
		coinDoubler = Item("CoinDoubler", "com.runbot.coindoubler", "1.99", RunbotSaveGame.COIN_TYPES.Soft, 0, false);
		xpDoubler = Item("XpDoubler", "com.runbot.xpdoubler", "1.99", RunbotSaveGame.COIN_TYPES.Soft, 0, false);
		removeAds = Item("RemoveAds", "com.runbot.removeads", "0.99", RunbotSaveGame.COIN_TYPES.Hard, 20, false);
		xpBoost = Item("XpBoost", "com.runbot.xpboost", "2.99", RunbotSaveGame.COIN_TYPES.Soft, 0, false);
		coinsPack = Item("CoinsPack", "com.runbot.coinspack", "4.99", RunbotSaveGame.COIN_TYPES.Hard, 100, true);
		batteryPack = Item("BatteryPack", "com.runbot.batterypack", "Free", RunbotSaveGame.COIN_TYPES.Soft, 5000, true);
		// The order of shop.items fixes both the order of the rows built below and which item
		// SearchItem finds first.
		shop.items.AddRange(new BravoShopItem[] { coinDoubler, xpDoubler, removeAds, xpBoost, coinsPack, batteryPack });

		// The window starts inactive, so the rows under it do not wake until Open shows it, even
		// after the shop root is switched on.
		shop.shopWindow = Child(shopObject.transform, "ShopWindow", false);
		// One particle object serves as every row's buy effect. It is a root of its own, not a
		// child of the shop.
		GameObject particles = Root("BuyParticles");
		particles.AddComponent<ParticleSystem>();
		List<RunbotShopInAppItem> rows = new List<RunbotShopInAppItem>();
		foreach (BravoShopItem item in shop.items)
		{
			// Each row is named after its item's inGameItemName, and its BravoShopItemButton
			// targets that same item.
			GameObject row = Child(shop.shopWindow.transform, item.inGameItemName);
			row.AddComponent<Collider>();
			row.AddComponent<BravoShopItemButton>().shopitemTarget = item;
			RunbotShopInAppItem inApp = row.AddComponent<RunbotShopInAppItem>();
			inApp.buyButton = Child(row.transform, "BuyButton").AddComponent<exSpriteBorder>();
			inApp.upgradeLevel = Child(row.transform, "UpgradeLevel");
			inApp.particleEffectOnBuy = particles;
			rows.Add(inApp);
		}
		shopRows = rows.ToArray();

		GameObject hackWindow = Root("PurchaseHackWindow");
		purchaseHackWindow = hackWindow.AddComponent<PurchaseHackWindow>();
		// The purchase-hack window offers only the two doublers and a close button. ItemButton
		// builds its item buttons as inactive children.
		purchaseHackWindow.coinsMultiplier = ItemButton(hackWindow.transform, coinDoubler);
		purchaseHackWindow.xpMultiplier = ItemButton(hackWindow.transform, xpDoubler);
		purchaseHackWindow.closeButton = BorderButton(hackWindow.transform, "CloseButton");
	}

	private void BuildLevelUp()
	{
		GameObject canvas = Root("LevelUpCanvas");
		levelUp = canvas.AddComponent<GameOverLevelUpCanvas>();
		levelUp.closeButton = BorderButton(canvas.transform, "CloseButton");
		levelUp.ranksText = Text(canvas.transform, "Ranks");
		levelUp.batteryText = Text(canvas.transform, "Batteries");

		GameObject boxObject = Child(canvas.transform, "BoxReward");
		box = boxObject.AddComponent<BoxReward>();
		// The box reads the same level graph that ExperienceModule received.
		box.levelDataDesign = levels;
		box.rewardBoxConfig = new RewardBoxConfig
		{
			moneyRewardBase = 50,
			skinsCanBeUnlockedPerRange = 2,
			specialSkinsStartLevel = 4,
			specialSkinsCanBeUnlockedPerRange = 1,
			levelsRangeForArmorReward = 5
		};
		// design and powerUps are read in pairs by index: entry i gets reward type design[i] and
		// the power-ups in powerUps[i]. For example, entry 1 is a SKIN with MAGNETIC and STRENGTH.
		// The loop counts on design.Length, so powerUps must be at least as long.
		RewardType[] design = { RewardType.NONE, RewardType.SKIN, RewardType.MATERIAL, RewardType.MONEY, RewardType.NONE,
			RewardType.SKIN, RewardType.NONE, RewardType.MATERIAL, RewardType.SPECIAL_SKIN, RewardType.NONE };
		PowType[][] powerUps = {
			new[] { PowType.JETPACK }, new[] { PowType.MAGNETIC, PowType.STRENGTH }, new[] { PowType.SPEED }, new[] { PowType.JETPACK }, new[] { PowType.SPEED },
			new[] { PowType.COIN_MULTIPLIER }, new[] { PowType.STRENGTH }, new[] { PowType.DISTANCE_MULTIPLIER }, new[] { PowType.MAGNETIC }, new[] { PowType.JETPACK } };
		for (int i = 0; i < design.Length; i++)
			box.deterministicRewards.Add(new RewardData { type = design[i], powReward = new List<PowType>(powerUps[i]).ConvertAll(p => new PowReward(p)) });
		box.robotCustomize = Child(boxObject.transform, "Robot").transform;
		// The info pop-up starts hidden, and its name and price texts are its children.
		GameObject popUp = Child(boxObject.transform, "PopUpInfo", false);
		box.popUpInfo = popUp.AddComponent<PopUpInfoBoxReward>();
		box.popUpInfo.elementName = Text(popUp.transform, "Name");
		box.popUpInfo.elementPrice = Text(popUp.transform, "Price");
		GameObject changer = Child(boxObject.transform, "CustomizerChanger");
		// Both clips are on the Animation before CustomizerChangerEffects is attached, so they
		// already exist whenever that component wakes.
		Animation animation = changer.AddComponent<Animation>();
		animation.AddClip(new AnimationClip { length = 1 }, "CustomizerChangerIn");
		animation.AddClip(new AnimationClip { length = 1 }, "CustomizerChangerOut");
		box.customizationChanger = changer.AddComponent<CustomizerChangerEffects>();
		box.armorInformer = Child(boxObject.transform, "ArmorInformer").AddComponent<ArmorInformer>();
	}

	private void BuildResults()
	{
		GameObject screen = Root("ScoresGameOverHud");
		Transform t = screen.transform;
		results = screen.AddComponent<ScoresGameOverHudOld>();
		// Parts built with false start hidden inside the results screen. The rank badge, frame,
		// ribbon and the buttons made with Button start active.
		results.objectsToScaleInitially = new[] { Child(t, "Background", false).transform, Child(t, "Title", false).transform };
		results.retryButton = BorderButton(t, "RetryButton", false);
		results.upgradesButton = BorderButton(t, "UpgradesButton", false);
		results.quitButton = BorderButton(t, "QuitButton", false);
		results.everyPlayButton = Button(t, "EveryplayButton");
		results.faceBook = Button(t, "FacebookButton").gameObject;
		// The post-scores component shares the object of the faceBook button.
		results.postScores = results.faceBook.AddComponent<FacebookPost>();

		results.credits = Child(t, "Credits", false).AddComponent<exSpriteBorder>();
		results.creditsValue = Text(results.credits.transform, "CreditsValue", false);
		results.specialCoinsParent = Child(t, "SpecialCoins", false).AddComponent<exSpriteBorder>();
		results.specialCoinsValue = Text(results.specialCoinsParent.transform, "SpecialCoinsValue", false);
		results.scoresBoard = Child(t, "ScoresBoard", false).AddComponent<exSpriteBorder>();
		results.highScoreTitle = Text(results.scoresBoard.transform, "HighScoreTitle", false);
		results.highScoreValue = Text(results.scoresBoard.transform, "HighScoreValue", false);
		results.playerRank = Text(Child(t, "RankBadge").transform, "PlayerRank");
		GameObject bar = Child(t, "ExperienceBar", false);
		results.experienceBar = bar.AddComponent<ExperienceBar>();
		results.experienceBar.fill = Child(bar.transform, "Fill").transform;
		results.elementsToChangeColorOnHighScore = new[] { Child(t, "Frame").AddComponent<exSprite>(), Child(t, "Ribbon").AddComponent<exSprite>() };
		results.tutorialHighlight = Child(t, "TutorialHighlight", false);

		results.energyCellsKey = "ENERGY_CELLS";
		results.specialCoinsKey = "BRAVO_COINS";
		results.scoresKey = "SCORES";
		results.newHighScoresKey = "NEW_HIGHSCORE";
		// Each sound is a bare new AudioClip that is known only by its name.
		results.countSound = new AudioClip { name = "Count" };
		results.countSound2 = new AudioClip { name = "Count2" };
		results.levelUpSound = new AudioClip { name = "LevelUp" };
		results.highScoreSound = new AudioClip { name = "HighScore" };
		results.appearSound = new AudioClip { name = "Appear" };
		results.energyCellsColors = new Color(1, 0.8f, 0, 1);
		results.metersColor = Color.white;
		results.bravoCoinsColor = new Color(0.2f, 0.6f, 1, 1);
		results.highscoresColor = new Color(1, 0.2f, 0.4f, 1);

		// Multiplier and HacksButton tie the results screen to the two doubler items. HacksButton
		// also hands over purchaseHackWindow, which is why BuildShop must run first.
		results.batteriesMultiplier = Multiplier(t, "BatteriesMultiplier", coinDoubler);
		results.xpMultiplier = Multiplier(t, "XpMultiplier", xpDoubler);
		results.batteriesMultiplierBuyButton = HacksButton(t, "BuyBatteriesMultiplier", coinDoubler);
		results.xpMultiplierBuyButton = HacksButton(t, "BuyXpMultiplier", xpDoubler);
	}

	private void BuildMissions()
	{
		GameObject panel = Root("Missions");
		missionManager = panel.AddComponent<BravoMissionManager>();
		batteriesReward = ScriptableObject.CreateInstance<RunbotMoneyReward>();
		batteriesReward.coinType = RunbotSaveGame.COIN_TYPES.Soft;
		coinsReward = ScriptableObject.CreateInstance<RunbotMoneyReward>();
		coinsReward.coinType = RunbotSaveGame.COIN_TYPES.Hard;
		// keys and targets are matched by index: MISSION_RUN starts from 500, MISSION_CELLS from
		// 200, MISSION_COINS from 20 and MISSION_JUMPS from 30.
		string[] keys = { "MISSION_RUN", "MISSION_CELLS", "MISSION_COINS", "MISSION_JUMPS" };
		float[] targets = { 500, 200, 20, 30 };
		// Three difficulties times four keys gives twelve missions. Each is named key plus
		// difficulty, such as MISSION_RUN_BASIC, and that name doubles as its unique id.
		foreach (BravoMission.GLOBAL_DIFFICULTY difficulty in new[] { BravoMission.GLOBAL_DIFFICULTY.BASIC, BravoMission.GLOBAL_DIFFICULTY.NORMAL, BravoMission.GLOBAL_DIFFICULTY.ADVANCED })
		{
			for (int k = 0; k < keys.Length; k++)
			{
				BravoMission mission = ScriptableObject.CreateInstance<BravoMission>();
				mission.name = keys[k] + "_" + difficulty;
				mission.missionUniqueId = mission.name;
				mission.descriptionKey = keys[k];
				mission.difficulty = difficulty;
				for (int level = 1; level <= 3; level++)
				{
					float scale = level * ((int)difficulty + 1);
					// scale is level times the difficulty's enum value plus one. Even k (RUN,
					// COINS) pays batteriesReward at 250 times scale, and odd k (CELLS, JUMPS)
					// pays coinsReward at 5 times scale. For a difficulty of value 1 at level 2,
					// scale is 4, so MISSION_RUN targets 2000, skipCost is 20 and the reward is
					// 1000.
					mission.levels.Add(new BravoMission.DifficultyLevel
					{
						target = targets[k] * scale,
						skipCost = 5 * (int)scale,
						reward = new BravoMission.Reward { type = k % 2 == 0 ? batteriesReward : coinsReward, quantity = k % 2 == 0 ? 250 * (int)scale : 5 * (int)scale }
					});
				}
				missionManager.missions.Add(mission);
			}
		}

		// Three rows, all built the same way. PlayRun later fills row i with the mission assigned
		// to slot i.
		missionRows = new MissionsMenuRow[3];
		for (int i = 0; i < missionRows.Length; i++)
		{
			Transform row = Child(panel.transform, "MissionRow" + i).transform;
			MissionsMenuRow r = row.gameObject.AddComponent<MissionsMenuRow>();
			r.missionDescriptionText = Text(row, "Description");
			r.skipButton = BorderButton(row, "SkipButton");
			// The reward button starts hidden, and so do the reward icons under it, while the
			// description and skip button start shown.
			r.getRewardButton = BorderButton(row, "GetRewardButton", false);
			r.rewardQuantityText = Text(r.getRewardButton.transform, "RewardQuantity");
			r.skipQuantityText = Text(r.skipButton.transform, "SkipQuantity");
			r.batteryIconReward = Child(r.getRewardButton.transform, "BatteryIcon", false);
			r.bravoCoinIconReward = Child(r.getRewardButton.transform, "BravoCoinIcon", false);
			GameObject bar = Child(row, "ProgressBar");
			r.progressBar = bar.AddComponent<ExperienceBar>();
			r.progressBar.fill = Child(bar.transform, "Fill").transform;
			r.completedColor = new Color(0.1f, 0.9f, 0.4f, 1);
			r.nonCompletedColor = new Color(0.3f, 0.3f, 0.3f, 1);
			r.noMoneyColor = new Color(1, 0, 0, 1);
			r.batteriesRewardColor = new Color(1, 0.8f, 0, 1);
			r.bravoCoinsRewardColor = new Color(0.2f, 0.6f, 1, 1);
			// The color change falls on a border on the row's own object and on a sprite on its
			// Icon child.
			r.bordersToChangeColor = new[] { row.gameObject.AddComponent<exSpriteBorder>() };
			r.spritesToChangeColor = new[] { Child(row, "Icon").AddComponent<exSprite>() };
			r.completedParticles = Child(row, "CompletedParticles").AddComponent<ParticleSystem>();
			r.completedSound = new AudioClip { name = "MissionCompleted" };
			missionRows[i] = r;
		}
	}

	/// <summary>
	/// The end of a run as play leaves it: the missions handed out at its start take the run's
	/// progress, GameMode ends the run and the missions screen shows the rows.
	/// </summary>
	public void PlayRun(int _cells, int _coins, float _meters)
	{
		for (int i = 0; i < missionRows.Length; i++)
		{
			// Each slot i gets its BASIC mission, which starts playing before any progress is
			// added.
			BravoMission mission = missionManager.GetNewAssignedMission(BravoMission.GLOBAL_DIFFICULTY.BASIC, i);
			mission.StartPlaying();
			// Progress is chosen by key: meters for MISSION_RUN, cells for MISSION_CELLS and coins
			// for MISSION_COINS, while MISSION_JUMPS and any other key get 0. For example,
			// PlayRun(12, 3, 640) adds 640 to a MISSION_RUN mission.
			mission.AddProgress(mission.descriptionKey == "MISSION_RUN" ? _meters : mission.descriptionKey == "MISSION_CELLS" ? _cells : mission.descriptionKey == "MISSION_COINS" ? _coins : 0);
			missionRows[i].Initialize(mission, i);
		}
		// GameOver comes only after every row is initialised, so the missions already hold this
		// run's progress when the run ends.
		gameMode.GameOver(_cells, _coins, _meters);
	}

	private static GameObject Root(string _name)
	{
		// Roots begin inactive, which is why BuildScene must switch them on itself. A root that is
		// never activated keeps all its children from waking.
		GameObject root = new GameObject(_name);
		root.SetActive(false);
		return root;
	}

	private static GameObject Child(Transform _parent, string _name, bool _active = true)
	{
		// The parent is set before the active flag. A child built with _active true under an
		// inactive root is still out of the hierarchy.
		GameObject child = new GameObject(_name);
		child.transform.parent = _parent;
		child.SetActive(_active);
		return child;
	}

	private static BravoText Text(Transform _parent, string _name, bool _active = true)
	{
		return Child(_parent, _name, _active).AddComponent<BravoText>();
	}

	private static SpriteBorderButton BorderButton(Transform _parent, string _name, bool _active = true)
	{
		// The collider and sprite border are added before SpriteBorderButton, so both are on the
		// object whenever the button wakes.
		GameObject button = Child(_parent, _name, _active);
		button.AddComponent<Collider>();
		button.AddComponent<exSpriteBorder>();
		return button.AddComponent<SpriteBorderButton>();
	}

	private static SpriteButton Button(Transform _parent, string _name)
	{
		// Unlike BorderButton, this always builds an active child with no sprite border.
		GameObject button = Child(_parent, _name);
		button.AddComponent<Collider>();
		return button.AddComponent<SpriteButton>();
	}

	private static InAppRunbotShopItem Item(string _name, string _productId, string _price, RunbotSaveGame.COIN_TYPES _coinType, int _quantity, bool _consumable)
	{
		InAppRunbotShopItem item = ScriptableObject.CreateInstance<InAppRunbotShopItem>();
		// One name fills the asset name, in-game name and store title, and both stores share one
		// product id. For example, CoinDoubler gets adjustId "adjust-CoinDoubler".
		item.name = item.inGameItemName = item.StoreTitle = _name;
		item.premiumItunesProductId = item.premiumGoogleProductId = _productId;
		item.Price = _price;
		item.adjustId = "adjust-" + _name;
		item.coinType = _coinType;
		item.quantity = _quantity;
		item.consumable = _consumable;
		return item;
	}

	private static BravoShopItemButton ItemButton(Transform _parent, BravoShopItem _item)
	{
		// Item buttons start hidden and are named after their item's inGameItemName.
		GameObject button = Child(_parent, _item.inGameItemName, false);
		button.AddComponent<Collider>();
		BravoShopItemButton itemButton = button.AddComponent<BravoShopItemButton>();
		itemButton.shopitemTarget = _item;
		return itemButton;
	}

	private static CheckActiveMultipliers Multiplier(Transform _parent, string _name, BravoShopItem _item)
	{
		CheckActiveMultipliers multiplier = Child(_parent, _name).AddComponent<CheckActiveMultipliers>();
		multiplier.shopItem = _item;
		// The icon child starts hidden.
		multiplier.icon = Child(multiplier.transform, "Icon", false);
		return multiplier;
	}

	/// <summary>
	/// Not static, because it reads the purchaseHackWindow field. Called before BuildShop, it would
	/// hand over null.
	/// </summary>
	private BuyHacksButton HacksButton(Transform _parent, string _name, BravoShopItem _item)
	{
		GameObject button = BorderButton(_parent, _name, false).gameObject;
		BuyHacksButton hacks = button.AddComponent<BuyHacksButton>();
		hacks.shopItem = _item;
		hacks.purchaseHackWindow = purchaseHackWindow;
		return hacks;
	}
}
