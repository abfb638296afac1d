using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The robot's looks: the catalogue of skins, materials and armors (Resources/SkinsCatalogue,
/// one "name;TYPE;category;price" a line), and the skin and armor the robot wears now. Bodies and
/// armors wear skins of their own. The art would come from an asset bundle; here it is a
/// placeholder, and an armor is a blank object under the robot.
/// </summary>
public class SkinsManager : MonoBehaviour
{
	public enum ElementType
	{
		ARMOR, SUBSTANCE, MATERIAL
	}

	[System.Serializable]
	public class ElementDefinition
	{
		public string name;
		public ElementType type;
		public string category;
		public float price;

		public override string ToString()
		{
			return name;
		}
	}

	[HideInInspector] public Transform robotTransform;

	private readonly List<ElementDefinition> catalogue = new List<ElementDefinition>();
	private ElementDefinition armorSkin;
	private AssetBundle assetBundle;

	public static SkinsManager Instance { get; private set; }

	/// <summary>
	/// The skin the body wears.
	/// </summary>
	public ElementDefinition CurrentSkin { get; private set; }

	/// <summary>
	/// The armor on the robot, or null.
	/// </summary>
	public GameObject CurrentArmor { get; private set; }

	void Awake()
	{
		Instance = this;
		TextAsset file = Resources.Load("SkinsCatalogue") as TextAsset;
		foreach (string line in file.text.Split('\n'))
		{
			string[] fields = line.Trim().Split(';');
			if (fields.Length < 4 || line.StartsWith("#"))
				continue;
			ElementDefinition element = new ElementDefinition();
			element.name = fields[0];
			element.type = (ElementType)System.Enum.Parse(typeof(ElementType), fields[1]);
			element.category = fields[2];
			element.price = float.Parse(fields[3], System.Globalization.CultureInfo.InvariantCulture);
			catalogue.Add(element);
		}
		ResetBodySkin();
	}

	public AssetBundle GetAssetBundle()
	{
		return assetBundle;
	}

	public void ReloadAssetBundle()
	{
		assetBundle = new AssetBundle();
	}

	/// <summary>
	/// Puts the robot under the manager's control; with _wearSaved it also dresses the robot as saved.
	/// </summary>
	public void Initialize(Transform _robot, bool _wearSaved)
	{
		robotTransform = _robot;
		if (!_wearSaved)
			return;
		RunbotSaveGame save = Blackboard.Instance.saveData;
		RemoveArmor();
		if (save.equipedArmor != null)
			LoadArmor(save.equipedArmor.name);
		if (save.equipedSkin != null)
			LoadSkin(save.equipedSkin.name, save.equipedArmor == null);
	}

	public List<ElementDefinition> GetElementsFromCollection(ElementType _type)
	{
		return catalogue.FindAll(x => x.type == _type);
	}

	private ElementDefinition Find(string _name)
	{
		return catalogue.Find(x => x.name == _name);
	}

	public void ResetBodySkin()
	{
		CurrentSkin = Find("DefaultSkin");
	}

	public void ResetArmorSkin()
	{
		armorSkin = null;
	}

	public void ResetBodyArmorSkin()
	{
		ResetBodySkin();
		ResetArmorSkin();
	}

	public void LoadSkin(string _name, bool _bodyMode)
	{
		if (_bodyMode)
			CurrentSkin = Find(_name);
		else
			armorSkin = Find(_name);
	}

	/// <summary>
	/// Names that are no armor of the catalogue load nothing.
	/// </summary>
	public void LoadArmor(string _name)
	{
		ElementDefinition armor = Find(_name);
		if (armor == null || armor.type != ElementType.ARMOR)
			return;
		RemoveArmor();
		CurrentArmor = new GameObject(_name);
		CurrentArmor.transform.parent = robotTransform;
	}

	public void RemoveArmor()
	{
		if (CurrentArmor != null)
			Destroy(CurrentArmor);
		CurrentArmor = null;
	}

	public bool IsItemInUse(string _name, bool _bodyMode)
	{
		if (CurrentArmor != null && CurrentArmor.name == _name)
			return true;
		ElementDefinition skin = _bodyMode ? CurrentSkin : armorSkin;
		return skin != null && skin.name == _name;
	}

	/// <summary>
	/// Writes what the robot wears to the save. Items the player does not own are only shown, and
	/// the save keeps what it had for them.
	/// </summary>
	public void SaveCurrentCustomization(bool _bodyMode)
	{
		RunbotSaveGame save = Blackboard.Instance.saveData;
		ElementDefinition skin = _bodyMode ? CurrentSkin : armorSkin;
		if (skin == null || save.customization.Contains(skin.name))
			save.equipedSkin = skin;
		if (CurrentArmor == null)
			save.equipedArmor = null;
		else if (save.customization.Contains(CurrentArmor.name))
			save.equipedArmor = Find(CurrentArmor.name);
	}

	/// <summary>
	/// A blank picture stands for the item's thumbnail.
	/// </summary>
	public Texture2D LoadThumbnail(string _name)
	{
		return new Texture2D(128, 128);
	}
}
