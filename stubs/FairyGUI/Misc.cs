// Stand-in for FairyGUI's callback delegates and the small classes that carry them (FairyGUI can't
// be had): list, transition and tween callbacks, GTweener, TreeView/TreeNode, and RotationGesture.
using System;

namespace FairyGUI
{
    public delegate void ListItemRenderer(int index, GObject item);
    public delegate string ListItemProvider(int index);
    public delegate void PlayCompleteCallback();
    public delegate void TransitionHook();
    public delegate void GTweenCallback();
    public delegate void GTweenCallback1(GTweener tweener);

    public class GTweener
    {
    }

    public class TreeView
    {
        public delegate GComponent TreeNodeCreateCellDelegate(TreeNode node);
        public delegate void TreeNodeRenderDelegate(TreeNode node);
        public delegate void TreeNodeWillExpandDelegate(TreeNode node, bool expand);
    }

    public class TreeNode
    {
        public object data;
    }

    /// <summary>
    /// Two-finger turn on a host object. No touches are read here: a host or test reports the turn
    /// with Rotate(angle) and its end with Release(); nothing happens while the gesture is disabled.
    /// </summary>
    public class RotationGesture : EventDispatcher
    {
        bool m_enabled;
        bool m_started;

        public RotationGesture(GObject host)
        {
            this.host = host;
            onBegin = new EventListener(this, "onRotationBegin");
            onEnd = new EventListener(this, "onRotationEnd");
            onAction = new EventListener(this, "onRotationAction");
            Enable(true);
        }

        /// <summary>
        /// Total angle turned, in degrees, since the gesture began.
        /// </summary>
        public float rotation;

        /// <summary>
        /// Angle turned by the last step, in degrees (whole degrees when snapping).
        /// </summary>
        public float delta;

        public bool snapping;

        public GObject host { get; private set; }
        public EventListener onBegin { get; private set; }
        public EventListener onEnd { get; private set; }
        public EventListener onAction { get; private set; }

        public void Enable(bool value)
        {
            m_enabled = value;
            if (!value)
                Release();
        }

        public void Rotate(float angle)
        {
            if (!m_enabled)
                return;
            if (!m_started)
            {
                m_started = true;
                rotation = 0;
                onBegin.Call();
            }
            delta = snapping ? (float)Math.Round(angle) : angle;
            if (delta == 0)
                return;
            rotation += delta;
            onAction.Call();
        }

        public void Release()
        {
            if (!m_started)
                return;
            m_started = false;
            onEnd.Call();
        }

        public void Dispose()
        {
            Enable(false);
            onBegin.Clear();
            onEnd.Clear();
            onAction.Clear();
            host = null;
        }
    }
}
