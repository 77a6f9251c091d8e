/*
 * Shows resource-extraction progress. Initialize binds the bar, tip and image children, and the
 * caller feeds OnUnzipUpdate for the bar's percentage and OnProgressUpdate for the count text.
 * Text and bar are shown only on Android; other platforms hide the bar and blank the tip. The
 * background image loads asynchronously, and Cleanup clears a flag so a late load is not applied.
 */
using FairyGUI;
using LorbeTro;
using System;
using UnityEngine;

namespace Game
{
    public class ExtractPanel : BasePanel
    {
        GProgressBar m_progressBar = null;
        GTextField m_msgField = null;
        GTextField m_progressTitleField = null;
        GLoader m_loader_img = null;
        int m_totalCount = 0;
        int m_extractCount = 0;
        bool m_IsNeedSetLoaderImg = true;

        public ExtractPanel() : base("extractpanel")
        {
        }

        public override bool Initialize()
        {
            if (!base.Initialize())
                return false;

            // Reset here so a panel initialised again after Cleanup accepts the image.
            m_IsNeedSetLoaderImg = true;
            m_progressBar = m_component.GetChild("progress_bar").asProgress;
            m_msgField = m_component.GetChild("run_tip").asTextField;
            m_progressTitleField = m_progressBar.GetChild("title_tip").asTextField;
            m_loader_img = m_component.GetChild("loader_img").asLoader;

            m_component.SetSize(GRoot.inst.width, GRoot.inst.height);

            if (Application.platform != RuntimePlatform.Android)
            {
                m_progressBar.visible = false;
                ShowRunTip(string.Empty);
            }
            else
            {
                ShowRunTip("遊戲資源解壓中，不消耗流量...");
            }

            ExpressionHelper.GetAssetsFuiTextureByUrl("agentres/extract/extract_bg.png", (texture) =>
            {
                if (this != null && m_IsNeedSetLoaderImg)
                {
                    this.ShowLoaderImg(texture);
                }
            });

            return true;
        }

        public void ShowRunTip(string msg)
        {
            m_msgField.text = msg;

        }

        public void ShowProgressTitle(string msg)
        {
            m_progressTitleField.text = msg;
        }

        public void ShowLoaderImg(NTexture texture)
        {
            try
            {
                // A null texture or loader leaves the current image, and any exception from the
                // assignment is swallowed.
                if (texture != null && m_loader_img != null)
                {
                    m_loader_img.texture = texture;
                }
            }
            catch (Exception)
            {
            }
        }


        public void OnInitTotalCount(int count)
        {
            m_totalCount = count;
        }

        public void OnUnzipUpdate(int index, string msg, int total)
        {
            int rate = 0;
            if ( total == 0 )
            {
                rate = 100;
            }
            else
            {
                // Example: index 3 of total 8 gives 37.5, truncated to 37. An index beyond total
                // is capped at 100 below, and a zero total counts as finished.
                rate = (int)(((float)index / total) * 100);
            }

            if (rate > 100)
                rate = 100;
            m_progressBar.value = rate;

        }


        public void OnProgressUpdate(int index,string msg,int size)
        {
            // The text reads index/size, e.g. "3/8"; when DEBUG_MODE is set the message is
            // appended in parentheses.
            string str = index + "/" + size;

            if (LorbeTro.Environment.DEBUG_MODE)
                str += "(" + msg + ")";

            if (Application.platform != RuntimePlatform.Android)
            {
                ShowRunTip(string.Empty);
            }
            else
            {
                ShowRunTip("遊戲資源解壓中，不消耗流量(" + str + ")");
            }
        }

        public override void Cleanup()
        {
            base.Cleanup();
            m_IsNeedSetLoaderImg = false;
        }
    }

}
