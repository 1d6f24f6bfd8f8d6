// Stand-in for the UI kit's UIWindow (UnityEngine.UI), the window that UIWindowManager walks:
// a window is open while its GameObject is active; Show and Hide set that. The focused window is
// the open one that was opened last.
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class UIWindow : MonoBehaviour
    {
        public enum EscapeKeyAction { None, Hide, HideIfFocused, Toggle }

        private static readonly List<UIWindow> s_windows = new List<UIWindow>();
        private static int s_openCount;

        /// <summary>What the escape key does to this window.</summary>
        public EscapeKeyAction escapeKeyAction = EscapeKeyAction.Hide;

        /// <summary>When the window was last opened (0: not seen open).</summary>
        private int m_openedAt;

        /// <summary>The live (not destroyed) windows, in the order they were made.</summary>
        public static List<UIWindow> GetWindows()
        {
            s_windows.RemoveAll(w => !w);
            return new List<UIWindow>(s_windows);
        }

        public bool IsOpen { get { return this && gameObject.activeSelf; } }

        public bool IsFocused
        {
            get
            {
                if (!IsOpen)
                    return false;
                foreach (UIWindow w in GetWindows())
                    if (w != this && w.IsOpen && w.OpenedAt() > OpenedAt())
                        return false;
                return true;
            }
        }

        public void Show()
        {
            gameObject.SetActive(true);
            m_openedAt = ++s_openCount;
        }

        public void Hide()
        {
            gameObject.SetActive(false);
            m_openedAt = 0;
        }

        /// <summary>Every window registers as it is made, so windows that start inactive (never
        /// awoken) are listed too.</summary>
        public UIWindow()
        {
            Register(this);
        }

        /// <summary>A window opened by other means (its object set active) counts as opened on its
        /// first frame open.</summary>
        protected virtual void Update()
        {
            OpenedAt();
        }

        private int OpenedAt()
        {
            if (!IsOpen)
                m_openedAt = 0;
            else if (m_openedAt == 0)
                m_openedAt = ++s_openCount;
            return m_openedAt;
        }

        private static void Register(UIWindow window)
        {
            if (!s_windows.Contains(window))
                s_windows.Add(window);
        }
    }
}
