/*
 * Runs the end-of-run score screen. Open shows it and starts a coroutine that reveals the panels
 * and counts up the run's energy cells, special coins and meters. Meters become experience, with
 * rank-ups along the way, and a new high score is flagged. The coroutine runs on GameMode because
 * this object is deactivated whenever the new-rank window opens; paused holds the count until
 * OnNewRankWindowClosed shows the screen again. The retry, upgrades and quit buttons may open that
 * window first and set cancelled, so the next press leaves.
 */
using UnityEngine;
using UnityEngine.Serialization;
using System.Collections;
using System.Collections.Generic;

public class ScoresGameOverHudOld : MonoBehaviour {

	public SpriteBorderButton retryButton;
	public SpriteBorderButton upgradesButton;
	public SpriteBorderButton quitButton;
	public SpriteButton everyPlayButton;
	public FacebookPost postScores;

	public exSpriteBorder credits;
	public exSpriteBorder specialCoinsParent;
	public exSpriteBorder scoresBoard;

	public BravoText highScoreTitle;
	public BravoText highScoreValue;
	public BravoText creditsValue;
	public BravoText specialCoinsValue;
	public BravoText playerRank;
	public ExperienceBar experienceBar;

	/// <summary>
	/// Localisation keys that highScoreTitle shows during the energy-cell, special-coin, meters and
	/// new-high-score phases of the count.
	/// </summary>
	public string energyCellsKey;
	public string specialCoinsKey;
	public string scoresKey;
	[FormerlySerializedAs("newHighScnresKey")]
	public string newHighScoresKey;

	public AudioClip countSound;
	public AudioClip countSound2;
	public AudioClip levelUpSound;
	public AudioClip highScoreSound;
	public AudioClip appearSound;

	public Color energyCellsColors;
	public Color metersColor;
	public Color bravoCoinsColor;
	public Color highscoresColor;

	public exSprite[] elementsToChangeColorOnHighScore;

	public GameObject tutorialHighlight;

	public GameObject faceBook;

	public Transform[] objectsToScaleInitially;

	public CheckActiveMultipliers batteriesMultiplier;
	public CheckActiveMultipliers xpMultiplier;


	public BuyHacksButton batteriesMultiplierBuyButton;
	public BuyHacksButton xpMultiplierBuyButton;

	private ExperienceModule experienceModule;
	/// <summary>
	/// Ranks gained this run, set by OpenAnimation as the rank at the saved experience minus the
	/// rank at the old experience.
	/// </summary>
	private int newLevelsQuantity;
	/// <summary>
	/// How many of those ranks have already been registered with the rank window. Both the level-up
	/// loop and OpenRankWindowBeforeExiting start counting from it.
	/// </summary>
	private int levelsProcessed;
	/// <summary>
	/// True while the rank window is open; OpenAnimation waits on it.
	/// </summary>
	private bool paused;
	/// <summary>
	/// Set once an exit button has opened the rank window. Later exit presses leave directly, and
	/// the meters count finishes at once without registering ranks again.
	/// </summary>
	private bool cancelled;
	/// <summary>
	/// Stages used by ApplyTween: widen to full width at 0.1 height, then grow to full height.
	/// </summary>
	private TweenConfig scaleHorizontally = new TweenConfig().scale(new Vector3(1, 0.1f, 1), false);
	private TweenConfig scaleVertically = new TweenConfig().scale(Vector3.one, false);


	void Awake()
	{
		experienceModule = Blackboard.Instance.GetComponent<ExperienceModule>();
	}

	/// <summary>
	/// OnEnable also runs again when OnNewRankWindowClosed reactivates the object, and OnDisable
	/// removes every subscription, so handlers stay bound only once. The Everyplay button is hidden
	/// when Everyplay is disabled or the tutorial is showing.
	/// </summary>
	void OnEnable()
	{
		retryButton.onTouch += Retry;
		upgradesButton.onTouch += Upgrade;
		quitButton.onTouch += Quit;

		everyPlayButton.onTouchUp += EveryPlayShare;

		Everyplay.SharedInstance.UploadDidComplete += EveryplayUploadCompleted;

		if(!BravoEveryplayManager.Instance.enableEveryplay || Blackboard.Instance.showTutorial)
			everyPlayButton.gameObject.SetActive(false);

		BravoFacebookManager.Instance.AllInfoReadyEvent += FacebookLoginHandler;
		tutorialHighlight.SetActive(false);

		if(BravoShop.Instance != null)
		BravoShop.Instance.onPurchaseSuccesfull += PurchaseSuccesfull;
	}



