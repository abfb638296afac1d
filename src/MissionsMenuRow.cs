/*
 * Drives one row of a missions menu: the mission text, a progress bar, and either a skip button
 * with its cost or a reward button with its amount. Initialize is the single entry point that
 * picks the completed or in-progress presentation. On its first call it plays a catch-up animation
 * from the progress before the last game. Coin and battery bank events, the mission's unlock event
 * and Refresh all lead back into Initialize. Claiming or skipping logs analytics, then
 * GetNewMission slides the row away, initializes the replacement mission and slides it back.
 */
using UnityEngine;

public class MissionsMenuRow : MonoBehaviour
{
    #region inspector
    public BravoText missionDescriptionText;
    public SpriteBorderButton skipButton;
    public SpriteBorderButton getRewardButton;
    public BravoText rewardQuantityText;
    public BravoText skipQuantityText;
    public GameObject batteryIconReward;
    public GameObject bravoCoinIconReward;
    public ExperienceBar progressBar;
    /// <summary>
    /// completedColor and nonCompletedColor are applied by SetMissionColor. noMoneyColor tints the
    /// skip cost when the coin balance is below it.
    /// </summary>
    public Color completedColor;
    public Color nonCompletedColor;
    public Color noMoneyColor;
    public Color batteriesRewardColor;
    public Color bravoCoinsRewardColor;

    /// <summary>
    /// Every border and sprite listed here is recolored together by SetMissionColor whenever the
    /// row switches between completed and in-progress.
    /// </summary>
    public exSpriteBorder[] bordersToChangeColor;
    public exSprite[] spritesToChangeColor;
    public ParticleSystem completedParticles;
	public AudioClip completedSound;

    #endregion

    #region events;

    /// <summary>
    /// Raised by Initialize before currentMission is overwritten, and only when the incoming
    /// mission is a different reference. It therefore always fires on the first call, when
    /// currentMission is still null.
    /// </summary>
    public delegate void NewMissionAssignedHandler(BravoMission _newMission);
    public event NewMissionAssignedHandler NewMissionAssignedEvent;

    #endregion;

    #region tweenedProperties;

    private float barProgress;
    /// <summary>
    /// The tween in FirstTimeAnimation animates this property by its name string "BarProgress", so
    /// renaming it breaks the animation. Each value set is pushed straight to the progress bar.
    /// </summary>
    public float BarProgress
	{
		get{ return barProgress;}
		set
		{
            barProgress = value;
            progressBar.SetPercentage(barProgress);
        }
	}

    #endregion;

    #region privateMembers;

    private BravoMission currentMission;
    private int currentMissionIndex;
    private Color originalRewardTextColor;
    /// <summary>
    /// oldProgress and targetProgres are set only on the first Initialize and read by
    /// FirstTimeAnimation.
    /// </summary>
    private float oldProgress;
    private float targetProgres;
    private bool firstTime = true;
    /// <summary>
    /// Blocks a second claim of the same reward. It stays true until GetNewMission's slide-out
    /// finishes and the new mission is initialized.
    /// </summary>
    private bool rewardApplied = false;
    #endregion;

    #region Monobehaviour

    private void Awake()
	{
        // The inspector color of the reward text is also reused as the skip cost color when the
        // player can afford the skip.
        originalRewardTextColor = rewardQuantityText.GetColor();
	}

	void OnEnable()
	{		
		// Any change to either bank triggers Refresh, so the skip cost color and the whole row are
		// redrawn.
		Blackboard.Instance.saveData.onBatteryBankChangedEvent += BatteriesChanged;
        Blackboard.Instance.saveData.onCoinsBankChangedEvent += BravoCoinsChanged;
	}
	
	void OnDisable()
	{
		// The unlock subscription is added only in MissionInProgress, so it is removed here to
		// match.
		if(currentMission != null)
		{
			currentMission.MissionUnlockedEvent -= MissionUnlocked;
		}
		if(Blackboard.Instance != null)
		{
			Blackboard.Instance.saveData.onBatteryBankChangedEvent -= BatteriesChanged;
			Blackboard.Instance.saveData.onCoinsBankChangedEvent -= BravoCoinsChanged;
		}
        getRewardButton.onTouch -= ApplyReward;
    }

    void OnExitGame()
    {
        GameMode.Instance.onExitGame -= OnExitGame;
    }

    #endregion;

    #region public

