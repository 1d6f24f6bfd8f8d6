/*
 * Pop-up panel that reports each open and close to the pop-up manager and can slide up from below
 * when opened; IsEscapable only exposes the serialized flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class YSPopUpPanel : YSPanel
{
	#region Member Variables
	[SerializeField]
	private bool m_isEscapable = false;
	[SerializeField]
	private GameObject m_baseFrame;
	[SerializeField]
	private bool m_showOpenEffect = true;
	#endregion

	#region Properties
	public bool IsEscapable
	{
		get { return m_isEscapable; }
	}
	#endregion

	#region Base
	protected void Awake()
	{
		base.Awake();
	}
	#endregion

	#region Public
	public override void Open()
	{
		// An already open panel is hidden through the base close, so the manager gets no close
		// notice before the reopen registers it again.
		if (m_gameObject.activeSelf)
			base.Close();

		base.Open();

		if (m_showOpenEffect)
		{
			iTween.Stop(m_gameObject);
			// Starts 1400 units below and slides linearly to local y 0 in 0.3 s, ignoring time
			// scale so it still moves when the game is paused.
			m_transform.localPosition = new Vector3(0, -1400, 0);
			iTween.MoveTo(m_gameObject, iTween.Hash("y", 0, "islocal", true, "easetype", iTween.EaseType.linear, "ignoretimescale", true, "time", 0.3f));
		}

		YSPopUpPanelManager.Instance.OnOpenPopUpPanel(this);
	}

	public override void Close()
	{
		YSPopUpPanelManager.Instance.OnClosePopUpPanel();

		base.Close();
	}

	public virtual void OnCloseButtonClicked()
	{
		Close();
	}
	
	private void BaseClose()
	{
		base.Close();
	}
	#endregion
}
