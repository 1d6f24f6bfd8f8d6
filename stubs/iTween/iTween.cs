// Stand-in for the iTween animation library: Hash, Stop and MoveTo. A MoveTo adds an iTween
// component to the target, which moves the position to the target over "time" seconds, one step
// each frame in Update, then removes itself.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType
    {
        linear,
    }

    private Vector3 m_from;
    private Vector3 m_to;
    private bool m_hasX, m_hasY, m_hasZ;
    private float m_x, m_y, m_z;
    private bool m_isLocal;
    private bool m_ignoreTimeScale;
    private float m_duration = 1f;
    private float m_elapsed;
    private bool m_started;
    private EaseType m_easeType = EaseType.linear;

    /// <summary>Builds the argument table from alternating names and values.</summary>
    public static Hashtable Hash(params object[] args)
    {
        if (args.Length % 2 != 0)
            throw new ArgumentException("iTween.Hash needs name/value pairs.");
        Hashtable table = new Hashtable(args.Length / 2);
        for (int i = 0; i < args.Length; i += 2)
            table[args[i]] = args[i + 1];
        return table;
    }

    /// <summary>Stops and removes every tween running on the object.</summary>
    public static void Stop(GameObject target)
    {
        foreach (iTween tween in target.GetComponents<iTween>())
        {
            tween.enabled = false;
            Destroy(tween);
        }
    }

    /// <summary>Moves the object to the position named by x, y and z (those given) over time.</summary>
    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.m_hasX = TryGetFloat(args, "x", out tween.m_x);
        tween.m_hasY = TryGetFloat(args, "y", out tween.m_y);
        tween.m_hasZ = TryGetFloat(args, "z", out tween.m_z);
        tween.m_isLocal = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
        tween.m_ignoreTimeScale = args.ContainsKey("ignoretimescale") && Convert.ToBoolean(args["ignoretimescale"]);
        float time;
        if (TryGetFloat(args, "time", out time))
            tween.m_duration = time;
        if (args.ContainsKey("easetype"))
            tween.m_easeType = args["easetype"] is EaseType e ? e : (EaseType)Enum.Parse(typeof(EaseType), args["easetype"].ToString());
    }

    private static bool TryGetFloat(Hashtable args, string key, out float value)
    {
        value = 0f;
        if (!args.ContainsKey(key))
            return false;
        value = Convert.ToSingle(args[key]);
        return true;
    }

    private Vector3 CurrentPosition
    {
        get { return m_isLocal ? transform.localPosition : transform.position; }
        set { if (m_isLocal) transform.localPosition = value; else transform.position = value; }
    }

    private void Update()
    {
        if (!m_started)
        {
            // The start point is where the object stands on the tween's first frame.
            m_started = true;
            m_from = CurrentPosition;
            m_to = new Vector3(m_hasX ? m_x : m_from.x, m_hasY ? m_y : m_from.y, m_hasZ ? m_z : m_from.z);
        }

        m_elapsed += m_ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        float ratio = m_duration <= 0f ? 1f : Math.Min(1f, m_elapsed / m_duration);
        float eased = Ease(ratio);
        CurrentPosition = new Vector3(
            m_from.x + (m_to.x - m_from.x) * eased,
            m_from.y + (m_to.y - m_from.y) * eased,
            m_from.z + (m_to.z - m_from.z) * eased);

        if (ratio >= 1f)
        {
            enabled = false;
            Destroy(this);
        }
    }

    private float Ease(float t)
    {
        switch (m_easeType)
        {
            case EaseType.linear:
            default:
                return t;
        }
    }
}