	void OnDisable()
	{
		retryButton.onTouch -= Retry;
		upgradesButton.onTouch -= Upgrade;
		quitButton.onTouch -= Quit;

		everyPlayButton.onTouchUp -= EveryPlayShare;

		if(Everyplay.SharedInstance != null)
			Everyplay.SharedInstance.UploadDidComplete -= EveryplayUploadCompleted;

		BravoFacebookManager.Instance.AllInfoReadyEvent -= FacebookLoginHandler;

		if(BravoShop.Instance != null)
			BravoShop.Instance.onPurchaseSuccesfull -= PurchaseSuccesfull;
	}

	/// <summary>
	/// The coroutine is started on GameMode so it keeps running while OpenNewRankWindow has this
	/// object deactivated; the exit handlers stop it through GameMode.StopAllCoroutines. Above the
	/// quality threshold, recording stops and the video is tagged with the score and difficulty.
	/// </summary>
	public void Open(int _energyCells, int _specialCoins, float _meters)
	{
		gameObject.SetActive(true);
		postScores.postMessageSetInCode = LocalizationManager.getInstance().GetText("POST_SCORES_MSG", "[SCORE]", ParseFloat(_meters));

		if(Blackboard.Instance.firstTime == true)
		{
			faceBook.SetActive(false);
		}

		GameMode.Instance.StartCoroutine(OpenAnimation(_energyCells, _specialCoins, _meters));

		if(QualitySettingsConfigurator.Instance.currentQualitySetting > QualitySettingsConfigurator.QUALITY_SETTING.OnlyTouchesAndPowerItemsHighlights)
		{
			Everyplay.SharedInstance.StopRecording();
			string difficulty = "Hardcore";
			if(!Blackboard.Instance.hardcodeDifficultyEnabled)
				difficulty = "Casual";
			
			Dictionary<string, object> everyPlayCustomMetadata = new Dictionary<string, object>()
			{
				{"Score", _meters.ToString()},
				{"Difficulty", difficulty}
			};
			Everyplay.SharedInstance.SetMetadata(everyPlayCustomMetadata);
		}

	
	}



	/// <summary>
	/// The screen is left only when no rank window was opened. Otherwise this press only shows the
	/// window and a later press exits, and the same holds for Upgrade and Quit.
	/// </summary>
	void Retry(InputManager.TouchCollision _collisionInfo)
	{
		if(!OpenRankWindowBeforeExiting()){
			GameMode.Instance.StopAllCoroutines();
			gameObject.SetActive(false);
			GameMode.Instance.Retry(true);
		}
	}

	void Upgrade(InputManager.TouchCollision _collisionInfo)
	{
		if(!OpenRankWindowBeforeExiting()){
			GameMode.Instance.StopAllCoroutines();
			gameObject.SetActive(false);
			GameMode.Instance.ExitGame("Upgrades", true);
		}
	}
	
	void Quit(InputManager.TouchCollision _collisionInfo)
	{
		if(!OpenRankWindowBeforeExiting()){
			GameMode.Instance.StopAllCoroutines();
			gameObject.SetActive(false);
			GameMode.Instance.ExitGame("MainMenu", true);
		}
	}

	/// <summary>
	/// Uses the same quality threshold as Open; below it the button does nothing.
	/// </summary>
	void EveryPlayShare(InputManager.TouchCollision _collisionInfo)
	{
		if(QualitySettingsConfigurator.Instance.currentQualitySetting > QualitySettingsConfigurator.QUALITY_SETTING.OnlyTouchesAndPowerItemsHighlights)
		{
			Everyplay.SharedInstance.PlayLastRecording();

			BravoAnalytics.Instance.LogEventWithParameters("ViewEveryplay", new Dictionary<string, string>
		                                               {
				{"Rank", playerRank.GetText()}
			}, false);

			BravoAnalytics.Instance.LogEventWithParameters("aaa Everyplay Accessed", new Dictionary<string, string>
		                                               {
				{"Rank", playerRank.GetText()}
			}, false);
		}
	}


	


	void EveryplayUploadCompleted(int _videoID)
	{
		Debug.Log ("UPLOAD COMPLETE");
		// Null variables take the single-Hashtable branch of LogRelationalEvent, so one event
		// carrying the Rank pair is sent.
		BravoAnalytics.Instance.LogRelationalEvent("ShareEveryplay", new Dictionary<string, string>
		                                           {
			{"Rank", playerRank.GetText()}
		}, null);
		
		BravoAnalytics.Instance.LogEventWithParameters("aaa EveryPlay Video Shared", new Dictionary<string, string>
		                                           {
			{"Rank", playerRank.GetText()}
		}, false);
	}

