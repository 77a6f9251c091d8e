using FairyGUI;
using UnityEngine;
using Game;
using LorbeTro;

public class ExGLoader : GLoader
{
    public ExGLoader()
    {
    }

    protected override void LoadExternal()
    {
        __GuiManager guiMgr = (__GuiManager)SimpleFacade.Instance().GuiManager;
        guiMgr.LoadIcon(this.url, new LoadCompleteCallback(OnLoadSuccess), new LoadErrorCallback(OnLoadFail));
    }

    protected override void FreeExternal(NTexture texture)
    {
        // Releases this loader's reference instead of destroying the texture, because other
        // loaders may hold the same texture.
        texture.refCount--;
    }

    // -------------------------    Private Method   -------------------------
    void OnLoadSuccess(NTexture texture,string texture_url)
    {
        // A reply for an earlier url (or for none) is dropped, since the url can change while the
        // icon loads, and gives back the reference it took. Disposed loaders are skipped as well.
        if (!this.displayObject.isDisposed && texture_url == this.url)
        {
            onExternalLoadSuccess(texture);
        }
        else
        {
            texture.refCount--;
        }
    }

    void OnLoadFail(string failed_url)
    {
        // A failure for an earlier url is dropped, as a late success is.
        if (failed_url == this.url)
        {
            this.onExternalLoadFailed();
        }
    }
}

internal class LoadItem
{
    public string url;
    public int resourceid;
    public string asset_bundle;
    public string asset_name;
    public LoadCompleteCallback onSuccess;
    public LoadErrorCallback onFail;
}
