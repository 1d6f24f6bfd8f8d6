/*
 * Base panel that shows and hides its own game object, hides itself at start when m_closeOnStart
 * is set, and recenters when opened.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSPanel : YSUI
{
	#region Base
	protected void Start()
	{
		if (m_closeOnStart)
			m_gameObject.SetActive(false);
	}
	#endregion

	#region Public
	public virtual void Open()
	{
		m_gameObject.SetActive(true);
		m_transform.localPosition = Vector3.zero;
	}

	public virtual void Close()
	{
		m_gameObject.SetActive(false);
	}
	#endregion
}
