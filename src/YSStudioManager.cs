/*
 * Shows the sprite for the chosen studio type and stores that choice in PlayerPrefs.
 */
using UnityEngine;

public class YSStudioManager : MonoBehaviour {
    #region Singleton
    public static YSStudioManager Instance;
    #endregion

    #region Editor Variables
    public SpriteRenderer m_spriteRenderer;

    public Sprite[] m_spriteList;
    #endregion

    void Awake()
    {
        Instance = this;    
    }

    public void SetResidence(StudioTypes residenceType)
    {
        // The enum value indexes m_spriteList, so the sprite order must follow StudioTypes.
        m_spriteRenderer.sprite = m_spriteList[(int)residenceType];
        PlayerPrefs.SetInt("equipped_residence_type", (int)residenceType);
    }
}
