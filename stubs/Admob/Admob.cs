// Stand-in for the AdMob Unity plugin (namespace admob): initAdmob and a banner, both printed.
using System;

namespace admob
{
    public enum AdPosition
    {
        BOTTOM_CENTER,
    }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize("Banner", 320, 50);

        public string Name { get; private set; }
        public int Width { get; private set; }
        public int Height { get; private set; }

        private AdSize(string name, int width, int height)
        {
            Name = name;
            Width = width;
            Height = height;
        }
    }

    public class Admob
    {
        private static Admob s_instance;
        private string m_bannerId;

        public static Admob Instance()
        {
            if (s_instance == null)
                s_instance = new Admob();
            return s_instance;
        }

        public void initAdmob(string bannerId, string fullId)
        {
            m_bannerId = bannerId;
            Console.WriteLine("[AdMob] initialized (banner id " + bannerId + ", interstitial id " + fullId + ")");
        }

        /// <summary>
        /// Only prints the banner's size, id, position and margin; the real plugin shows an ad view
        /// on screen.
        /// </summary>
        public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
        {
            Console.WriteLine("[AdMob] banner " + instanceName + " (" + size.Name + " " + size.Width + "x" + size.Height
                + ", id " + m_bannerId + ") shows at " + position + ", margin " + marginY);
        }
    }
}
