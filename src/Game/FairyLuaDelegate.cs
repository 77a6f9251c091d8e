/*
 * Lets Lua functions serve as FairyGUI callbacks. Each wrapper keeps a LuaFunction in the base
 * class. Its constructor stores a lambda of the matching FairyGUI delegate type in the callback
 * field, and that lambda forwards to Call. Call pushes arguments in parameter order inside a
 * BeginPCall, PCall, EndPCall sequence and reads any return value before EndPCall; the wrappers
 * with no arguments use func.Call instead. LuaFairyDelegateHelper gives Lua a static factory for
 * every wrapper, plus DisposeDelegate, which releases the function later on the main thread.
 */
using LorbeTro;
using LuaInterface;

namespace Game
{
    // 保存Lua函数的委托基类
    public class FairyLuaDelegate
    {
        /// <summary>
        /// Owned by the wrapper: Dispose releases it and sets it to null, after which Call has no
        /// function left to invoke.
        /// </summary>
        public LuaFunction func;

        public FairyLuaDelegate(LuaFunction func)
        {
            this.func = func;
        }

        /// <summary>
        /// A second call does nothing, since func is already null after the first.
        /// </summary>
        public virtual void Dispose()
        {
            if (func != null)
            {
                func.Dispose();
                func = null;
            }
        }
    }

    // Lua EventCallback1
    public class FairyLuaDelegateEventCallback1 : FairyLuaDelegate
    {
        /// <summary>
        /// A single delegate instance, so the same object can be handed to FairyGUI to add the
        /// listener and later to remove it.
        /// </summary>
        public FairyGUI.EventCallback1 callback;

        public FairyLuaDelegateEventCallback1(LuaFunction func) : base(func)
        {
            // The lambda captures this rather than func, so it reaches whatever func holds at the
            // moment it fires.
            callback = (context) => { Call(context); };
        }

        public void Call(FairyGUI.EventContext param0)
        {
            // BeginPCall prepares the call, arguments go on in parameter order, PCall runs the
            // function and EndPCall ends the call.
            func.BeginPCall();
            func.PushObject(param0);
            func.PCall();
            func.EndPCall();
        }
    }
    
    // Lua ListItemRenderer
    public class FairyLuaDelegateListItemRenderer : FairyLuaDelegate
    {
        public FairyGUI.ListItemRenderer callback;

        public FairyLuaDelegateListItemRenderer(LuaFunction func) : base(func)
        {
            callback = (index, item) => { Call(index, item); };
        }

        public void Call(int index, FairyGUI.GObject item)
        {
            func.BeginPCall();
            // Index is pushed before the item, so Lua receives the index as its first argument.
            func.Push(index);
            func.PushObject(item);
            func.PCall();

            func.EndPCall();
        }
    }

    // Lua ListItemProvider
    public class FairyLuaDelegateListItemProvider : FairyLuaDelegate
    {
        public FairyGUI.ListItemProvider callback;

        public FairyLuaDelegateListItemProvider(LuaFunction func) : base(func)
        {
            callback = (index) => { return Call(index); };
        }

        public string Call(int index)
        {
            func.BeginPCall();
            func.Push(index);
            func.PCall();
            // The return value is read after PCall and before EndPCall, while the call's result is
            // still available.
            string res = func.CheckString();
            func.EndPCall();

            return res;
        }
    }

    public class FairyLuaDelegateTransitionPlayCompleteCallBack : FairyLuaDelegate
    {
        public FairyGUI.PlayCompleteCallback callback;

        public FairyLuaDelegateTransitionPlayCompleteCallBack(LuaFunction func) : base(func)
        {
            callback = () => { Call(); };
        }

        public void Call()
        {
            // With no arguments and no result, func.Call replaces the explicit stack sequence.
            func.Call();
        }
    }

    public class FairyLuaDelegateTransitionHook : FairyLuaDelegate
    {
        public FairyGUI.TransitionHook callback;

        public FairyLuaDelegateTransitionHook(LuaFunction func) : base(func)
        {
            callback = () => { Call(); };
        }

        public void Call()
        {
            func.Call();
        }
    }

    public class FairyLuaDelegateTreeNodeCreateCellDelegate : FairyLuaDelegate
    {
        public FairyGUI.TreeView.TreeNodeCreateCellDelegate callback;

        public FairyLuaDelegateTreeNodeCreateCellDelegate(LuaFunction func) : base(func)
        {
            callback = (node) => { return Call(node); };
        }

        public FairyGUI.GComponent Call(FairyGUI.TreeNode node)
        {
            func.BeginPCall();
            func.PushObject(node);
            func.PCall();
            // CheckObject reads the Lua result as a GComponent before EndPCall, and that object
            // becomes the delegate's return value.
            FairyGUI.GComponent res = (FairyGUI.GComponent)func.CheckObject(typeof(FairyGUI.GComponent));
            func.EndPCall();

            return res;
        }
    }

    public class FairyLuaDelegateTreeNodeRenderDelegate : FairyLuaDelegate
    {
        public FairyGUI.TreeView.TreeNodeRenderDelegate callback;

        public FairyLuaDelegateTreeNodeRenderDelegate(LuaFunction func) : base(func)
        {
            callback = (node) => { Call(node); };
        }

        public void Call(FairyGUI.TreeNode node)
        {
            func.BeginPCall();
            func.PushObject(node);
            func.PCall();
            func.EndPCall();
        }
    }

    public class FairyLuaDelegateTreeNodeWillExpandDelegate : FairyLuaDelegate
    {
        public FairyGUI.TreeView.TreeNodeWillExpandDelegate callback;