    /// <summary>
    /// A null mission logs an error and leaves the row unchanged.
    /// </summary>
    public void Initialize(BravoMission _mission, int _index, bool _justCompleted = false)
	{
        if (_mission == null)
        {
            Debug.LogError("You can not initialize a mission row with a null mission");
            return;
        }
		if (_mission != currentMission)
		{
            // Mission has been changed
			if(NewMissionAssignedEvent != null)
			{
				NewMissionAssignedEvent(_mission);
			}
		}
        currentMission = _mission;
        currentMissionIndex = _index;        

        // Only the first call animates. Example: progress before playing 0.4 and now 0.7 shows the
        // bar at 0.4, then after 0.3 s tweens it to 0.7. If the mission was finished in the last
        // game, the target is forced to 1 so the bar fills completely. A mission that was already
        // complete before that game is shown completed at once, with no animation or sound.
        if (firstTime)
        {
            firstTime = false;
            oldProgress = currentMission.GetProgressBeforePlaying();
            targetProgres = currentMission.GetProgress();
            //The mission was completed in the last game 
            if (currentMission.IsCompletedInLastGame())
            {
                MissionInProgress(oldProgress);
                targetProgres = 1f;
                Invoke("FirstTimeAnimation", 0.3f);
            }
            else if (!currentMission.IsCompletedInLastGame() && currentMission.IsCompleted(currentMission.GetCurrentDifficulty() - 1))
            {
                MissionCompleted();
            }
            else if (!currentMission.IsCompletedInLastGame() && !currentMission.IsCompleted(currentMission.GetCurrentDifficulty() - 1))
            {
                MissionInProgress(oldProgress);
                Invoke("FirstTimeAnimation", 0.3f);
            }            
        }
        else
        {
            // Later calls redraw the state instantly. Completion is tested at
            // GetCurrentDifficulty() - 1, the same index used for the completed description and
            // the analytics Mission Level.
            if (currentMission.IsCompleted(currentMission.GetCurrentDifficulty()-1) )
            {
                MissionCompleted();
            }
            else
            {
                MissionInProgress(currentMission.GetProgress());
            }
        }
    }

    public void Refresh()
    {
        // Passing the same mission means NewMissionAssignedEvent does not fire, and firstTime
        // being false means no animation plays.
        Initialize(currentMission, currentMissionIndex);
    }

    #endregion

    #region privateMethods

    // Animates the progress made in the latest game, and shows the mission as completed if it was finished.
    private void FirstTimeAnimation()
    {        
        // If oldProgress already equals the target, nothing tweens, and the completion effects and
        // sound are not played through this path.
        BarProgress = oldProgress;
        if(oldProgress != targetProgres){

            // The false flag makes targetProgres an absolute end value. Completion is checked
            // again when the tween ends, so the reward state and sound appear only after the bar
            // finishes filling.
            Go.to(this, 0.5f, new TweenConfig().floatProp("BarProgress", targetProgres, false).onComplete(delegate(AbstractTween obj)
                {
                    if (currentMission.IsCompleted(currentMission.GetCurrentDifficulty() - 1))
                    {
                        MissionCompleted();
                        MissionCompletedEffects();                        
                    }
                }));
        }      
    }

    //The mission has been unlocked, we need to go to the next level
    private void MissionUnlocked(BravoMission _mission)
	{
		// The mission is unchanged, so this only redraws the row with its new state.
		Initialize(currentMission, currentMissionIndex, true);
	}

	private void ApplyReward(InputManager.TouchCollision _collisionInfo)
	{
        if (!rewardApplied)
        {
            // Both the handler removal and the flag stop repeated touches from applying the reward
            // more than once.
            getRewardButton.onTouch -= ApplyReward;
            rewardApplied = true;
            currentMission.ApplyReward();
            completedParticles.Stop();
            Debug.Log("Stoped particles for " + missionDescriptionText.GetText());
            //Analytics
            RunbotSaveGame rsgLocal = Blackboard.Instance.saveData;
            BravoAnalytics.Instance.LogGAEvent("Mission Reward:Id:" + currentMission.missionUniqueId, null); 

            BravoAnalytics.Instance.LogGAEvent("Mission Reward:Skip:" + false.ToString(), null); 

            BravoAnalytics.Instance.LogGAEvent("Mission Reward:Battery Balance", rsgLocal.batteryCells); 

            BravoAnalytics.Instance.LogGAEvent("Mission Reward:BravoCoins Balance", rsgLocal.bravoCoins); 

            BravoAnalytics.Instance.LogGAEvent("Mission Reward:Batteries Spent", rsgLocal.batteriesSpent); 

            BravoAnalytics.Instance.LogGAEvent("Mission Reward:BravoCoins Spent", rsgLocal.bravoCoinsSpent);
            
            BravoAnalytics.Instance.LogGAEvent("Mission Reward:Purchases Made", rsgLocal.numberOfPurchases);

            BravoAnalytics.Instance.LogGAEvent("Mission Reward:Rank", Blackboard.Instance.GetPlayerRank());

            BravoAnalytics.Instance.LogGAEvent("Mission Reward:Mission Level", currentMission.GetCurrentDifficulty() - 1); 

            GetNewMission();            
        }
	}

