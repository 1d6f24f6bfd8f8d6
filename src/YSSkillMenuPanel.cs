/*
 * Pop-up that builds one skill row per SkillTypes value when it awakes, then refreshes all of its
 * active rows each time it opens.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSSkillMenuPanel : YSPopUpPanel
{
	public static YSSkillMenuPanel Instance;

	public Object m_scrollItemPrefab;
	public Transform m_contentTransform;

	#region Base
	protected void Awake()
	{
		base.Awake();

		Instance = this;

        for (int i = 0; i < (int)SkillTypes.Count; i++)
		{
			// Item i gets skill type i, so the prefab must carry a YSSkillMenuItem.
			GameObject item = (GameObject)GameObject.Instantiate(m_scrollItemPrefab);
			item.transform.SetParent(m_contentTransform);
			// SetParent keeps world placement by default, so scale and position are reset to the
			// parent's unit scale and origin.
			item.transform.localScale = Vector3.one;
			item.transform.localPosition = Vector3.zero;

			YSSkillMenuItem skillItem = item.GetComponent<YSSkillMenuItem>();
            skillItem.SetSkillInfo((SkillTypes)i);
            skillItem.RefreshAll();
		}
	}

	public override void Open()
	{
		base.Open();

		YSMenuItem[] items = base.GetComponentsInChildren<YSMenuItem>();
		foreach (YSMenuItem item in items)
			item.RefreshAll();
	}
	#endregion
}
