/*
 * Popup that shows a car's sprite, picked by the enum's integer value, and the localized text
 * under the key Background.<type>.Desc.
 */
using UnityEngine;

public class YSCarDetailPanel : YSPopUpPanel
{
	public static YSCarDetailPanel Instance;
	public UnityEngine.UI.Image m_carImage;
	public UnityEngine.UI.Text m_descText;
	public Sprite[] m_carSpriteList;

	protected void Awake ()
	{
		base.Awake ();
		Instance = this;
	}

	public void Open (GearTypes carType)
	{
		base.Open ();
		
		m_carImage.sprite = m_carSpriteList [(int)carType];

		m_descText.text = YSLocalizationManager.GetText ("Background."+carType.ToString()+".Desc");
	}
}
