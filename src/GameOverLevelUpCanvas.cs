using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Level-up window: shows the ranks reached that are still pending and holds the reward box.
/// </summary>
public class GameOverLevelUpCanvas : MonoBehaviour
{
	public delegate void CloseHandler();
	public event CloseHandler OnClose;

	public SpriteBorderButton closeButton;
	public BravoText ranksText;
	public BravoText batteryText;

	private readonly List<int> pendingRanks = new List<int>();

	void OnEnable()
	{
		closeButton.onTouch += Close;
		Blackboard.Instance.saveData.onBatteryBankChangedEvent += OnBatteryChangedHandler;
		OnBatteryChangedHandler(0, 0);
	}

	void OnDisable()
	{
		closeButton.onTouch -= Close;
		Blackboard.Instance.saveData.onBatteryBankChangedEvent -= OnBatteryChangedHandler;
	}

	public void RegisterRankNewUpgradeAvailible(int _rank)
	{
		pendingRanks.Add(_rank);
	}

	/// <summary>
	/// Returns false, and stays closed, when no rank is pending.
	/// </summary>
	public bool Open()
	{
		if (pendingRanks.Count == 0)
			return false;
		ranksText.SetText(string.Join(" ", pendingRanks));
		gameObject.SetActive(true);
		return true;
	}

	public void Close(InputManager.TouchCollision _collisionInfo)
	{
		gameObject.SetActive(false);
		pendingRanks.Clear();
		if (OnClose != null)
			OnClose();
	}

	/// <summary>
	/// Shows the saved battery count; the arguments are not needed for it.
	/// </summary>
	public void OnBatteryChangedHandler(int _currentBank, int _quantity)
	{
		batteryText.SetText(Blackboard.Instance.saveData.batteryCells);
	}
}
