// Stand-in for FairyGUI's UIPackage (FairyGUI can't be had). A package here is a small XML text,
// the asset "<name>_fui" (Assets/Resources/ui/<name>_fui.bytes, or the entry of that name in an
// asset bundle):
//   <package name="msgboxpanel" [id=".."]>
//     <component name="main" width=".." height="..">
//       <text name="content" [text=".."]/>  <button name="confirm"/>  <loader name="l" [url=".."]/>
//       <graph name=".."/>  <progress name="bar" [value=".."] [max=".."]> children </progress>
//       <component name=".."> children </component>  <controller name="c" pages="2" [selected="0"]/>
//     </component>
//     <image name="logo1"/>
//   </package>
// Every child element may carry x, y, width, height and visible. An item's url is
// "ui://" + package id (its name when no id is given) + item name. Images have no art: blank.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Xml;
using UnityEngine;

namespace FairyGUI
{
    /// <summary>
    /// One top-level entry of a package: a component (createable) or an image.
    /// </summary>
    public class PackageItem
    {
        public string type;
        public string name;
        internal XmlElement xml;
    }

    public class UIPackage
    {
        public delegate void CreateObjectCallback(GObject result);

        static List<UIPackage> s_packages = new List<UIPackage>();
        Dictionary<string, PackageItem> m_items = new Dictionary<string, PackageItem>();
        AssetBundle m_bundle;

        public string name { get; private set; }
        public string id { get; private set; }
        public string assetPath { get; private set; }

        /// <summary>
        /// Adds the package read from Resources ("ui/x" reads the asset "ui/x_fui"). A package
        /// already added is returned as it is.
        /// </summary>
        public static UIPackage AddPackage(string assetPath)
        {
            UIPackage pkg = s_packages.Find(p => p.assetPath == assetPath);
            if (pkg != null)
                return pkg;
            TextAsset asset = Resources.Load<TextAsset>(assetPath + "_fui");
            if (asset == null)
                throw new Exception("FairyGUI: package not found: " + assetPath);
            return Add(asset.text, assetPath);
        }

        /// <summary>
        /// Adds the package stored in the bundle as the entry "<bundle name>_fui". The package keeps
        /// the bundle and unloads it when it is removed.
        /// </summary>
        public static UIPackage AddPackage(AssetBundle bundle)
        {
            string baseName = Path.GetFileNameWithoutExtension(bundle.name);
            TextAsset asset = bundle.LoadAsset<TextAsset>(bundle.name + "_fui");
            if (asset == null)
                asset = bundle.LoadAsset<TextAsset>(baseName + "_fui");
            if (asset == null)
                throw new Exception("FairyGUI: no package in bundle " + bundle.name);
            UIPackage pkg = Add(asset.text, bundle.name);
            if (pkg.m_bundle == null)
                pkg.m_bundle = bundle;
            return pkg;
        }

        public static UIPackage GetByName(string name)
        {
            return s_packages.Find(p => p.name == name);
        }

        public static UIPackage GetById(string id)
        {
            return s_packages.Find(p => p.id == id);
        }

        /// <summary>
        /// Removes a package by name or id (unloading its bundle); objects already created stay as they are.
        /// </summary>
        public static void RemovePackage(string packageIdOrName)
        {
            UIPackage pkg = GetById(packageIdOrName) ?? GetByName(packageIdOrName);
            if (pkg == null)
                throw new ArgumentException("FairyGUI: invalid package name or id: " + packageIdOrName);
            s_packages.Remove(pkg);
            if (pkg.m_bundle != null)
                pkg.m_bundle.Unload(true);
        }

        public static void RemoveAllPackages()
        {
            foreach (UIPackage pkg in s_packages.ToArray())
                RemovePackage(pkg.name);
        }

        /// <summary>
        /// A new object tree for the component resName, or null when the package or item is missing.
        /// </summary>
        public static GObject CreateObject(string pkgName, string resName)
        {
            UIPackage pkg = GetByName(pkgName);
            PackageItem item = pkg != null ? pkg.GetItem(resName) : null;
            if (item == null || item.type != "component")
                return null;
            return pkg.Build(item.xml);
        }