	/// <summary>
	/// Registers the ranks not yet handed to the rank window, then tries to open it. For example,
	/// old rank 3, newLevelsQuantity 2 and levelsProcessed 1 give playerLevel 4, so only rank 5 is
	/// registered. Once a window has been opened this way, it returns false at once and lets the
	/// caller exit.
	/// </summary>
	bool OpenRankWindowBeforeExiting()
	{
		if(cancelled)
			return false;

		int playerLevel = (int)experienceModule.GetRank(GameMode.Instance.GetOldExperience()) + levelsProcessed;

		for(int i = 1 + playerLevel; i <= playerLevel + (newLevelsQuantity - levelsProcessed); ++i)
		{
			GameHud.Instance.rankReatchedUpgradeAvailible.RegisterRankNewUpgradeAvailible(i);
		}

		bool r = OpenNewRankWindow();

		if(r)
			cancelled = true;

		return r;
	}

	/// <summary>
	/// Cuts the value to one decimal instead of rounding: "123.456" gives dotIndex 3, and
	/// Substring(0, 5) is "123.4". A string with no dot, such as "12", is returned unchanged.
	/// </summary>
	string ParseFloat(float _float)
	{
		string result = _float.ToString();
		int dotIndex =  result.IndexOf('.');
		
		if(dotIndex != -1)
		{
			result = result.Substring (0, dotIndex+2);
		}
		return result;
	}

	/// <summary>
	/// Posts the larger of the saved best record and this run's distance, truncated to an int, then
	/// requests the scores again.
	/// </summary>
	void FacebookLoginHandler()
	{
		float maxScore = Blackboard.Instance.saveData.bestRecord;
		if(maxScore < GameMode.Instance.GetDistance())
			maxScore = GameMode.Instance.GetDistance();

		GameHud.Instance.facebookScores.PostFacebookScores((int)maxScore);
		GameHud.Instance.facebookScores.RequestScores(BravoFacebookManager.Instance.facebookAppId, true, null);
	}


	/// <summary>
	/// Never opens during the first-time run. When the window does open, this screen hides and
	/// paused holds OpenAnimation until the window's OnClose fires.
	/// </summary>
	bool OpenNewRankWindow()
	{
		if(Blackboard.Instance.firstTime)
			return false;

		bool r = GameHud.Instance.rankReatchedUpgradeAvailible.Open();

		if(r){
			GameHud.Instance.rankReatchedUpgradeAvailible.OnClose += OnNewRankWindowClosed;
			gameObject.SetActive(false);
			paused = true;
		}

		return r;
	}

	/// <summary>
	/// Removing the handler makes it fire once; OpenNewRankWindow adds it again each time the
	/// window opens.
	/// </summary>
	void OnNewRankWindowClosed()
	{
		GameHud.Instance.rankReatchedUpgradeAvailible.OnClose -= OnNewRankWindowClosed;
		gameObject.SetActive(true);
		paused = false;
	}

	/// <summary>
	/// Lights the icon of whichever multiplier matches the bought item; other items are ignored.
	/// </summary>
	void PurchaseSuccesfull(BravoShopItem _item)
	{
		if(_item == batteriesMultiplier.shopItem)
		{
			batteriesMultiplier.EnableMultiplierIcon();
		}else
		if(_item == xpMultiplier.shopItem)
		{
			xpMultiplier.EnableMultiplierIcon();
		}

	}

