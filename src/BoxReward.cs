/*
 * Chooses, grants and previews the reward a player gets at each level up, and keeps the power-up
 * growth in the shared save data up to date. OnEnable runs InitializeBox, which loads counters and
 * config into private fields, builds pools of still-locked armors, skins, materials and special
 * skins, and calls SetReward to pick the next reward. Start then spreads power-up increments over
 * the designed levels. GiveReward hands out whatever SetReward chose; money and armor grants, like
 * the sell and equip handlers, then draw the next reward themselves. The skin counters persist
 * through DataManagement, which OnDisable uses to save them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One power-up granted at a designed level; value is filled in by SetPowReward from the per-grant
/// step and later added to the saved power-up by GetPowIncrement.
/// </summary>
[System.Serializable]
public class PowReward
{
    public PowType powType;
    [HideInInspector]
    public float value;
    [HideInInspector]
    public string name = "powerUp";

    public PowReward() { }

    public PowReward(PowType _type)
    {
        this.powType = _type;
    }
}

/// <summary>
/// Designer settings copied into BoxReward's private fields on each LOAD. levelsRangeForArmorReward
/// is both the modulus that marks armor levels and the span of levels that power-up increments are
/// spread over, so it must not be zero or the modulus throws.
/// </summary>
[System.Serializable]
public class RewardBoxConfig
{
    /// <summary>
    /// Becomes MoneyGift.minQuantity, so it is both the floor for any money grant and the per-level
    /// multiplier of the level-scaled amount.
    /// </summary>
    public int moneyRewardBase;
    public int skinsCanBeUnlockedPerRange;
    /// <summary>
    /// Level from which SPECIAL_SKIN can join the random draw in SetReward.
    /// </summary>
    public int specialSkinsStartLevel;
    public int specialSkinsCanBeUnlockedPerRange;
    public int levelsRangeForArmorReward;
}

[System.Serializable]
public class RewardData
{
    public RewardType type;
    /// <summary>
    /// Serialized backing field; writing it directly bypasses the property's floor of 1000.
    /// </summary>
    public float _experienceRequired;
    public List<PowReward> powReward;

    public RewardData() { }

    public void SetExperienceRequired(float _experienceRequired)
    {
        this.experienceRequired = _experienceRequired;
    }

    public float experienceRequired
    {
        get
        {
            return _experienceRequired;
        }
        set
        {
            // Non-positive requirements become 1000, so a level designed with 0 meters ends up
            // needing 1000.
            _experienceRequired = value > 0?value:1000;
        }
    }
}

public class BoxReward : MonoBehaviour
{
    /// <summary>
    /// Set in Awake to the first BoxReward that wakes; later ones leave it unchanged.
    /// </summary>
    public static BoxReward instance { get; private set; }
    public List<PowerUpData> limitPowValue = new List<PowerUpData>();
    /// <summary>
    /// One entry per designed level, indexed by player level; past its end SetReward draws a random
    /// reward instead.
    /// </summary>
    public List<RewardData> deterministicRewards = new List<RewardData>();
    public Graph levelDataDesign;
    public RewardBoxConfig rewardBoxConfig;
    public Transform robotCustomize;
    [HideInInspector]
    public SkinsManager.ElementDefinition elementToUnlock;
    public PopUpInfoBoxReward popUpInfo;
    public CustomizerChangerEffects customizationChanger;
    public MoneyGift moneyReward = new MoneyGift();
    public ArmorInformer armorInformer;
    public int incrementArmorCollisions = 1;
    public float incrementSecondsPowerUp = 1.0f;
    [HideInInspector]
    public RewardData rewardGift = new RewardData();

    //Managment variables
    internal enum DataOptionManagement
    {
        LOAD,SAVE,RESET
    }

    private int _playerLevel;
    private ExperienceModule _playerExperience;
    /// <summary>
    /// Mirrors levelsRangeForArmorReward; a level is an armor level when the next level number is a
    /// multiple of it.
    /// </summary>
    private int _limitLevelForRandom;
    /// <summary>
    /// Number of skins, materials and special skins granted in the current range; restored from and
    /// written back to the save by DataManagement.
    /// </summary>
    private int _numberOfSkinGetInRange;
    private int _numberOfSpecialskinGetInRange;
    private int _skinsCanBeUnlockedPerRange;
    private int _specialSkinsCanBeUnlockedPerRange;
    private int _specialSkinsStartLevel;
    private bool _previousGeneratingTexture = false;

    private bool _isShowingArmorTexture = false;
    private bool isHiding;
    private bool showingItem = false;

    /// <summary>
    /// Elements the player does not own yet; a granted item is removed from the pool it was drawn
    /// from so that pool does not offer it again.
    /// </summary>
    private List<SkinsManager.ElementDefinition> _skinsRewards;
    private List<SkinsManager.ElementDefinition> _armorRewards;
    private List<SkinsManager.ElementDefinition> _materialRewards;
    private List<SkinsManager.ElementDefinition> _specialSkinsRewards;

    bool elementLoaded = false;

    /// <summary>
    /// Unity runs OnEnable right after Awake, so the asset bundle is requested here before OnEnable
    /// starts loading armor and skins through SkinsManager.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = GetComponent<BoxReward>();
        }

        if (SkinsManager.Instance.GetAssetBundle() == null)
        {
            SkinsManager.Instance.ReloadAssetBundle();
        }
    }

    /// <summary>
    /// Unity calls Start after OnEnable, so _playerLevel is already loaded when SetPowReward checks
    /// it. Only on the first run are the increments computed and the current level stored as the
    /// start of the power-up range.
    /// </summary>
    void Start()
    {
        if (Blackboard.Instance.saveData.firstTimePowRewardCalc)
        {
            CalculatePowReward();
            Blackboard.Instance.saveData.firstTimePowRewardCalc = false;
            ExperienceModule playerExperience = Blackboard.Instance.experienceModule;
            int playerLevel = playerExperience.GetRankNumberRounded(Blackboard.Instance.saveData.playerExperience);
            Blackboard.Instance.saveData.initLevelPowReward = playerLevel;
        }
        SetPowReward();
    }

    /// <summary>
    /// Loads state and picks a reward before configuring the preview robot. With armor equipped,
    /// the body skin is reset and the armor reloaded; an equipped skin is then previewed through
    /// the coroutine.
    /// </summary>
    void OnEnable()
    {
        InitializeBox();

        SkinsManager.Instance.Initialize(robotCustomize, false);

        if (robotCustomize)
        {
            SkinsManager.Instance.robotTransform = robotCustomize;

            if (Blackboard.Instance.saveData.equipedArmor != null)
            {
                SkinsManager.Instance.ResetBodySkin();
                SkinsManager.Instance.RemoveArmor();
                SkinsManager.Instance.LoadArmor(Blackboard.Instance.saveData.equipedArmor.name);
            }

            if (Blackboard.Instance.saveData.equipedSkin != null)
            {
                PreloadMaterialsHandler(Blackboard.Instance.saveData.equipedSkin);
            }
        }
    }

    IEnumerator ReloadAsync()
    {
        while (SkinsManager.Instance.GetAssetBundle() == null)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Writes the skin counters to the save whenever the box is disabled, so the next OnEnable LOAD
    /// resumes from them.
    /// </summary>
    void OnDisable()
    {
        DataManagement(DataOptionManagement.SAVE);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Copies each designed level's meters into the matching reward through the property, which
    /// floors non-positive values at 1000. deterministicRewards needs at least as many entries as
    /// levelDataDesign.levels, or the index throws.
    /// </summary>
    public void SetExperienceRequired()
    {
        for (int i = 0; i < levelDataDesign.levels.Count; i++)
        {
            deterministicRewards[i].experienceRequired = levelDataDesign.levels[i].metersForLevel;
        }
    }

    /// <summary>
    /// Needs _playerExperience, which only the LOAD step in InitializeBox sets; before that it is
    /// null.
    /// </summary>
    public RewardData GetcurrentReward()
    {
        // Past the designed levels the current reward is the one SetReward drew.
        int playerLevel = _playerExperience.GetRankNumberRounded(Blackboard.Instance.saveData.playerExperience);

        return playerLevel < deterministicRewards.Count ? deterministicRewards[playerLevel] : rewardGift;
    }

    /// <summary>
    /// Grants rewardGift by type, paying NONE as money just like MONEY. Special skins raise the
    /// special counter here and the general skin counter inside GetSkinsReward, so they count
    /// against both limits.
    /// </summary>
    public void GiveReward()
    {
        if (rewardGift.type == RewardType.NONE)
        {
            GetMoneyReward();
        }
        else
        {
            switch (rewardGift.type)
            {
                case RewardType.ARMOR:                    
                    GetArmorReward();
                    break;
                case RewardType.MATERIAL:
                    GetSkinsReward(_materialRewards);
                    break;
                case RewardType.SKIN:
                    GetSkinsReward(_skinsRewards);
                    break;
                case RewardType.SPECIAL_SKIN:
                    GetSkinsReward(_specialSkinsRewards);
                    _numberOfSpecialskinGetInRange++;
                    break;
                case RewardType.MONEY:
                    GetMoneyReward();
                    break;
            }
        }
    }

    /// <summary>
    /// LOAD must come first because SetReward reads _playerExperience, the counters and
    /// _limitLevelForRandom that it sets. The pools must also exist before SetReward checks their
    /// counts.
    /// </summary>
    public void InitializeBox()
    {
        //Configure SkinsManager
        SkinsManager.Instance.robotTransform = robotCustomize;

        if (Blackboard.Instance.saveData.equipedArmor != null)
        {            
            SkinsManager.Instance.LoadArmor(Blackboard.Instance.saveData.equipedArmor.name);
        }

        //Configure box variables
        DataManagement(DataOptionManagement.LOAD);
        LoadCustomizableItems();
        SetReward();
        Debug.LogWarning("CurrentSkin: " + SkinsManager.Instance.CurrentSkin.name);
    }    

    //Metodos para el Pop-Up de Recompensa
    public void SetPopUpInfo(RewardData rewardType, bool isForSale)
    {
        int salePrice = 0;

        if (rewardType.type == RewardType.NONE || rewardType.type == RewardType.MONEY)
        {
            moneyReward.moneyQuantity = moneyReward.AdaptMoneyRewardForLevel(_playerLevel + 1);
            Blackboard.Instance.saveData.SetBankData(RunbotSaveGame.COIN_TYPES.Soft, moneyReward.moneyQuantity);
            Debug.LogWarning("Recompensa!!!!!!!!!!!!!!!!!: " + moneyReward.moneyQuantity);
        }
        else
        {
            if(elementToUnlock != null)
            {
                if(isForSale)
                {
                    salePrice = (int)elementToUnlock.price;
                    Blackboard.Instance.saveData.SetBankData(RunbotSaveGame.COIN_TYPES.Soft, salePrice);
                    Texture2D rewardThumbnailSale = SkinsManager.Instance.LoadThumbnail(elementToUnlock.name);
                    Rect rSale = new Rect(0f, 0f, rewardThumbnailSale.width, rewardThumbnailSale.height);
                    Vector2 pivotSale = new Vector2(.5f, .5f);
                    Sprite thumbnailSale = Sprite.Create(rewardThumbnailSale, rSale, pivotSale);
                    elementToUnlock = null;
                }else
                {
                    Blackboard.Instance.saveData.SetBankData(RunbotSaveGame.COIN_TYPES.Soft, salePrice);
                    Texture2D rewardThumbnail = SkinsManager.Instance.LoadThumbnail(elementToUnlock.name);
                    Rect r = new Rect(0f, 0f, rewardThumbnail.width, rewardThumbnail.height);
                    Vector2 pivot = new Vector2(.5f, .5f);
                    Sprite thumbnail = Sprite.Create(rewardThumbnail, r, pivot);

                    elementToUnlock = null;
                }
            }            
        }
    }

    //Metodos para el Pop-Up de Recompensa
    public void SetPopUpInfoCanvas(RewardData rewardType)
    {        
        popUpInfo.Open(false);
    }

    /// <summary>
    /// Exchanges the shown item for coins. The preview goes back to the equipped skin, or to the
    /// base look when none is equipped, then the price is paid and a new reward drawn.
    /// elementToUnlock must be set, because its price is read after the preview is restored.
    /// </summary>
    public void ControlEquipmentWhenSell()
    {
        //Dejar el elemento mostrado (Reemplazar...)
        bool bodyMode = SkinsManager.Instance.CurrentArmor ? false : true;

        if (Blackboard.Instance.saveData.equipedSkin != null)
        {
            PreloadMaterialsHandler(Blackboard.Instance.saveData.equipedSkin);
        }
        else
        {
            PreloadMaterialsHandler(null);
        }

        SkinsManager.Instance.SaveCurrentCustomization(bodyMode);

        //Dar el dinero
        moneyReward.moneyQuantity = (int)elementToUnlock.price;
        GetMoneyReward((int)elementToUnlock.price);        
        elementToUnlock = null;
        SetReward();                
    }

    /// <summary>
    /// Keeps the shown item: it is unlocked for the body when no armor is worn and for the armor
    /// otherwise. The customization is then saved, the parent canvas refreshed and the next reward
    /// drawn. The parent must carry a GameOverLevelUpCanvas.
    /// </summary>
    public void ControlEquipmentWhenEquip()
    {
        //Dejar el elemento mostrado (Reemplazar...)
        bool bodyMode = SkinsManager.Instance.CurrentArmor ? false : true;

        if (elementToUnlock != null)
        {
            Blackboard.Instance.saveData.UnlockItem(elementToUnlock, bodyMode);
        }        

        Debug.LogWarning("Elemento desbloqueado: " + elementToUnlock);
        elementToUnlock = null;

        SkinsManager.Instance.SaveCurrentCustomization(bodyMode);
        transform.parent.GetComponent<GameOverLevelUpCanvas>().OnBatteryChangedHandler(0, 0);
        SetReward();
    }


    /// <summary>
    /// Starts the preview coroutine; a null element makes ShowItem restore the base look.
    /// </summary>
    public void PreloadMaterialsHandler(SkinsManager.ElementDefinition _element)
    {
        bool bodyMode = SkinsManager.Instance.CurrentArmor ? false : true;

        StartCoroutine(PreloadMaterials(_element));
    }

    /// <summary>
    /// Plays the changer's in animation at double speed, then shows the element once no animation
    /// is playing. Each pass starts with the flag false. While an animation still plays, it waits
    /// loadTime seconds (5 for armor, 3 for other elements or null), queues the out animation and
    /// checks again. _bodyMode is taken when the coroutine starts, so the item goes where the
    /// robot's armor state pointed at that moment.
    /// </summary>
    IEnumerator PreloadMaterials(SkinsManager.ElementDefinition _element)
    {
        SkinsManager.Instance.robotTransform = robotCustomize;

        int ciclosCoroutine = 0;

        bool _bodyMode = SkinsManager.Instance.CurrentArmor ? false : true;

        customizationChanger.GetComponent<Animation>()["CustomizerChangerIn"].speed = 2;
        customizationChanger.GetComponent<Animation>().Play("CustomizerChangerIn");

        float loadTime = _element == null ? 3 : _element.type == SkinsManager.ElementType.ARMOR ? 5.0f : 3.0f;

        while (true)
        {
            bool elementLoaded = false;

            if (!elementLoaded && !customizationChanger.GetComponent<Animation>().isPlaying)
            {
                elementLoaded = true;               
                ShowItem(_element, _bodyMode);
            }
                        
            if(elementLoaded)
            {
                yield break;
            }

            ciclosCoroutine++;
            Debug.LogWarning("Ciclos de la coroutina: " + ciclosCoroutine);

            if(elementLoaded)
            {                
                yield return null;
            }else
            {
                yield return new WaitForSeconds(loadTime);
                customizationChanger.GetComponent<Animation>().PlayQueued("CustomizerChangerOut").speed = 1;
            }            
        }
    }

    /// <summary>
    /// Picks the next reward by priority. On range-boundary levels an armor is chosen while locked
    /// armors remain; otherwise the designed entry for the level is used; otherwise the reward is a
    /// uniform random draw. With a range of 5, level 4 gives (4 + 1) % 5 == 0, so armor.
    /// </summary>
    public void SetReward()
    {
        // Evaluated before _playerLevel is refreshed below, so its boundary reset uses the level
        // from the previous refresh.
        bool isAbleToGetMoreSkins = IsAbleToGetMoreSkins();

        _playerLevel = _playerExperience.GetRankNumberRounded(Blackboard.Instance.saveData.playerExperience);

        if(((_playerLevel + 1) % _limitLevelForRandom == 0) && _armorRewards.Count > 0)
        {
            rewardGift.type = RewardType.ARMOR;
        }
        else if (_playerLevel < deterministicRewards.Count)
        {
            // This shares the entry object rather than copying it, so a later type change on
            // rewardGift also changes that entry.
            rewardGift = deterministicRewards[_playerLevel];
        }
        else
        {
            // NONE is always added, so the list is never empty and money stays possible.
            // Range(int, int) excludes its upper bound, so with NONE, SKIN and MATERIAL each has a
            // one-in-three chance.
            List<RewardType> rewardChance = new List<RewardType>();
            rewardChance.Add(RewardType.NONE);

            if (isAbleToGetMoreSkins)
            {
                if (_skinsRewards.Count > 0)
                {
                    rewardChance.Add(RewardType.SKIN);
                }

                if (_materialRewards.Count > 0)
                {
                    rewardChance.Add(RewardType.MATERIAL);
                }

                //Special skins
                if(_specialSkinsRewards.Count > 0 && _playerLevel >= _specialSkinsStartLevel && IsAbleToGetMoreSpecialSkins())
                {
                    rewardChance.Add(RewardType.SPECIAL_SKIN);
                }
            }

            int randomReward = UnityEngine.Random.Range(0, rewardChance.Count);
            rewardGift.type = rewardChance[randomReward];
        }
    }    

    /// <summary>
    /// Builds each pool from a SkinsManager collection minus names already in save.customization.
    /// Find returns null for an absent name, so the comparison keeps only unowned elements. Special
    /// skins come from the MATERIAL collection and exclude only CompleteSkins, while materials
    /// exclude SpecialSkins, so an element in another category can sit in both pools.
    /// </summary>
    private void LoadCustomizableItems()
    {
        RunbotSaveGame save = Blackboard.Instance.saveData;
        _armorRewards = new List<SkinsManager.ElementDefinition>(SkinsManager.Instance.GetElementsFromCollection(SkinsManager.ElementType.ARMOR));
        _armorRewards.RemoveAll(x => x.name == save.customization.Find(n => n == x.name));
        _skinsRewards = new List<SkinsManager.ElementDefinition>(SkinsManager.Instance.GetElementsFromCollection(SkinsManager.ElementType.SUBSTANCE));
        _skinsRewards = _skinsRewards.FindAll(x => x.category != "SpecialSkins" && x.name != save.customization.Find(n => n == x.name));
        _materialRewards = new List<SkinsManager.ElementDefinition>(SkinsManager.Instance.GetElementsFromCollection(SkinsManager.ElementType.MATERIAL));
        _materialRewards = _materialRewards.FindAll(x => x.category != "SpecialSkins" && x.name != save.customization.Find(n => n == x.name));
        _specialSkinsRewards = new List<SkinsManager.ElementDefinition>(SkinsManager.Instance.GetElementsFromCollection(SkinsManager.ElementType.MATERIAL));
        _specialSkinsRewards = _specialSkinsRewards.FindAll(x => x.category != "CompleteSkins" && x.name != save.customization.Find(n => n == x.name));   
    }

    private IEnumerator WaitAndGiveMoney()
    {
        yield return new WaitForSeconds(1.0f);

        Blackboard.Instance.saveData.SetBankData(RunbotSaveGame.COIN_TYPES.Soft, moneyReward.moneyQuantity);
    }

    /// <summary>
    /// Sets the level-scaled amount (next level × minQuantity), applies the power-ups of the level
    /// just reached, and draws the next reward.
    /// </summary>
    public void GetMoneyReward()
    {                        
        moneyReward.moneyQuantity = moneyReward.AdaptMoneyRewardForLevel(_playerLevel + 1);
        GetPowIncrement();
        SetReward();

        Blackboard.Instance.saveData.SetBankData(RunbotSaveGame.COIN_TYPES.Soft, 1);
        Blackboard.Instance.saveData.SetBankData(RunbotSaveGame.COIN_TYPES.Soft, -1);
    }

    public void GetMoneyReward(int sellMultiplier)
    {
        // Goes through the clamping setter, so with a floor of 50 a price of 30 is raised to 50
        // before it reaches SetBankData.
        moneyReward.moneyQuantity = sellMultiplier;
        Blackboard.Instance.saveData.SetBankData(RunbotSaveGame.COIN_TYPES.Soft, moneyReward.moneyQuantity);
        Debug.LogWarning("Vendido al postor por: " + moneyReward.moneyQuantity);                
        SetReward();
    }

    /// <summary>
    /// Grants the first locked armor; SetReward chooses ARMOR only while _armorRewards has entries,
    /// so index 0 exists on that path. After the unlock, the power-up range restarts at the current
    /// level, and the player's collision limit is taken from the strength power-up.
    /// </summary>
    public void GetArmorReward()
    {
        //Quitar el body skin y cambiarlo por el cuerpo puro
        SkinsManager.Instance.ResetBodySkin();

        elementToUnlock = _armorRewards[0];

        PreloadMaterialsHandler(elementToUnlock);
        Debug.LogWarning("Recompensa!!!!!!!!!!!!!!!!!: " + elementToUnlock.name);

        Blackboard.Instance.saveData.UnlockItem(elementToUnlock, false);
        // Removing it keeps the next armor draw from offering the same item.
        _armorRewards.Remove(elementToUnlock);

        if(elementToUnlock != null)
        {
            popUpInfo.SetPopUpInformation(elementToUnlock);            
            moneyReward.moneyQuantity = moneyReward.AdaptMoneyRewardForLevel(_playerLevel + 1);            
        }

        GetPowIncrement();
        SetReward();        

        // The reset must precede CalculatePowReward, which adds onto the existing increments
        // before dividing.
        Blackboard.Instance.saveData.initLevelPowReward = _playerLevel;
        ResetIncrementValues();
        CalculatePowReward();
        SetPowReward();
        GameMode.Instance.runbotPlayer.maxnumberOfCollisionsLeft = Blackboard.Instance.saveData.powerUpStrength.currentValue;
        Blackboard.Instance.saveData.playerLifeCollisions = (int)GameMode.Instance.runbotPlayer.maxnumberOfCollisionsLeft;
        // The money card's start value and cap both grow by their increments at every armor grant.
        Blackboard.Instance.saveData.moneyCardRewardData.initValue += Blackboard.Instance.saveData.moneyCardRewardData.incrementValue;
        Blackboard.Instance.saveData.moneyCardRewardData.maxValue += Blackboard.Instance.saveData.moneyCardRewardData.maxIncrementValue;
    }

    /// <summary>
    /// Draws a uniform index over the pool, previews and announces the pick, then removes it from
    /// the pool and counts it against the range limit. The pool must not be empty; the random
    /// branch of SetReward offers a skin type only when the matching pool has entries.
    /// </summary>
    public void GetSkinsReward(List<SkinsManager.ElementDefinition> customizables)
    {
        bool bodyMode = SkinsManager.Instance.CurrentArmor != null ? false : true;
        int randomReward = UnityEngine.Random.Range(0, customizables.Count);        
        elementToUnlock = customizables[randomReward];
        PreloadMaterialsHandler(elementToUnlock);

        if (elementToUnlock != null)
        {
            popUpInfo.SetPopUpInformation(elementToUnlock);            
            moneyReward.moneyQuantity = moneyReward.AdaptMoneyRewardForLevel(_playerLevel + 1);
        }        

        Debug.LogWarning("Recompensa!!!!!!!!!!!!!!!!!: " + elementToUnlock.name);

        customizables.Remove(elementToUnlock);
        _numberOfSkinGetInRange++;
        GetPowIncrement();
    }

    void SendToPoolReward(SkinsManager.ElementDefinition rewardPooled)
    {

    }


    private bool IsAbleToGetMoreSkins()
    {                
        // The skin counters reset at each range boundary. This is a side effect of a query, and it
        // must run before the limit check.
        if((_playerLevel + 1) % _limitLevelForRandom == 0)
        {
            _numberOfSkinGetInRange = 0;
            _numberOfSpecialskinGetInRange = 0;
        }

        // With a limit of 2, counts 0 and 1 allow another skin and 2 blocks it; a limit of 0
        // blocks every skin.
        return !(_numberOfSkinGetInRange >= _skinsCanBeUnlockedPerRange);
    }

    /// <summary>
    /// Same test for special skins; their counter is reset only inside IsAbleToGetMoreSkins.
    /// </summary>
    private bool IsAbleToGetMoreSpecialSkins()
    {
        return !(_numberOfSpecialskinGetInRange >= _specialSkinsCanBeUnlockedPerRange);
    }
        
    /// <summary>
    /// Applies an element to the preview robot, then saves the customization for the body or the
    /// armor. Null restores the base: the body skin is reset without armor, or the current armor is
    /// reloaded. bodyMode false implies CurrentArmor is set, since callers derive it from
    /// CurrentArmor.
    /// </summary>
    public void ShowItem(SkinsManager.ElementDefinition _element, bool bodyMode)
    {
        //Mostrar item
        if (_element == null)
        {
            if (bodyMode)
            {
                SkinsManager.Instance.ResetBodySkin();
            }
            else
            {
                SkinsManager.Instance.LoadArmor(SkinsManager.Instance.CurrentArmor.name);
            }
        }
        else if (_element.type == SkinsManager.ElementType.ARMOR)
        {
            if (SkinsManager.Instance.CurrentArmor != null)
            {
                SkinsManager.Instance.ResetBodyArmorSkin();
                SkinsManager.Instance.ResetArmorSkin();
            }
            else
            {
                SkinsManager.Instance.ResetBodySkin();
            }

            if (_element.name == "DefaultArmor")
            {
                SkinsManager.Instance.RemoveArmor();
            }
            else if (!SkinsManager.Instance.IsItemInUse(_element.name, bodyMode))
            {
                SkinsManager.Instance.LoadArmor(_element.name);
            }
        }
        else
        {
            //Cuando vengo de un armor a reemplazar por un skin correcto
            if (_element.name == "DefaultSkin")
            {
                if (bodyMode)
                {
                    SkinsManager.Instance.ResetBodySkin();
                }
                else
                {
                    SkinsManager.Instance.ResetArmorSkin();
                }

                SkinsManager.Instance.RemoveArmor();
                SkinsManager.Instance.LoadArmor(_element.name);
            }

            else if (!SkinsManager.Instance.IsItemInUse(_element.name, bodyMode))
            {
                SkinsManager.Instance.LoadSkin(_element.name, bodyMode);
            }
        }

        SkinsManager.Instance.SaveCurrentCustomization(bodyMode);
    }

    //////////////////////////////////////PowsIncrement///////////////////////////////////////
    public void CalculatePowReward()
    {        
        ExperienceModule experienceModule = Blackboard.Instance.experienceModule;
        int playerLevel = experienceModule.GetRankNumberRounded(Blackboard.Instance.saveData.playerExperience);

        // The guard reads the field _playerLevel, while the loop below starts from the freshly
        // computed local level.
        if(_playerLevel >= deterministicRewards.Count)
        {            
            return;
        }

        for (int i = playerLevel; i < playerLevel + rewardBoxConfig.levelsRangeForArmorReward && i < deterministicRewards.Count; i++)
        {            
            Blackboard.Instance.saveData.powerUpJetpack.incrementValue += deterministicRewards[i].powReward.FindAll(x => x.powType == Blackboard.Instance.saveData.powerUpJetpack.powType).Count;
            Blackboard.Instance.saveData.powerUpMagnetic.incrementValue += deterministicRewards[i].powReward.FindAll(x => x.powType == Blackboard.Instance.saveData.powerUpMagnetic.powType).Count;            
            Blackboard.Instance.saveData.powerUpCoins.incrementValue += deterministicRewards[i].powReward.FindAll(x => x.powType == Blackboard.Instance.saveData.powerUpCoins.powType).Count;            
            Blackboard.Instance.saveData.powerUpSpeed.incrementValue += deterministicRewards[i].powReward.FindAll(x => x.powType == Blackboard.Instance.saveData.powerUpSpeed.powType).Count;
            Blackboard.Instance.saveData.powerUpStrength.incrementValue += deterministicRewards[i].powReward.FindAll(x => x.powType == Blackboard.Instance.saveData.powerUpStrength.powType).Count;
            Blackboard.Instance.saveData.powerUpDistance.incrementValue += deterministicRewards[i].powReward.FindAll(x => x.powType == Blackboard.Instance.saveData.powerUpDistance.powType).Count;
        }

        Blackboard.Instance.saveData.powerUpJetpack.incrementValue = Blackboard.Instance.saveData.powerUpJetpack.incrementValue <= 0 ? 0 : Blackboard.Instance.saveData.powerUpJetpack.maxIncrementValue / Blackboard.Instance.saveData.powerUpJetpack.incrementValue;
        Blackboard.Instance.saveData.powerUpMagnetic.incrementValue = Blackboard.Instance.saveData.powerUpMagnetic.incrementValue <= 0 ? 0 : Blackboard.Instance.saveData.powerUpMagnetic.maxIncrementValue / Blackboard.Instance.saveData.powerUpMagnetic.incrementValue;
        Blackboard.Instance.saveData.powerUpCoins.incrementValue = Blackboard.Instance.saveData.powerUpCoins.incrementValue <= 0 ? 0 : Blackboard.Instance.saveData.powerUpCoins.maxIncrementValue / Blackboard.Instance.saveData.powerUpCoins.incrementValue;
        Blackboard.Instance.saveData.powerUpSpeed.incrementValue = Blackboard.Instance.saveData.powerUpSpeed.incrementValue <= 0 ? 0 : Blackboard.Instance.saveData.powerUpSpeed.maxIncrementValue / Blackboard.Instance.saveData.powerUpSpeed.incrementValue;
        Blackboard.Instance.saveData.powerUpStrength.incrementValue = Blackboard.Instance.saveData.powerUpStrength.incrementValue <= 0 ? 0 : Blackboard.Instance.saveData.powerUpStrength.maxIncrementValue / Blackboard.Instance.saveData.powerUpStrength.incrementValue;
        Blackboard.Instance.saveData.powerUpDistance.incrementValue = Blackboard.Instance.saveData.powerUpDistance.incrementValue <= 0 ? 0 : Blackboard.Instance.saveData.powerUpDistance.maxIncrementValue / Blackboard.Instance.saveData.powerUpDistance.incrementValue;
    }

    /// <summary>
    /// Zeroes the per-grant steps so that CalculatePowReward's sums start fresh.
    /// </summary>
    public void ResetIncrementValues()
    {
        Blackboard.Instance.saveData.powerUpJetpack.incrementValue = 0;
        Blackboard.Instance.saveData.powerUpMagnetic.incrementValue = 0;
        Blackboard.Instance.saveData.powerUpCoins.incrementValue = 0;
        Blackboard.Instance.saveData.powerUpSpeed.incrementValue = 0;
        Blackboard.Instance.saveData.powerUpStrength.incrementValue = 0;
        Blackboard.Instance.saveData.powerUpDistance.incrementValue = 0;
    }

    /// <summary>
    /// Writes each power-up's per-grant step into the PowReward entries of the levels from
    /// initLevelPowReward across one armor range, so GetPowIncrement can add them later. Types
    /// outside the six listed keep their value.
    /// </summary>
    public void SetPowReward()
    {        
        if (_playerLevel >= deterministicRewards.Count)
        {            
            return;
        }

        // A level with no power-ups is skipped; the walk goes on to the later levels in the range.
        for (int i = Blackboard.Instance.saveData.initLevelPowReward; i < Blackboard.Instance.saveData.initLevelPowReward + rewardBoxConfig.levelsRangeForArmorReward && i < deterministicRewards.Count; i++)
        {
            if (deterministicRewards[i].powReward.Count <= 0)
            {
                continue;
            }

            for (int j = 0; j < deterministicRewards[i].powReward.Count; j++)
            {

                switch (deterministicRewards[i].powReward[j].powType)
                {
                    case PowType.STRENGTH:
                        deterministicRewards[i].powReward[j].value = Blackboard.Instance.saveData.powerUpStrength.incrementValue;
                        break;
                    case PowType.COIN_MULTIPLIER:
                        deterministicRewards[i].powReward[j].value = Blackboard.Instance.saveData.powerUpCoins.incrementValue;
                        break;
                    case PowType.DISTANCE_MULTIPLIER:
                        deterministicRewards[i].powReward[j].value = Blackboard.Instance.saveData.powerUpDistance.incrementValue;
                        break;
                    case PowType.JETPACK:
                        deterministicRewards[i].powReward[j].value = Blackboard.Instance.saveData.powerUpJetpack.incrementValue;
                        break;
                    case PowType.MAGNETIC:
                        deterministicRewards[i].powReward[j].value = Blackboard.Instance.saveData.powerUpMagnetic.incrementValue;
                        break;
                    case PowType.SPEED:
                        deterministicRewards[i].powReward[j].value = Blackboard.Instance.saveData.powerUpSpeed.incrementValue;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Adds the power-ups of the entry one below the current rank to the saved current values. Rank
    /// 3 reads entry 2, rank 0 is clamped to entry 0, and past the designed levels nothing is
    /// added.
    /// </summary>
    public void GetPowIncrement()
    {        
        ExperienceModule experienceModule = Blackboard.Instance.experienceModule;
        int playerLevel = experienceModule.GetRankNumberRounded(Blackboard.Instance.saveData.playerExperience) - 1;        
        playerLevel = playerLevel < 0 ? 0 : playerLevel;

        if (playerLevel >= deterministicRewards.Count)
        {
            return;
        }

        if (deterministicRewards[playerLevel].powReward.Count > 0)
        {
            for (int i = 0; i < deterministicRewards[playerLevel].powReward.Count; i++)
            {
                switch (deterministicRewards[playerLevel].powReward[i].powType)
                {
                    case PowType.STRENGTH:
                        Blackboard.Instance.saveData.powerUpStrength.currentValue += deterministicRewards[playerLevel].powReward[i].value;
                        break;
                    case PowType.COIN_MULTIPLIER:
                        Blackboard.Instance.saveData.powerUpCoins.currentValue += deterministicRewards[playerLevel].powReward[i].value;
                        break;
                    case PowType.DISTANCE_MULTIPLIER:
                        Blackboard.Instance.saveData.powerUpDistance.currentValue += deterministicRewards[playerLevel].powReward[i].value;
                        break;
                    case PowType.JETPACK:
                        Blackboard.Instance.saveData.powerUpJetpack.currentValue += deterministicRewards[playerLevel].powReward[i].value;
                        break;
                    case PowType.MAGNETIC:
                        Blackboard.Instance.saveData.powerUpMagnetic.currentValue += deterministicRewards[playerLevel].powReward[i].value;
                        break;
                    case PowType.SPEED:
                        Blackboard.Instance.saveData.powerUpSpeed.currentValue += deterministicRewards[playerLevel].powReward[i].value;
                        break;
                    default:
                        break;
                }
            }
        }
    }

    /// <summary>
    /// LOAD reads experience, counters and config into fields and refreshes each reward's
    /// experience requirement. SAVE writes the two counters back and saves the game. RESET zeroes
    /// the counters in memory and in the save without saving.
    /// </summary>
    private void DataManagement(DataOptionManagement option)
    {
        switch (option)
        {

            case DataOptionManagement.LOAD:
                _playerExperience = Blackboard.Instance.experienceModule;
                _playerLevel = _playerExperience.GetRankNumberRounded(Blackboard.Instance.saveData.playerExperience);
                _numberOfSkinGetInRange = Blackboard.Instance.saveData.skinsGetInBoxReward;
                _numberOfSpecialskinGetInRange = Blackboard.Instance.saveData.specialSkinsGetInBoxReward;
                moneyReward.minQuantity = rewardBoxConfig.moneyRewardBase;
                _limitLevelForRandom = rewardBoxConfig.levelsRangeForArmorReward;
                _skinsCanBeUnlockedPerRange = rewardBoxConfig.skinsCanBeUnlockedPerRange;
                _specialSkinsStartLevel = rewardBoxConfig.specialSkinsStartLevel;
                _specialSkinsCanBeUnlockedPerRange = rewardBoxConfig.specialSkinsCanBeUnlockedPerRange;
                SetExperienceRequired();
                break;

            case DataOptionManagement.SAVE:
                Blackboard.Instance.saveData.skinsGetInBoxReward = _numberOfSkinGetInRange;
                Blackboard.Instance.saveData.specialSkinsGetInBoxReward = _numberOfSpecialskinGetInRange;
                Blackboard.Instance.SaveGame();
                break;

            case DataOptionManagement.RESET:
                _numberOfSkinGetInRange = 0;
                _numberOfSpecialskinGetInRange = 0;
                Blackboard.Instance.saveData.skinsGetInBoxReward = _numberOfSkinGetInRange;
                Blackboard.Instance.saveData.specialSkinsGetInBoxReward = _numberOfSpecialskinGetInRange;
                break;

            default:
                break;
        }
    }
}
