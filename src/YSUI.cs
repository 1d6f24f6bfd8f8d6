/// <summary>
/// Base UI behaviour. Awake caches its GameObject and Transform for subclasses, and PlayFx forwards
/// a clip to the YSSoundManager singleton.
/// </summary>
public class YSUI : UnityEngine.MonoBehaviour
{
    protected UnityEngine.GameObject m_gameObject;
    protected UnityEngine.Transform m_transform;

    [UnityEngine.SerializeField]
    protected bool m_closeOnStart;

    protected void Awake()
    {
        m_gameObject = base.gameObject;
        m_transform = base.transform;
    }

    public void PlayFx(UnityEngine.AudioClip audioClip)
    {
        YSSoundManager.Instance.PlayFx(audioClip);
    }
}