	private void Skip(InputManager.TouchCollision _collisionInfo)
	{
		// The skip cost is paid in bravo coins and deducted as a negative Hard bank change. The
		// analytics that follow therefore record the balance after payment.
		if (Blackboard.Instance.saveData.bravoCoins >= currentMission.GetSkipCost())
		{
			Blackboard.Instance.saveData.SetBankData(RunbotSaveGame.COIN_TYPES.Hard, -currentMission.GetSkipCost());
			//Analytics
			RunbotSaveGame rsgLocal = Blackboard.Instance.saveData;
			BravoAnalytics.Instance.LogGAEvent("Mission Reward:Id:" + currentMission.missionUniqueId, null);
			
			BravoAnalytics.Instance.LogGAEvent("Mission Reward:Skip:" + true.ToString(), null);
			
			BravoAnalytics.Instance.LogGAEvent("Mission Reward:Battery Balance", rsgLocal.batteryCells);
			
			BravoAnalytics.Instance.LogGAEvent("Mission Reward:BravoCoins Balance", rsgLocal.bravoCoins);     
			
			BravoAnalytics.Instance.LogGAEvent("Mission Reward:Batteries Spent", rsgLocal.batteriesSpent);
			
			BravoAnalytics.Instance.LogGAEvent("Mission Reward:BravoCoins Spent", rsgLocal.bravoCoinsSpent);
			
			BravoAnalytics.Instance.LogGAEvent("Mission Reward:Purchases Made", rsgLocal.numberOfPurchases);
			
			BravoAnalytics.Instance.LogGAEvent("Mission Reward:Rank", Blackboard.Instance.GetPlayerRank());
			
			BravoAnalytics.Instance.LogGAEvent("Mission Reward:Mission Level", currentMission.GetCurrentDifficulty() - 1);

            GetNewMission();            
		}
		else
		{
			// Without enough coins, the shop opens and the mission is kept.
			BravoShop.Instance.Open("Skip Missions No Money GameOver");
		}		
	}

	private void MissionCompleted()
	{
        BarProgress = 1;
        // The completed description receives the difficulty index. The in-progress description
        // call in MissionInProgress does not.
        missionDescriptionText.SetText(currentMission.GetDescription(LocalizationManager.getInstance().GetText(currentMission.descriptionKey), currentMission.GetCurrentDifficulty() - 1));
		
		skipButton.gameObject.SetActive(false);
		getRewardButton.gameObject.SetActive(true);

        SetMissionColor(completedColor);
        completedParticles.Play();
        Debug.Log("Activated particles for " + missionDescriptionText.GetText());

        BravoMission.Reward r = currentMission.GetReward();
        RunbotMoneyReward mr = r.type as RunbotMoneyReward;
        // Rewards that are not RunbotMoneyReward stop here. The quantity, icons and ApplyReward
        // hookup below are then not set.
        if (mr == null)
		{
			Debug.LogError("[ERROR] Mission: " + currentMission.name + " does not have a reward of type RunbotMoneyReward assigned");
			return;
		}
		
		rewardQuantityText.SetText(r.quantity);
		
		// Hard rewards show the bravo coin icon and color; every other coin type shows batteries.
		if(mr.coinType == RunbotSaveGame.COIN_TYPES.Hard)
		{
			batteryIconReward.SetActive(false);
			bravoCoinIconReward.SetActive(true);
			getRewardButton.GetComponent<exSpriteBorder>().color = bravoCoinsRewardColor;
		}
		else
		{
			batteryIconReward.SetActive(true);
			bravoCoinIconReward.SetActive(false);
			getRewardButton.GetComponent<exSpriteBorder>().color = batteriesRewardColor;
		}
		
		// Removing before adding keeps exactly one handler attached, however many times Refresh
		// redraws a completed row.
		getRewardButton.onTouch -= ApplyReward;
		getRewardButton.onTouch += ApplyReward;
		
		
		Debug.Log("COMPLETED: " + currentMission.name);
	}

