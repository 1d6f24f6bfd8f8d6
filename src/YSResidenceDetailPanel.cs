/*
 * Pop-up for one residence, showing the sprite at the enum's index and its localized description.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSResidenceDetailPanel : YSPopUpPanel
{
	public static YSResidenceDetailPanel Instance;

	public Image m_mainImage;
	public Text m_descText;

	public Sprite[] m_residenceSpriteList;

	#region Base
	protected void Awake()
	{
		base.Awake();

		Instance = this;
	}
	#endregion

	#region Public
	public void Open(StudioTypes residenceType)
	{
		base.Open();

		// The sprite list must follow the StudioTypes order, with one entry per value used.
		m_mainImage.sprite = m_residenceSpriteList[(int)residenceType];
		m_descText.text = YSLocalizationManager.GetText("Residence." + residenceType.ToString() + ".Desc");
	}
	#endregion
}
