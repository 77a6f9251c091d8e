// Stand-in for FairyGUI's callback delegates and the small classes that carry them (FairyGUI can't
// be had): list, transition and tween callbacks, GTweener, TreeView/TreeNode, and RotationGesture.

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
    }

    /// <summary>
    /// Two-finger turn on a host object. No touches are read here, so the gesture never fires:
    /// its values are only kept.
    /// </summary>
    public class RotationGesture : EventDispatcher
    {
        public RotationGesture(GObject host)
        {
            this.host = host;
            onBegin = new EventListener();
            onEnd = new EventListener();
            onAction = new EventListener();
        }

        /// <summary>
        /// Total angle turned, in degrees, since the gesture began.
        /// </summary>
        public float rotation;

        /// <summary>
        /// Angle turned by the last step, in degrees.
        /// </summary>
        public float delta;

        public bool snapping;

        public GObject host { get; private set; }
        public EventListener onBegin { get; private set; }
        public EventListener onEnd { get; private set; }
        public EventListener onAction { get; private set; }

        public void Enable(bool value)
        {
        }

        public void Dispose()
        {
            onBegin.Clear();
            onEnd.Clear();
            onAction.Clear();
            host = null;
        }
    }
}