	/// <summary>
	/// Starts from the totals before this run (COIN_TYPE.Old) and adds the run's amounts while
	/// counting, so the shown totals end at old plus earned.
	/// </summary>
	IEnumerator OpenAnimation(int _energyCells, int _specialCoins, float _meters)
	{
		//Animacion abertura scores
		int currentCredits = GameMode.Instance.GetPowerItems (GameMode.COIN_TYPE.Old);
		int currentSpecialCoins = GameMode.Instance.GetBravoCoins(GameMode.COIN_TYPE.Old);


		float accumulatedExperience = GameMode.Instance.GetOldExperience();
		int currentLevel = (int)experienceModule.GetRank(accumulatedExperience);
		// For example, rank 3 at the old experience and rank 5 at the saved experience give 2.
		newLevelsQuantity = (int)experienceModule.GetRank(Blackboard.Instance.saveData.playerExperience) - currentLevel;

		creditsValue.SetText(currentCredits);
		specialCoinsValue.SetText(currentSpecialCoins);

		// Each reveal lasts 0.15 + 0.05 + 0.15 = 0.35 s, which matches the 0.35 s waits between
		// stages.
		foreach(Transform transformToAnimate in objectsToScaleInitially)
		{
			ApplyTween(transformToAnimate, 0.15f);
		}
		yield return new WaitForSeconds(0.35f);

		ApplyTween(credits.transform, 0.15f);
		ApplyTween(specialCoinsParent.transform, 0.15f);
		SoundManager.Instance.Play2DSound(appearSound, 1, 0.15f, 1);
		yield return new WaitForSeconds(0.35f);

		creditsValue.gameObject.SetActive(true);

		batteriesMultiplier.EnableMultiplierIcon();
		batteriesMultiplierBuyButton.Active();

		specialCoinsValue.gameObject.SetActive(true);

		creditsValue.UpdateScale();
		specialCoinsValue.UpdateScale();

		highScoreValue.SetText(0);

		ApplyTween(scoresBoard.transform, 0.15f);
		SoundManager.Instance.Play2DSound(appearSound, 1, 0.15f, 1);
		yield return new WaitForSeconds(0.35f);

		ApplyTween(upgradesButton.transform, 0.15f);
		SoundManager.Instance.Play2DSound(appearSound, 1, 0.15f, 1);
		yield return new WaitForSeconds(0.35f);

		// During the first-time run the quit and retry buttons are not revealed, and the tutorial
		// highlight is shown instead.
		if(Blackboard.Instance.firstTime == true)
		{
			tutorialHighlight.SetActive(true);
			faceBook.SetActive(false);
		}
		else
		{
			SoundManager.Instance.Play2DSound(appearSound, 1, 0.15f, 1);
			ApplyTween(quitButton.transform, 0.15f);
			ApplyTween(retryButton.transform, 0.15f);
		}
		
		yield return new WaitForSeconds(0.25f);

		//Animacion conteo
		yield return new WaitForSeconds(0.25f);

		highScoreValue.gameObject.SetActive(true);
		highScoreTitle.gameObject.SetActive(true);
		
		highScoreTitle.SetKey(energyCellsKey);
		
		ApplyColorTotext(highScoreValue, energyCellsColors);
		
		TweenConfig scaleTween = new TweenConfig().scale(highScoreValue.transform.localScale*1.15f, false);
		scaleTween.loopType = LoopType.PingPong;
		scaleTween.setIterations(2);
		Go.to(highScoreValue.transform, 0.15f, scaleTween);
		
		if(_energyCells > 0)
			SoundManager.Instance.Play2DSound (appearSound, 1, 0.15f, 1);
		
		int auxCounter = 0;
		float time = 1.5f;
		float intervals = 0.05f;
		// Sized for about time/intervals = 30 ticks, so 300 cells give step 10. A step below 1 is
		// raised to 1, so 20 cells take 20 ticks (1 s). The last step is cut to the remainder, and
		// zero cells skip the wait, the sound and the loop.
		float step = (_energyCells * intervals) / time;
		
		if(_energyCells > 0)
			yield return new WaitForSeconds(0.5f);
		
		while(auxCounter < _energyCells)
		{
			if(step < 1)
				step = 1;
			if(auxCounter + (int)step > _energyCells)
				step = (_energyCells - auxCounter);

			// Holding mouse button 0 finishes the count in one tick. The cancel event is logged
			// once, because the loop then ends.
			if(Input.GetMouseButton(0)){
				currentCredits += _energyCells - auxCounter;
				auxCounter = _energyCells;
				BravoAnalytics.Instance.LogEvent("Battery Cells Count Cancelled", false);
			}else{
				auxCounter += (int)step;
				currentCredits += (int)step;
			}

			highScoreValue.SetText(auxCounter);
			creditsValue.SetText(currentCredits);
			yield return new WaitForSeconds(intervals);
			SoundManager.Instance.Play2DSound (countSound);
		}
		
		ApplyColorTotext(creditsValue, energyCellsColors);
		
		scaleTween = new TweenConfig().scale(creditsValue.transform.localScale*1.15f, false);
		scaleTween.loopType = LoopType.PingPong;
		scaleTween.setIterations(2);
		Go.to(creditsValue.transform, 0.15f, scaleTween);
		
		yield return new WaitForSeconds(0.35f);
		
		highScoreTitle.SetKey(specialCoinsKey);
		
		highScoreValue.SetText(0);
		
		scaleTween = new TweenConfig().scale(highScoreValue.transform.localScale*1.15f, false);
		scaleTween.loopType = LoopType.PingPong;
		scaleTween.setIterations(2);
		Go.to(highScoreValue.transform, 0.15f, scaleTween);
		
		if(_specialCoins > 0)
			SoundManager.Instance.Play2DSound (appearSound, 1, 0.15f, 1);
		
		auxCounter = 0;
		time = 0.5f;
		intervals = 0.05f;
		// Same scheme over 0.5 s, about 10 ticks, so 40 coins give step 4.
		step = (_specialCoins * intervals) / time;
		
		ApplyColorTotext(highScoreValue, bravoCoinsColor);
		
		if(_specialCoins > 0)
			yield return new WaitForSeconds(0.5f);
		
		while(auxCounter < _specialCoins)
		{
			if(step < 1)
				step = 1;
			if(auxCounter + (int)step > _specialCoins)
				step = (_specialCoins - auxCounter);

			if(Input.GetMouseButton(0)){
				currentSpecialCoins += _specialCoins - auxCounter;
				auxCounter = _specialCoins;
				BravoAnalytics.Instance.LogEvent("Bravo Coins Count Cancelled", false);
			}else{
				auxCounter += (int)step;
				currentSpecialCoins += (int)step;
			}


			highScoreValue.SetText(auxCounter);
			specialCoinsValue.SetText(currentSpecialCoins);
			yield return new WaitForSeconds(intervals);
			SoundManager.Instance.Play2DSound (countSound);
		}
		
		ApplyColorTotext(specialCoinsValue, bravoCoinsColor);
		
		scaleTween = new TweenConfig().scale(specialCoinsValue.transform.localScale*1.15f, false);
		scaleTween.loopType = LoopType.PingPong;
		scaleTween.setIterations(2);
		Go.to(specialCoinsValue.transform, 0.15f, scaleTween);
		
		yield return new WaitForSeconds(0.15f);

		float nextLevelExperience = experienceModule.GetLevelExp(currentLevel + 1);
		float levelExperience = experienceModule.GetLevelExp(currentLevel);
		// The fraction of the way from the current rank's threshold to the next: thresholds 100
		// and 200 with 150 experience give 0.5. At topLevel it is forced to 1.
		float progress = (accumulatedExperience-levelExperience)/(nextLevelExperience-levelExperience);

		if(currentLevel == experienceModule.topLevel){
			progress = 1;
		}

		experienceBar.gameObject.SetActive(true);

		xpMultiplier.EnableMultiplierIcon();
		xpMultiplierBuyButton.Active();

		experienceBar.SetPercentage(progress);
		playerRank.SetText(currentLevel);
		highScoreTitle.SetKey(scoresKey);
		
		highScoreValue.SetText(0);
		
		ApplyColorTotext(highScoreValue, metersColor);
		
		float metersCounter = 0;
		time = 2.5f;
		intervals = 0.05f;
		// Unlike the coin counts, step stays fractional, giving about 50 ticks over 2.5 s. Each
		// step is converted to experience and clamped to maxExperienceToMaxLevel.
		step = (_meters * intervals) / time;
		
		yield return new WaitForSeconds(0.5f);
		
		while(metersCounter < _meters)
		{
			if(step < 1)
				step = 1f;
			if(metersCounter + step > _meters)
				step = (_meters - metersCounter);
			// cancelled also ends the count, so after an exit press has opened the rank window,
			// the remaining meters land in one step.
			if(Input.GetMouseButton(0) || cancelled){
				step = _meters - metersCounter;
				BravoAnalytics.Instance.LogEvent("Scores Count Cancelled", false);
			}

			metersCounter += step;
			float experiencePointsToAdd = RunbotSaveGame.GetExperienceBasedOnGamePoints(step);
			accumulatedExperience += experiencePointsToAdd;
			accumulatedExperience = Mathf.Clamp(accumulatedExperience, 0, experienceModule.maxExperienceToMaxLevel);

			// GetRank may jump several ranks in one step. The first wait holds the level-up while
			// a rank window opened by an exit button is still shown.
			if(accumulatedExperience >= experienceModule.GetLevelExp(currentLevel + 1) && currentLevel < experienceModule.topLevel)
			{
			
				while(paused){
					Debug.Log("Paused 1");
					yield return new WaitForEndOfFrame();
				}
				currentLevel = (int)experienceModule.GetRank(accumulatedExperience);

				scaleTween = new TweenConfig().scale(playerRank.transform.parent.localScale*1.4f, false);
				scaleTween.loopType = LoopType.PingPong;
				scaleTween.setIterations(2);
				Go.to(playerRank.transform.parent, 0.15f, scaleTween);
								
				
				playerRank.SetText(currentLevel);
				playerRank.SetColor(new Color(32f/255f, 231f/255f, 163f/255f, 1f));
				SoundManager.Instance.Play2DSound(levelUpSound);
				// Registers each newly reached rank past levelsProcessed. For example, old rank 3
				// and current rank 5 with levelsProcessed 0 register 4 and 5 and leave
				// levelsProcessed at 2. This is skipped once cancelled, because
				// OpenRankWindowBeforeExiting has already registered the rest.
				if(!cancelled){
					int originallevel = (int)experienceModule.GetRank(GameMode.Instance.GetOldExperience());
					for(int i = levelsProcessed; i < currentLevel - originallevel; ++i){
						levelsProcessed++;
						int level = originallevel + levelsProcessed;
						GameHud.Instance.rankReatchedUpgradeAvailible.RegisterRankNewUpgradeAvailible (level);
					}
					OpenNewRankWindow();
				}
				while(paused){
					Debug.Log("Paused 2");
					yield return new WaitForEndOfFrame();
				}

			}

		
			levelExperience = experienceModule.GetLevelExp(currentLevel);
			nextLevelExperience = experienceModule.GetLevelExp(currentLevel + 1);
			progress = (accumulatedExperience-levelExperience)/(nextLevelExperience-levelExperience);	
			
			if(currentLevel >= experienceModule.topLevel){
				progress = 1;
			}

			experienceBar.SetPercentage(progress);
			highScoreValue.SetText(ParseFloat(metersCounter));
			SoundManager.Instance.Play2DSound (countSound2);
			yield return new WaitForSeconds(intervals);
		}
		
		// Compared with saveData.bestRecord as it stands before UpdateGameDataOnlyOnce is called.
		// A new record recolours the board, plays the sound and posts the distance to the Facebook
		// scores.
		if(_meters > Blackboard.Instance.saveData.bestRecord)
		{
			highScoreTitle.SetKey(newHighScoresKey);
			
			scaleTween = new TweenConfig().scale(scoresBoard.transform.localScale*1.15f, false);
			scaleTween.loopType = LoopType.PingPong;
			scaleTween.setIterations(2);
			Go.to(scoresBoard.transform, 0.15f, scaleTween);
			
			foreach(exSprite sprite in elementsToChangeColorOnHighScore)
			{
				sprite.color = highscoresColor;
			}
			
			scoresBoard.color = highscoresColor;
			ApplyColorTotext(highScoreValue, highscoresColor);
			SoundManager.Instance.Play2DSound(highScoreSound);
			GameHud.Instance.facebookScores.PostFacebookScores((int)GameMode.Instance.GetDistance());
			GameHud.Instance.facebookScores.RequestScores(BravoFacebookManager.Instance.facebookAppId, true, null);
			
		}

		GameMode.Instance.UpdateGameDataOnlyOnce(true);

		yield return new WaitForSeconds(0.5f);
		// Called again at the end so a rank window can still open after the count. It does nothing
		// during the first-time run.
		OpenNewRankWindow();
	}

	/// <summary>
	/// Activates the target and squashes it to (0.2, 0.1). It then plays the two shared stages in a
	/// chain with a 0.05 s gap between them.
	/// </summary>
	void ApplyTween(Transform _target, float _duration)
	{
		_target.gameObject.SetActive(true);
		_target.localScale = new Vector3(0.2f, 0.1f, 1);
		Tween scaleHTween = new Tween(_target, _duration, scaleHorizontally, null);
		Tween scaleVTween = new Tween(_target, _duration, scaleVertically, null);
		TweenChain scaleOpenTweenChain = new TweenChain();
		scaleOpenTweenChain.append(scaleHTween).appendDelay(0.05f).append(scaleVTween);
		scaleOpenTweenChain.play();
	}


	/// <summary>
	/// Alpha is forced to 1, whatever the alpha of the inspector colour.
	/// </summary>
	void ApplyColorTotext(BravoText _text, Color _color)
	{
		_text.SetColor(new Color(_color.r, _color.g, _color.b, 1));
	}
}
