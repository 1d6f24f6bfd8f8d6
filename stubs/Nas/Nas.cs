// Stand-in for the NAS offerwall plugin (namespace Nas): init, open (printed; the wall closes
// on the next frame) and the user's points, which start at 0 and grow only through
// AddUserPointForTest.
// Answers go to the EventHandler on the GameObject named at init, as the plugin's messages would.
using System;
using UnityEngine;

namespace Nas
{
    /// <summary>Receives the plugin's answers; the game overrides the callbacks it needs.</summary>
    public class EventHandler : MonoBehaviour
    {
        public virtual void OnNASWallClose() { }
        public virtual void OnUserPointSuccess(int point, string unit) { }
        public virtual void OnUserPointError(int code) { }
        public virtual void OnPurchaseItemSuccess(string itemId, int purchaseCount, int point, string unit) { }
        public virtual void OnPurchaseItemNotEnoughPoint(string itemId, int purchaseCount) { }
        public virtual void OnPurchaseItemError(string itemId, int purchaseCount, int errorCode) { }
    }

    public class Plugin
    {
        /// <summary>Error code for a call made before init named a user.</summary>
        private const int NoUserError = 1;
        private const string PointUnit = "point";
        private const int PointsPerItem = 1;

        private static readonly Plugin s_instance = new Plugin();
        private static int s_userPoint;

        private string m_userId;
        private string m_handlerName;

        public static Plugin Instance { get { return s_instance; } }

        /// <summary>Test only: the user earns points on the wall (the points start at 0).</summary>
        public static void AddUserPointForTest(int point) { s_userPoint += point; }

        public void init(bool testMode, string userId, string handlerName)
        {
            m_userId = userId;
            m_handlerName = handlerName;
            Console.WriteLine("[NAS] init for user " + userId + (testMode ? " (test mode)" : string.Empty));
        }

        public void open(string userId)
        {
            Console.WriteLine("[NAS] offerwall opens for user " + userId);
            new GameObject("NASWall").AddComponent<Wall>().m_plugin = this;
        }

        /// <summary>The open wall: closes on its first frame, then is gone.</summary>
        private class Wall : MonoBehaviour
        {
            internal Plugin m_plugin;

            private void Update()
            {
                Destroy(gameObject);
                Console.WriteLine("[NAS] offerwall closes");
                EventHandler handler = m_plugin.FindHandler();
                if (handler != null)
                    handler.OnNASWallClose();
            }
        }

        public void getUserPoint()
        {
            EventHandler handler = FindHandler();
            if (handler == null)
                return;
            if (string.IsNullOrEmpty(m_userId))
                handler.OnUserPointError(NoUserError);
            else
                handler.OnUserPointSuccess(s_userPoint, PointUnit);
        }

        /// <summary>Spends the items' points (one each); answers with the points spent.</summary>
        public void purchaseItem(string itemId, int purchaseCount)
        {
            EventHandler handler = FindHandler();
            if (handler == null)
                return;
            if (string.IsNullOrEmpty(m_userId))
            {
                handler.OnPurchaseItemError(itemId, purchaseCount, NoUserError);
                return;
            }
            int cost = purchaseCount * PointsPerItem;
            if (cost > s_userPoint)
            {
                handler.OnPurchaseItemNotEnoughPoint(itemId, purchaseCount);
                return;
            }
            s_userPoint -= cost;
            Console.WriteLine("[NAS] " + purchaseCount + " x item " + itemId + " bought, " + s_userPoint + " points left");
            handler.OnPurchaseItemSuccess(itemId, purchaseCount, cost, PointUnit);
        }

        private EventHandler FindHandler()
        {
            GameObject obj = string.IsNullOrEmpty(m_handlerName) ? null : GameObject.Find(m_handlerName);
            EventHandler handler = obj != null ? obj.GetComponent<EventHandler>() : null;
            if (handler == null)
                Console.WriteLine("[NAS] no handler object named " + (m_handlerName ?? "(none)"));
            return handler;
        }
    }
}
