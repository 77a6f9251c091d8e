/*
 * Per-URL bookkeeping for a texture asset bundle: a reference count starting at 1, a loading flag,
 * the bundle once loaded, and pending callbacks that pair a resource id with asset names.
 * ChangeStatus stores the bundle and the flag. RefAdd and RefDel change the count with no bounds
 * check.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Game 
{
	public class TextureAbCallBack
	{
		public int mResourceID;
		public string mAssetNames;
		public TextureAbCallBack(int rsid, string assetname)
		{
			mResourceID = rsid;
			mAssetNames = assetname;
		}
	}

	public class TextureAbRef
	{
		public int mRefCount;
		public bool mLoading;
        public string mUrl;
        public List<TextureAbCallBack> mCallBackList = new List<TextureAbCallBack>();
        public AssetBundle mAb;

        public TextureAbRef(string url)
        {
            mUrl = url;
            mAb = null;
            mRefCount = 1;
            mLoading = true;
        }

        public void ChangeStatus(AssetBundle ab, bool isLoading) 
        {
            mAb = ab;
            mLoading = isLoading;
        }

        public void RefAdd() 
	    {
            mRefCount++;			
        }

        public void RefDel()
        {
            mRefCount--;
        }
    }
}