        public FairyLuaDelegateTreeNodeWillExpandDelegate(LuaFunction func) : base(func)
        {
            // Node first, then the expand flag, in the delegate's parameter order.
            callback = (node, expand) => { Call(node, expand); };
        }

        public void Call(FairyGUI.TreeNode node, bool expand)
        {
            func.BeginPCall();
            func.PushObject(node);
            func.Push(expand);
            func.PCall();
            func.EndPCall();
        }
    }

    public class FairyLuaDelegateCopyHandler : FairyLuaDelegate
    {
        public FairyGUI.InputTextField.CopyHandler callback;

        public FairyLuaDelegateCopyHandler(LuaFunction func) : base(func)
        {
            // Text field first, then the copied text.
            callback = (textField, text) => { Call(textField, text); };
        }

        public void Call(FairyGUI.InputTextField textField, string text)
        {
            func.BeginPCall();
            func.PushObject(textField);
            func.Push(text);
            func.PCall();
            func.EndPCall();
        }
    }

    public class FairyLuaDelegatePasteHandler : FairyLuaDelegate
    {
        public FairyGUI.InputTextField.PasteHandler callback;

        public FairyLuaDelegatePasteHandler(LuaFunction func) : base(func)
        {
            callback = (textField) => { Call(textField); };
        }

        public void Call(FairyGUI.InputTextField textField)
        {
            func.BeginPCall();
            func.PushObject(textField);
            func.PCall();
            func.EndPCall();
        }
    }
    // Lua GTween
    public class FairyLuaDelegateGTweenCallback : FairyLuaDelegate
    {
        public FairyGUI.GTweenCallback callback;

        public FairyLuaDelegateGTweenCallback(LuaFunction func) : base(func)
        {
            callback = () => { Call(); };
        }

        public void Call()
        {
            func.Call();
        }
    }
    public class FairyLuaDelegateGTweenCallback1 : FairyLuaDelegate
    {
        public FairyGUI.GTweenCallback1 callback;

        public FairyLuaDelegateGTweenCallback1(LuaFunction func) : base(func)
        {
            // The tweener is the only argument forwarded to Lua.
            callback = (tweener) => { Call(tweener); };
        }

        public void Call(FairyGUI.GTweener tweener)
        {
            func.BeginPCall();
            func.PushObject(tweener);
            func.PCall();
            func.EndPCall();
        }
    }

    /// <summary>
    /// Each factory only calls the matching constructor.
    /// </summary>
    public class LuaFairyDelegateHelper
    {
        public static FairyLuaDelegateEventCallback1 CreateFairyLuaDelegateEventCallback1(LuaFunction func)
        {
            return new FairyLuaDelegateEventCallback1(func);
        }

        public static FairyLuaDelegateListItemRenderer CreateFairyLuaDelegateListItemRenderer(LuaFunction func)
        {
            return new FairyLuaDelegateListItemRenderer(func);
        }

        public static FairyLuaDelegateListItemProvider CreateFairyLuaDelegateListItemProvider(LuaFunction func)
        {
            return new FairyLuaDelegateListItemProvider(func);
        }

        public static FairyLuaDelegateTransitionPlayCompleteCallBack CreateFairyLuaDelegateTransitionPlayCompleteCallBack(LuaFunction func)
        {
            return new FairyLuaDelegateTransitionPlayCompleteCallBack(func);
        }

        public static FairyLuaDelegateTransitionHook CreateFairyLuaDelegateTransitionHook(LuaFunction func)
        {
            return new FairyLuaDelegateTransitionHook(func);
        }
        
        public static FairyLuaDelegateTreeNodeCreateCellDelegate CreateFairyLuaDelegateTreeNodeCreateCellDelegate(LuaFunction func)
        {
            return new FairyLuaDelegateTreeNodeCreateCellDelegate(func);
        }

        public static FairyLuaDelegateTreeNodeRenderDelegate CreateFairyLuaDelegateTreeNodeRenderDelegate(LuaFunction func)
        {
            return new FairyLuaDelegateTreeNodeRenderDelegate(func);
        }

        public static FairyLuaDelegateTreeNodeWillExpandDelegate CreateFairyLuaDelegateTreeNodeWillExpandDelegate(LuaFunction func)
        {
            return new FairyLuaDelegateTreeNodeWillExpandDelegate(func);
        }

        public static FairyLuaDelegateCopyHandler CreateFairyLuaDelegateCopyHandler(LuaFunction func)
        {
            return new FairyLuaDelegateCopyHandler(func);
        }

        public static FairyLuaDelegatePasteHandler CreateFairyLuaDelegatePasteHandler(LuaFunction func)
        {
            return new FairyLuaDelegatePasteHandler(func);
        }

        public static FairyLuaDelegateGTweenCallback CreateFairyLuaDelegateGTweenCallback(LuaFunction func)
        {
            return new FairyLuaDelegateGTweenCallback(func);
        }

        public static FairyLuaDelegateGTweenCallback1 CreateFairyLuaDelegateGTweenCallback1(LuaFunction func)
        {
            return new FairyLuaDelegateGTweenCallback1(func);
        }

        /// <summary>
        /// Dispose is queued on Facade.SharedInstance's ThreadManager instead of running now, so
        /// the LuaFunction is released later on the main thread and the wrapper still holds it when
        /// this returns; a null argument fails only when the queued action runs.
        /// </summary>
        public static void DisposeDelegate(FairyLuaDelegate func)
        {
            Facade.SharedInstance().ThreadManager.QueueOnMainThread(() =>
            {
                func.Dispose();
            });
        }
    }
}
