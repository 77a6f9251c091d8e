/*
 * A message box with confirm, cancel and close buttons whose layout is picked by the bt_controller
 * page: ShowConfirmMsg selects page 0 and ShowConfirmAndCancelMsg page 1. Each Show method stores
 * the callbacks that the button handlers run before asking UIHandler to close the panel. Closing
 * calls Cleanup, which removes the listeners and disposes the component.
 */
using FairyGUI;
using System;

namespace Game
{
    public class MsgboxPanel : BasePanel
    {
        GTextField m_tipContentField = null;
        GButton m_confirmButton = null;
        GButton m_closeButton = null;
        GButton m_cancelButton = null;
        Controller m_boxTypeController = null;

        System.Action m_confirmHandler = null;
        System.Action m_cancelHandler = null;
        System.Action m_closeHandler = null;

        public MsgboxPanel() : base("msgboxpanel")
        {
        }

        public override bool Initialize()
        {
            if (!base.Initialize())
                return false;

            m_tipContentField = m_component.GetChild("content").asTextField;
            m_confirmButton = m_component.GetChild("confirm").asButton;
            m_cancelButton = m_component.GetChild("cancel").asButton;
            m_closeButton = m_component.GetChild("close").asButton;
            m_boxTypeController = m_component.GetController("bt_controller");

            SetListeners();
            return true;
        }
        
        // -------------------------    Public method   -------------------------

        public void ShowConfirmMsg(string msg,System.Action confirmHandler = default(Action))
        {
            m_boxTypeController.selectedIndex = 0;

            //show message
            m_tipContentField.text = msg;
            m_confirmHandler = confirmHandler;
            // Close runs the confirm callback too, so dismissing a single-button box counts as
            // confirming.
            m_closeHandler = confirmHandler;
        }

        public void ShowConfirmAndCancelMsg(string msg, System.Action confirmHandler = default(Action), System.Action cancelHandler = default(Action))
        {
            m_boxTypeController.selectedIndex = 1;

            //show message
            m_tipContentField.text = msg;
            m_confirmHandler = confirmHandler;
            m_cancelHandler = cancelHandler;
            // Close maps to cancel here, so dismissing the box counts as declining.
            m_closeHandler = cancelHandler;
        }


        // -------------------------    Private method   -------------------------

        void SetListeners()
        {
            // Set replaces any earlier listener on the button rather than adding another.
            m_confirmButton.onClick.Set(OnClickConfirm);
            m_cancelButton.onClick.Set(OnClickCancel);
            m_closeButton.onClick.Set(OnClickClose);
            
        }


        void RemoveListeners()
        {
            if( m_closeButton != null )
            m_closeButton.onClick.Remove( OnClickClose );

            if( m_cancelButton != null)
            m_cancelButton.onClick.Remove(OnClickCancel);

            if ( m_confirmButton != null )
            m_confirmButton.onClick.Remove(OnClickConfirm);
        }

        void OnClickConfirm()
        {
            if (m_confirmHandler != null)
                m_confirmHandler.Invoke();

            // The callback runs before closing. CloseUI removes the first MsgboxPanel listed,
            // which is the same one UIHandler's Show methods reuse.
            UIHandler.Instance().CloseUI<MsgboxPanel>();
        }

        void OnClickCancel()
        {
            if (m_cancelHandler != null)
                m_cancelHandler.Invoke();
            UIHandler.Instance().CloseUI<MsgboxPanel>();
        }

        void OnClickClose()
        {
            if (m_closeHandler != null)
                m_closeHandler.Invoke();
            UIHandler.Instance().CloseUI<MsgboxPanel>();
        }

        // -------------------------    Override method   -------------------------
        public override void Cleanup()
        {

            // Listeners are removed before base.Cleanup disposes the component, while the buttons
            // still exist.
            RemoveListeners();
            base.Cleanup();
        }

    }
}
