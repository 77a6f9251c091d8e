/*
 * Base for panels that load a FairyGUI package from "ui/" plus the package name, create one
 * component from it and attach it to the root; Cleanup disposes that component and removes the
 * package.
 */
using FairyGUI;

namespace Game
{
    public class BasePanel
    {
        protected GComponent m_component = null;
        protected string m_pkgName = string.Empty;
        private string m_componentPath = string.Empty;

        public BasePanel(string pkgName, string compPath = "main")
        {
            m_pkgName = pkgName;
            m_componentPath = compPath;
        }

        public virtual bool Initialize()
        {
            UIPackage.AddPackage("ui/" + m_pkgName);
            m_component = UIPackage.CreateObject(m_pkgName, m_componentPath) as GComponent;
            if (m_component == null)
            {
                // A failed create returns false and leaves the package added.
                return false;
            }
            // The size relation keeps the panel sized with the root when the screen changes.
            m_component.AddRelation(GRoot.inst, RelationType.Size);
            GRoot.inst.AddChild(m_component);
            return true;
        }

        public void Center()
        {
            if(m_component != null)
                m_component.Center();
        }

        //  cleanup
        public virtual void Cleanup()
        {
            if (m_component != null)
            {
                m_component.Dispose();
                m_component = null;
            }
            UIPackage.RemovePackage(m_pkgName);
        }

    }
    
}
