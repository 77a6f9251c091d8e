/*
 * Runs queued asset bundle loads as coroutine request objects. A caller fills in the bundle name,
 * the asset type and a callback, and whoever runs the queue passes the opened AssetBundle (or
 * null) into OnLoad and iterates the returned enumerator. LoadAssetRequest hands back the named
 * assets as an array, and LoadAssetBundleRequest hands back the bundle itself.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace LorbeTro
{
    /// <summary>
    /// 资源包同步加载的请求对象的接口实现类
    /// </summary>
    public abstract class LoadRequest
    {
        /// <summary>
        /// 资源所在的资源包名称
        /// </summary>
        public string assetBundle;
        /// <summary>
        /// 资源的类型
        /// </summary>
        public System.Type assetType;
        /// <summary>
        /// Runs as a coroutine; bundle is null when the bundle could not be opened, and both
        /// subclasses still invoke their callback in that case.
        /// </summary>
        public abstract IEnumerator OnLoad(AssetBundle bundle);
    }
    /// <summary>
    /// 请求资源对象的加载的请求对象实现类。
    /// </summary>
    public class LoadAssetRequest : LoadRequest
    {
        /// <summary>
        /// 从资源包中请求的资源名称
        /// </summary>
        public string[] assetNames;
        /// <summary>
        /// 资源对象加载完毕后的响应回调函数
        /// </summary>
        public Action<UnityEngine.Object[]> sharpFunction;
        public override IEnumerator OnLoad(AssetBundle bundle)
        {
            // Results keep the order of assetNames; when bundle is null this stays empty and the
            // callback gets a zero-length array rather than null.
            List<UnityEngine.Object> objects = new List<UnityEngine.Object>();
            if (null == bundle)
            {
                Debugger.LogError("获取目标资源包‘{0}’失败，请检查相关的资源路径是否合法！", this.assetBundle);
            }
            else
            {
                for (int ii = 0; ii < this.assetNames.Length; ++ii)
                {
                    string name = this.assetNames[ii];
                    AssetBundleRequest request = bundle.LoadAssetAsync(name, this.assetType);
                    // Assets load one after another, each request awaited before the next starts,
                    // so a missing name adds a null entry and indexes still line up.
                    yield return request;
                    objects.Add(request.asset);
                }
            }
            if (null != this.sharpFunction)
            {
                this.sharpFunction(objects.ToArray());
                // Cleared so the callback fires at most once per request.
                this.sharpFunction = null;
            }
        }
    }
    /// <summary>
    /// 请求资源包对象的加载的请求对象实现类。
    /// </summary>
    class LoadAssetBundleRequest : LoadRequest
    {
        /// <summary>
        /// 资源包对象加载完毕后的响应回调函数
        /// </summary>
        public Action<UnityEngine.Object> sharpFunction;
        public override IEnumerator OnLoad(AssetBundle bundle)
        {
            if (null == bundle)
            {
                Debugger.LogError("获取目标资源包‘{0}’失败，请检查相关的资源路径是否合法！", this.assetBundle);
            }
            if (null != this.sharpFunction)
            {
                this.sharpFunction(bundle);
                this.sharpFunction = null;
            }
            yield return 0;
        }
    }
}
