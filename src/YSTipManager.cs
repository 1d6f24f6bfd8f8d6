/*
 * Loops forever, showing random localized tips that slide from m_tipStartX to m_tipEndX over
 * m_tipShowTime seconds each.
 */
using UnityEngine;
using System.Collections;
using System;
using UnityEngine.UI;

public class YSTipManager : MonoBehaviour
{
    #region Singleton
    public static YSTipManager Instance;
    #endregion

    #region Editor Variables
    public int m_tipCount;
    public Text m_tipText;
    public float m_tipStartX;
    public float m_tipEndX;
    public float m_tipShowTime = 10.0f;
    #endregion

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        m_tipText.text = string.Empty;

        StartCoroutine(CoTipShow());
    }

    IEnumerator CoTipShow()
    {
        while (true)
        {
            // Integer Random.Range excludes m_tipCount, and the index is zero-padded: 3 becomes
            // the key "Tips.03".
            m_tipText.text = YSLocalizationManager.GetText("Tips." + UnityEngine.Random.Range(0, m_tipCount).ToString().PadLeft(2,'0'));
            iTween.Stop(m_tipText.gameObject);

            // Waits one frame after stopping the old tween before resetting the position and
            // starting the new one.
            yield return null;

            m_tipText.transform.localPosition = new Vector3(m_tipStartX, 0.0f, 0.0f);
            iTween.MoveTo(m_tipText.gameObject, iTween.Hash("x", m_tipEndX, "islocal", true, "easetype", iTween.EaseType.linear, "time", m_tipShowTime));
            yield return new WaitForSeconds(m_tipShowTime);
        }
    }
}