        /// <summary>
        /// Creates at once and hands the result (null when missing) to the callback.
        /// </summary>
        public static void CreateObjectAsync(string pkgName, string resName, CreateObjectCallback callback)
        {
            GObject obj = CreateObject(pkgName, resName);
            if (callback != null)
                callback(obj);
        }

        public static string GetItemURL(string pkgName, string resName)
        {
            UIPackage pkg = GetByName(pkgName);
            if (pkg == null || pkg.GetItem(resName) == null)
                return null;
            return "ui://" + pkg.id + resName;
        }

        public static PackageItem GetItemByURL(string url)
        {
            if (url == null || !url.StartsWith("ui://"))
                return null;
            string rest = url.Substring(5);
            foreach (UIPackage pkg in s_packages)
            {
                if (rest.StartsWith(pkg.id))
                {
                    PackageItem item = pkg.GetItem(rest.Substring(pkg.id.Length));
                    if (item != null)
                        return item;
                }
            }
            return null;
        }

        public PackageItem GetItem(string itemName)
        {
            PackageItem item;
            return m_items.TryGetValue(itemName, out item) ? item : null;
        }

        static UIPackage Add(string text, string assetPath)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(text);
            XmlElement root = doc.DocumentElement;
            UIPackage pkg = new UIPackage();
            pkg.assetPath = assetPath;
            pkg.name = root.GetAttribute("name");
            pkg.id = root.HasAttribute("id") ? root.GetAttribute("id") : pkg.name;
            UIPackage old = GetByName(pkg.name);
            if (old != null)
                return old;
            foreach (XmlNode n in root.ChildNodes)
            {
                XmlElement e = n as XmlElement;
                if (e == null)
                    continue;
                PackageItem item = new PackageItem();
                item.type = e.Name;
                item.name = e.GetAttribute("name");
                item.xml = e;
                pkg.m_items[item.name] = item;
            }
            s_packages.Add(pkg);
            return pkg;
        }

        GObject Build(XmlElement e)
        {
            GObject obj;
            switch (e.Name)
            {
                case "component": obj = new GComponent(); break;
                case "button": obj = new GButton(); break;
                case "progress": obj = new GProgressBar(); break;
                case "text": obj = new GTextField(); break;
                case "loader": obj = UIObjectFactory.NewLoader(); break;
                case "graph": obj = new GGraph(); break;
                default: throw new Exception("FairyGUI: unknown element <" + e.Name + "> in package " + name);
            }
            obj.name = e.GetAttribute("name");
            obj.x = Number(e, "x", 0);
            obj.y = Number(e, "y", 0);
            obj.SetSize(Number(e, "width", 0), Number(e, "height", 0));
            obj.visible = e.GetAttribute("visible") != "false";
            GComponent com = obj as GComponent;
            if (com != null)
            {
                foreach (XmlNode n in e.ChildNodes)
                {
                    XmlElement c = n as XmlElement;
                    if (c == null)
                        continue;
                    if (c.Name == "controller")
                    {
                        Controller ctrl = new Controller(c.GetAttribute("name"), (int)Number(c, "pages", 1));
                        ctrl.selectedIndex = (int)Number(c, "selected", 0);
                        com.AddController(ctrl);
                    }
                    else
                    {
                        com.AddChild(Build(c));
                    }
                }
            }
            if (obj is GTextField)
                ((GTextField)obj).text = e.GetAttribute("text");
            else if (obj is GProgressBar)
            {
                ((GProgressBar)obj).max = Number(e, "max", 100);
                ((GProgressBar)obj).value = Number(e, "value", 0);
            }
            else if (obj is GLoader && e.HasAttribute("url"))
                ((GLoader)obj).url = e.GetAttribute("url");
            return obj;
        }

        static float Number(XmlElement e, string attr, float defaultValue)
        {
            float v;
            return float.TryParse(e.GetAttribute(attr), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }
    }
}
