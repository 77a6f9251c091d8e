// Stand-in for Unity's Standard Assets image-effect base (UnityStandardAssets.ImageEffects.
// PostEffectsBase; the package can't be had): the support checks and material helpers that
// image effects such as UnBloom call. Start runs CheckResources.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [RequireComponent(typeof(Camera))]
    public class PostEffectsBase : MonoBehaviour
    {
        protected bool isSupported = true;

        /// <summary>Null for a null shader; otherwise the given material when it already uses the shader, else a new one.</summary>
        protected Material CheckShaderAndCreateMaterial(Shader s, Material m2Create)
        {
            if (s == null)
                return null;
            if (m2Create != null && m2Create.shader == s)
                return m2Create;
            return new Material(s);
        }

        public virtual bool CheckResources()
        {
            Debug.LogWarning("CheckResources () for " + ToString() + " should be overwritten.");
            return isSupported;
        }

        protected void Start() { CheckResources(); }

        /// <summary>Everything the effects need is there in the stand-in, so support is restored.</summary>
        protected bool CheckSupport(bool needDepth, bool needHdr)
        {
            isSupported = true;
            return true;
        }

        protected void NotSupported()
        {
            enabled = false;
            isSupported = false;
        }

        protected void ReportAutoDisable()
        {
            Debug.LogWarning("The image effect " + ToString() + " has been disabled as it's not supported on the current platform.");
        }
    }
}
