/// <summary>
/// Singleton, set in Awake, that shows the car sprite for a level. LevelUpCar raises a private
/// counter that starts at zero and shows m_carList at that index. ShowCar does not update the
/// counter, and m_carList needs an entry for every level reached.
/// </summary>
public class YSCarManager : UnityEngine.MonoBehaviour
{
    public static YSCarManager Instance;

    public UnityEngine.SpriteRenderer m_sprite;
    public UnityEngine.Sprite[] m_carList;

    int m_level = 0;

    private void Awake()
    {
        Instance = this;
    }

    public void ShowCar(int level)
    {
        m_sprite.sprite = m_carList[level];

    }
    
    public void LevelUpCar()
    {
        m_level++;

        ShowCar(m_level);
    }
}
