/*
 * Base for scroll-list entries, with two state frames and a subclass-defined full refresh.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class YSMenuItem : MonoBehaviour
{
	public Image m_availableFrame;
	public Image m_boughtFrame;

	public abstract void RefreshAll();
}