    void MissionCompletedEffects()
    {
        SoundManager.Instance.Play2DSound(completedSound);
    }

	private void MissionInProgress(float _progress)
	{
        BarProgress = _progress;
        missionDescriptionText.SetText(currentMission.GetDescription(LocalizationManager.getInstance().GetText(currentMission.descriptionKey)));
		
		skipButton.gameObject.SetActive(true);
		getRewardButton.gameObject.SetActive(false);

        SetMissionColor(nonCompletedColor);
        completedParticles.Stop();
        Debug.Log("Stoped particles for mission in progress: " + missionDescriptionText.GetText());

        // Since bank changes call Refresh, this affordability color follows the coin balance live.
        if (Blackboard.Instance.saveData.bravoCoins >= currentMission.GetSkipCost())
			skipQuantityText.SetColor(originalRewardTextColor);
		else
			skipQuantityText.SetColor(noMoneyColor);
		
		skipQuantityText.SetText(currentMission.GetSkipCost());
        // The same remove-then-add pattern keeps a single subscription for unlock and skip across
        // repeated redraws.
        currentMission.MissionUnlockedEvent -= MissionUnlocked;
        currentMission.MissionUnlockedEvent += MissionUnlocked;
        skipButton.onTouch -= Skip;
        skipButton.onTouch += Skip;

        Debug.Log("PROGRESS: " + currentMission.name);
	}

	private void GetNewMission()
	{
		if(currentMission != null)
		{
			currentMission.MissionUnlockedEvent -= MissionUnlocked;
		}
		
		// The advanced threshold is checked first. Example: with levelForNormalMissions 5 and
		// levelForAdvancedMissions 10, rank 3 gives BASIC, rank 7 gives NORMAL and rank 12 gives
		// ADVANCED.
		BravoMission.GLOBAL_DIFFICULTY dificulty = BravoMission.GLOBAL_DIFFICULTY.BASIC;
		
		if(Blackboard.Instance.GetPlayerRank() >= Blackboard.Instance.levelForAdvancedMissions)
			dificulty = BravoMission.GLOBAL_DIFFICULTY.ADVANCED;
		else if(Blackboard.Instance.GetPlayerRank() >= Blackboard.Instance.levelForNormalMissions)
            dificulty = BravoMission.GLOBAL_DIFFICULTY.NORMAL;
		
		// The replacement is requested for this row's slot index before any animation starts.
		BravoMission newMission = BravoMissionManager.Instance.GetNewAssignedMission(dificulty, currentMissionIndex);

        Vector3 originalPosition = transform.position;
	    // Touches stay disabled for both 0.2 s slides. The slides ignore time scale, so they still
	    // run when time is scaled to zero.
	    skipButton.collider.enabled = false ;
        getRewardButton.collider.enabled = false;
        Go.to(transform, 0.2f, new TweenConfig()
              .position(transform.position + Vector3.right * 1400, false)
              .setUpdateType(UpdateType.TimeScaleIndependentUpdate)
              .onComplete(delegate(AbstractTween obj)
                          {
                              // The new mission differs from the old one, so
                              // NewMissionAssignedEvent fires. rewardApplied is reset only after
                              // that, while the row is still off-screen.
                              Initialize(newMission, currentMissionIndex);
                              rewardApplied = false;
                            Go.to(transform, 0.2f, new TweenConfig()
                                  .position(originalPosition, false)
                                  .setUpdateType(UpdateType.TimeScaleIndependentUpdate)
                                  .onComplete(delegate(AbstractTween obj1)
                                              {
                                                  skipButton.collider.enabled = true;
                                                  getRewardButton.collider.enabled = true;
                                              }));
                          }));

	}

	/// <summary>
	/// Both bank handlers ignore their arguments and simply redraw the row.
	/// </summary>
	private void BravoCoinsChanged(int _currentCoinsBank, int _quantity)
	{
        Refresh();
    }
	
	private void BatteriesChanged(int _currentBatteryBank, int _quantity)
	{
        Refresh();
    }

	private void SetMissionColor(Color _newColor)
	{
        foreach (exSpriteBorder o in bordersToChangeColor)
		{
			o.color = _newColor;
		}
		
		foreach(exSprite o in spritesToChangeColor)
		{
			o.color = _newColor;
		}
	}
	#endregion;
}
