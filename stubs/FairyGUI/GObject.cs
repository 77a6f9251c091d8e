// Stand-in for FairyGUI's GObject tree (FairyGUI can't be had): GObject, GComponent, GRoot,
// GButton, GTextField, GProgressBar, GGraph, Controller and relations. Plain objects that keep
// their values and draw nothing; UIPackage builds trees of them from a package file.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace FairyGUI
{
    public enum RelationType
    {
        Size = 2,
    }

    public class GObject : EventDispatcher
    {
        protected float m_width;
        protected float m_height;
        EventListener m_onClick;
        List<GObject> m_dependents = new List<GObject>();
        List<GObject> m_targets = new List<GObject>();

        public GObject()
        {
            displayObject = new DisplayObject();
            visible = true;
        }

        public string name = string.Empty;
        public float x;
        public float y;
        public bool visible { get; set; }
        public GComponent parent { get; internal set; }
        public DisplayObject displayObject { get; protected set; }
        public bool isDisposed { get { return displayObject.isDisposed; } }
        public virtual float width { get { return m_width; } set { SetSize(value, m_height); } }
        public virtual float height { get { return m_height; } set { SetSize(m_width, value); } }

        public EventListener onClick
        {
            get { return m_onClick ?? (m_onClick = new EventListener()); }
        }

        public GComponent asCom { get { return this as GComponent; } }
        public GButton asButton { get { return this as GButton; } }
        public GTextField asTextField { get { return this as GTextField; } }
        public GProgressBar asProgress { get { return this as GProgressBar; } }
        public GLoader asLoader { get { return this as GLoader; } }

        /// <summary>
        /// Resizes; objects related to this one by size follow by the same change.
        /// </summary>
        public void SetSize(float wv, float hv)
        {
            float oldWidth = width, oldHeight = height;
            m_width = wv;
            m_height = hv;
            OnSizeChanged(oldWidth, oldHeight);
        }

        /// <summary>
        /// Keeps this object's size difference to target: when target grows by dw/dh, so does this.
        /// </summary>
        public void AddRelation(GObject target, RelationType relationType)
        {
            target.m_dependents.Add(this);
            m_targets.Add(target);
        }

        /// <summary>
        /// Places this object in the middle of its parent (of GRoot when it has none).
        /// </summary>
        public void Center()
        {
            GObject r = parent != null ? (GObject)parent : GRoot.inst;
            x = (int)((r.width - width) / 2);
            y = (int)((r.height - height) / 2);
        }

        public virtual void Dispose()
        {
            if (isDisposed)
                return;
            if (parent != null)
                parent.RemoveChild(this);
            foreach (GObject t in m_targets)
                t.m_dependents.RemoveAll(p => p == this);
            m_targets.Clear();
            foreach (GObject p in m_dependents)
                p.m_targets.Remove(this);
            m_dependents.Clear();
            displayObject.Dispose();
        }

        protected void OnSizeChanged(float oldWidth, float oldHeight)
        {
            float dw = width - oldWidth, dh = height - oldHeight;
            if (dw == 0 && dh == 0)
                return;
            foreach (GObject d in m_dependents.ToArray())
                d.SetSize(d.width + dw, d.height + dh);
        }
    }

    public class GComponent : GObject
    {
        List<GObject> m_children = new List<GObject>();
        List<Controller> m_controllers = new List<Controller>();

        public int numChildren { get { return m_children.Count; } }

        public GObject AddChild(GObject child)
        {
            if (child.parent != null)
                child.parent.RemoveChild(child);
            m_children.Add(child);
            child.parent = this;
            return child;
        }

        public GObject RemoveChild(GObject child)
        {
            if (m_children.Remove(child))
                child.parent = null;
            return child;
        }

        public GObject GetChildAt(int index)
        {
            return m_children[index];
        }

        /// <summary>
        /// The first child with this name, or null.
        /// </summary>
        public GObject GetChild(string name)
        {
            return m_children.Find(c => c.name == name);
        }

        public void AddController(Controller controller)
        {
            m_controllers.Add(controller);
        }

        public Controller GetController(string name)
        {
            return m_controllers.Find(c => c.name == name);
        }

        public override void Dispose()
        {
            if (isDisposed)
                return;
            foreach (GObject child in m_children.ToArray())
                child.Dispose();
            base.Dispose();
        }
    }

    public static class UIContentScaler
    {
        public enum ScreenMatchMode
        {
            MatchWidthOrHeight,
            MatchWidth,
        }

        /// <summary>
        /// Screen pixels per UI unit, set by GRoot.SetContentScaleFactor.
        /// </summary>
        public static float scaleFactor = 1;
    }

    /// <summary>
    /// The root of every shown object. Its size is the screen's divided by the content scale factor.
    /// </summary>
    public class GRoot : GComponent
    {
        static GRoot s_inst;

        public static GRoot inst
        {
            get
            {
                if (s_inst == null)
                    s_inst = new GRoot();
                return s_inst;
            }
        }

        public override float width { get { return Screen.width / UIContentScaler.scaleFactor; } }
        public override float height { get { return Screen.height / UIContentScaler.scaleFactor; } }

        /// <summary>
        /// Scales a design of designWidth x designHeight to the screen: MatchWidth fits the widths,
        /// and the default takes the smaller of the two factors.
        /// </summary>
        public void SetContentScaleFactor(int designResolutionX, int designResolutionY, UIContentScaler.ScreenMatchMode screenMatchMode = UIContentScaler.ScreenMatchMode.MatchWidthOrHeight)
        {
            float oldWidth = width, oldHeight = height;
            float sx = (float)Screen.width / designResolutionX, sy = (float)Screen.height / designResolutionY;
            if (screenMatchMode == UIContentScaler.ScreenMatchMode.MatchWidth)
                UIContentScaler.scaleFactor = sx;
            else
                UIContentScaler.scaleFactor = Math.Min(sx, sy);
            OnSizeChanged(oldWidth, oldHeight);
        }
    }

    public class GButton : GComponent
    {
    }

    public class GTextField : GObject
    {
        string m_text = string.Empty;

        /// <summary>Nothing is drawn: the console shows each new text instead.</summary>
        public string text
        {
            get { return m_text; }
            set { if (value != m_text) UnityEngine.Debug.Log("[ui] " + name + ": " + value); m_text = value; }
        }
    }

    public class GProgressBar : GComponent
    {
        double m_value;
        public double max { get; set; } = 100;

        /// <summary>Nothing is drawn: the console shows each new value instead.</summary>
        public double value
        {
            get { return m_value; }
            set { if (value != m_value) UnityEngine.Debug.Log("[ui] " + name + ": " + value + "/" + max); m_value = value; }
        }
    }

    public class GGraph : GObject
    {
        public Color fillColor;

        public void DrawRect(float aWidth, float aHeight, int lineSize, Color lineColor, Color fillColor)
        {
            SetSize(aWidth, aHeight);
            this.fillColor = fillColor;
        }
    }

    /// <summary>
    /// A named set of pages on a component; one page is selected.
    /// </summary>
    public class Controller : EventDispatcher
    {
        int m_selectedIndex;

        public Controller(string name, int pageCount)
        {
            this.name = name;
            this.pageCount = pageCount;
        }

        public string name;
        public int pageCount { get; private set; }

        public int selectedIndex
        {
            get { return m_selectedIndex; }
            set
            {
                if (value < 0 || value >= pageCount)
                    throw new ArgumentOutOfRangeException(nameof(value), "page index out of range: " + value);
                m_selectedIndex = value;
            }
        }
    }

    /// <summary>
    /// Chooses the class of the loaders that UIPackage.CreateObject makes.
    /// </summary>
    public static class UIObjectFactory
    {
        static Type s_loaderType;

        public static void SetLoaderExtension(Type type)
        {
            if (type != null && !typeof(GLoader).IsAssignableFrom(type))
                throw new ArgumentException(type + " is not a GLoader");
            s_loaderType = type;
        }

        public static GLoader NewLoader()
        {
            return s_loaderType == null ? new GLoader() : (GLoader)Activator.CreateInstance(s_loaderType);
        }
    }
}
