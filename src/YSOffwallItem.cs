/*
 * A list entry for an offwall offer. It shows a localized title and use label keyed by its type,
 * and its use button asks the manager to open the offwall when a manager exists.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSOffwallItem : YSMenuItem
{
	public Text m_titleText;
	public Button m_useButton;
	public Text m_useButtonText;

	private OffwallType m_Type;

	#region Base
	void Start()
	{	
		// Each item starts the manager's reward handling, but only if a manager instance is
		// present.
		if (YSOffwallManager.Instance) 
			YSOffwallManager.Instance.NASReward_Start();	
	}
	
	void Update()
	{
		Refresh();
	}
	#endregion
	
	#region Public
	public void SetItemInfo(OffwallType type)
	{
		m_Type = type;
		RefreshAll();
	}
	#endregion

	#region ClickEvent
	public void OnUseButtonClicked()
	{
		if (YSOffwallManager.Instance) 
			YSOffwallManager.Instance.NASOpen();

		RefreshAll();
	}

	#endregion
	
	public override void RefreshAll()
	{
		m_titleText.text = YSLocalizationManager.GetText("Offwall." + m_Type.ToString() + ".Name");
		m_useButtonText.text = YSLocalizationManager.GetText("Offwall.Use");
	}
	
	void Refresh()
	{
	}
}
