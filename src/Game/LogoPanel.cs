/*
 * Collects the package items named logo1, logo2 and so on until the first missing name. It shows
 * them one at a time in a loader, cycling back to the first.
 */
using FairyGUI;
using System.Collections.Generic;

namespace Game
{
    public class LogoPanel : BasePanel
    {
        GLoader m_logoLoader = null;
        int m_nextLogoIndex = 0;
        List<string> m_logoUrlList = new List<string>();

        public LogoPanel() : base("logopanel")
        {
        }

        public override bool Initialize()
        {
            if (!base.Initialize())
                return false;

            string logoName = "logo";
            int logoCount = 1;
            // The scan stops at the first gap, so with logo1, logo2 and logo4 only two are listed.
            while (true)
            {

                string name = logoName + logoCount;
                string logoUrl =
                    UIPackage.GetItemURL(m_pkgName, name);
                if (string.IsNullOrEmpty(logoUrl))
                    break;


                m_logoUrlList.Add(logoUrl);
                logoCount++;
            }

            m_logoLoader = m_component.GetChild("loader_logo").asLoader;
            m_component.SetSize(GRoot.inst.width, GRoot.inst.height);
            return true;
        }

        public void ShowNextLogo()
        {
            // With an empty list this indexer throws; LogoNum gives the count to check beforehand.
            m_logoLoader.url = m_logoUrlList[m_nextLogoIndex];
            ++m_nextLogoIndex;
            if (m_nextLogoIndex >= m_logoUrlList.Count)
                m_nextLogoIndex = 0;

        }

        public int LogoNum
        {
            get { return m_logoUrlList.Count; }
        }
    }
}
