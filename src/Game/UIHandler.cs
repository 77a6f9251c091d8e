/*
 * A lazily created singleton that tracks open panels in creation order. CreateUI builds and
 * initialises a panel, centres it and records it, while FindUI and CloseUI match the first panel
 * of a type. The message-box helpers reuse an open MsgboxPanel or create one, so they never open a
 * second one.
 */
using System;
using FairyGUI;
using System.Collections.Generic;

namespace Game
{
    public class UIHandler
    {
        private static UIHandler m_instance = null;
        private static object m_locked = new object();

        private List<BasePanel> m_uiList = new List<BasePanel>();

        public UIHandler( )
        {
        }

        public static UIHandler Instance()
        {
            if (m_instance == null)
            {
                // Double-checked locking: the second null test stops two threads that both passed
                // the first from each creating an instance.
                lock (m_locked)
                {
                    if (m_instance == null)
                    {
                        m_instance = new UIHandler();
                    }
                }
            }
            return m_instance;
        }


        public T CreateUI<T>() where T : BasePanel, new()
        {
            T t = new T();
            // A panel whose Initialize fails is neither centred nor recorded, and null is
            // returned.
            if (!t.Initialize())
                return null;
            t.Center();
            m_uiList.Add(t);
            return t;
        }

        public void CloseUI<T>() where T:BasePanel
        {
            for( int i = 0; i < m_uiList.Count; ++i )
            {
                BasePanel panel = m_uiList[i];
                // The is T test also matches subclasses of T, and only the first match is closed.
                // The break also keeps RemoveAt from shifting the loop.
                if( panel is T )
                {
                    panel.Cleanup();
                    m_uiList.RemoveAt( i );
                    break;
                }
            }
        }

        public T FindUI<T>() where T:BasePanel
        {
            for (int i = 0; i < m_uiList.Count; ++i)
            {
                BasePanel panel = m_uiList[i];
                if (panel is T)
                {                  
                    return (T)panel;
                }
            }

            return null;
        }


        public  void ShowConfirmMessageBox(string content, Action confirmHandler = default(Action))
        {
            MsgboxPanel messageBox = FindUI<MsgboxPanel>();
            if (messageBox == null)
                messageBox = CreateUI<MsgboxPanel>();

            // A box whose panel could not be created shows nothing.
            if (messageBox != null)
                messageBox.ShowConfirmMsg(content, confirmHandler);
        }

        public void ShowConfirmAndCancelMessageBox(string content, Action confirmHandler = default(Action), Action cancelHandler = default(Action))
        {
            MsgboxPanel messageBox = FindUI<MsgboxPanel>();
            if (messageBox == null)
                messageBox = CreateUI<MsgboxPanel>();

            if (messageBox != null)
                messageBox.ShowConfirmAndCancelMsg(content, confirmHandler, cancelHandler);
        }

    }

}
