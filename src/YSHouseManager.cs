/// <summary>
/// Singleton, set in Awake, that shows the house sprite for a level. LevelUpHouse raises a private
/// counter that starts at zero and shows m_houseList at that index. ShowHouse leaves the counter
/// unchanged, and m_houseList needs an entry for every level reached.
/// </summary>
public class YSHouseManager : UnityEngine.MonoBehaviour
{
    public static YSHouseManager Instance;

    public UnityEngine.SpriteRenderer m_houseSprite;
    public UnityEngine.Sprite[] m_houseList;

    int m_level = 0;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowHouse(int level)
    {
        m_houseSprite.sprite = m_houseList[level];

    }

    public void LevelUpHouse()
    {
        m_level++;

        ShowHouse(m_level);
    }
}
