/*
 * Each frame, a released Escape key hides every open window that is set to hide on Escape; only
 * when none was hidden does it open the closed windows that are set to toggle.
 */
using System.Collections.Generic;
using UnityEngine;
namespace UnityEngine.UI
{
    public class UIWindowManager : MonoBehaviour
    {
        protected virtual void Update()
        {
            // common HIDE window action
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                bool nothingHidden = true;
                List<UIWindow> windows = UIWindow.GetWindows();

                foreach (var w in windows)
                {
                    if (w.escapeKeyAction != UIWindow.EscapeKeyAction.None && w.IsOpen)
                    {                        
                        // Toggle hides like Hide while the window is open, and HideIfFocused hides
                        // a window only when it has focus.
                        if (w.escapeKeyAction == UIWindow.EscapeKeyAction.Hide || w.escapeKeyAction == UIWindow.EscapeKeyAction.Toggle || (w.escapeKeyAction == UIWindow.EscapeKeyAction.HideIfFocused && w.IsFocused))
                        {
                            w.Hide();
                            nothingHidden = false;
                        }
                    }
                }

                // A Toggle window reopens only on an Escape press that hides nothing else.
                if (nothingHidden) // check for toggle & show
                {
                    foreach (var w in windows)
                    {
                        if (!w.IsOpen && w.escapeKeyAction == UIWindow.EscapeKeyAction.Toggle)
                        {
                            w.Show();
                        }
                    }
                }
            }
        }
    }
}
