// Stand-in for FairyGUI's GLoader (FairyGUI can't be had): shows a package item ("ui://" url) or an
// external texture. External urls go through the protected LoadExternal/FreeExternal hooks that
// subclasses override; the default loads the url through Resources. Nothing is drawn.
using UnityEngine;

namespace FairyGUI
{
    public class GLoader : GObject
    {
        string m_url;
        NTexture m_texture;
        NTexture m_externalTexture;

        /// <summary>
        /// The package item shown when url is a "ui://" url (null otherwise or when it is missing).
        /// </summary>
        public PackageItem packageItem { get; private set; }

        /// <summary>
        /// True after an external load reported failure, until the url changes.
        /// </summary>
        public bool loadFailed { get; private set; }

        /// <summary>
        /// Setting a new url frees what was shown and loads the new one.
        /// </summary>
        public string url
        {
            get { return m_url; }
            set
            {
                if (m_url == value)
                    return;
                ClearContent();
                m_url = value;
                if (string.IsNullOrEmpty(value))
                    return;
                if (value.StartsWith("ui://"))
                    packageItem = UIPackage.GetItemByURL(value);
                else
                    LoadExternal();
            }
        }

        /// <summary>
        /// Shows this texture directly; the url is cleared.
        /// </summary>
        public NTexture texture
        {
            get { return m_texture; }
            set
            {
                ClearContent();
                m_url = null;
                m_texture = value;
            }
        }

        protected virtual void LoadExternal()
        {
            Texture2D tex = Resources.Load<Texture2D>(url);
            if (tex != null)
                onExternalLoadSuccess(new NTexture(tex));
            else
                onExternalLoadFailed();
        }

        protected virtual void FreeExternal(NTexture texture)
        {
            texture.Dispose();
        }

        protected void onExternalLoadSuccess(NTexture texture)
        {
            if (m_externalTexture != null && m_externalTexture != texture)
                FreeExternal(m_externalTexture);
            m_externalTexture = texture;
            m_texture = texture;
            loadFailed = false;
        }

        protected void onExternalLoadFailed()
        {
            loadFailed = true;
        }

        public override void Dispose()
        {
            if (isDisposed)
                return;
            ClearContent();
            base.Dispose();
        }

        void ClearContent()
        {
            if (m_externalTexture != null)
                FreeExternal(m_externalTexture);
            m_externalTexture = null;
            m_texture = null;
            packageItem = null;
            loadFailed = false;
        }
    }
}
