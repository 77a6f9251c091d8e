// Stand-in for tolua#'s LuaState (tolua can't be had): a real Lua 5.4 state from KeraLua, with
// the standard libraries, a require searcher reading through LuaFileUtils, and the binder calls
// (BeginModule/BeginClass/RegFunction/RegVar/EndClass/EndModule) the generated *Wrap.cs use.
//
// Every C# function given to Lua goes through Tramp: it catches any exception and returns a
// sentinel plus the message, and a small Lua wrapper (H.wrap below) turns that into error(msg, 2).
// So Lua errors are raised by Lua itself and never longjmp across managed frames.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Text;
using KeraLua;

namespace LuaInterface
{
    public class LuaState : IDisposable
    {
        const string Helper = @"
local ERR, TAG, GC = ...
local rawget, rawset, rawequal, error, tostring, setmetatable, select = rawget, rawset, rawequal, error, tostring, setmetatable, select
local G, S, P = {}, {}, {}
local H = { cache = setmetatable({}, { __mode = 'v' }) }
local function check(...)
    if rawequal((...), ERR) then error((select(2, ...)), 2) end
    return ...
end
function H.wrap(f)
    return function(...) return check(f(...)) end
end
local function find(c, k)
    repeat
        local v = rawget(c, k)
        if v ~= nil then return v end
        v = G[c][k]
        if v ~= nil then return nil, v end
        c = P[c]
    until c == nil
end
local function setter(c, k)
    repeat
        local s = S[c][k]
        if s ~= nil then return s end
        c = P[c]
    until c == nil
end
function H.class(name)
    local c = {}
    G[c], S[c] = {}, {}
    c.__index = function(o, k)
        local v, g = find(c, k)
        if g ~= nil then return g(o) end
        return v
    end
    c.__newindex = function(o, k, v)
        local s = setter(c, k)
        if s == nil then error('field or property ' .. tostring(k) .. ' does not exist or is read-only in ' .. name, 2) end
        return s(o, v)
    end
    c.__gc, c.__name, c[TAG] = GC, name, true
    return setmetatable(c, {
        __index = function(t, k)
            local v, g = find(c, k)
            if g ~= nil then return g(t) end
            return v
        end,
        __newindex = function(t, k, v)
            local s = setter(c, k)
            if s ~= nil then return s(t, v) end
            if select(2, find(c, k)) ~= nil then error('property ' .. tostring(k) .. ' is read-only in ' .. name, 2) end
            rawset(t, k, v)
        end,
        __call = function(t, ...) return t.New(...) end,
    })
end
function H.var(c, k, g, s) G[c][k], S[c][k] = g, s end
function H.parent(c, p) P[c] = p end
function H.bindthis(o, g, s)
    return setmetatable({}, {
        __index = function(_, k) return g(o, k) end,
        __newindex = function(_, k, v)
            if s == nil then error('indexer is read-only', 2) end
            return s(o, k, v)
        end,
    })
end
function H.searcher(f) table.insert(package.searchers, 2, f) end
return H
";
        internal static readonly IntPtr ERR = (IntPtr)0x7E44, TAG = (IntPtr)0x7A65;
        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        static readonly List<KeraLua.LuaFunction> keep = new List<KeraLua.LuaFunction>();
        static readonly KeraLua.LuaFunction gc = Gc;
        static LuaState last;

        internal Lua L;
        internal IntPtr Handle;
        internal int cacheRef;
        internal readonly ConcurrentQueue<int> unrefs = new ConcurrentQueue<int>();
        int hRef;
        readonly Dictionary<Type, int> classes = new Dictionary<Type, int>();
        readonly Dictionary<Type, Type> bases = new Dictionary<Type, Type>();
        readonly Dictionary<Type, int> resolved = new Dictionary<Type, int>();
        readonly Dictionary<Delegate, int> wrapped = new Dictionary<Delegate, int>();
        readonly Stack<int> modules = new Stack<int>();
        string curName;
        int curRef;

        /// <summary>Creates the state: standard libraries, the binding helpers and the require searcher.</summary>
        public LuaState()
        {
            L = new Lua(true);
            L.Encoding = Encoding.UTF8;
            Handle = L.Handle;
            states[Handle] = last = this;
            Check(L, L.LoadString(Helper, "=LuaInterface"));
            L.PushLightUserData(ERR);
            L.PushLightUserData(TAG);
            L.PushCFunction(gc);
            Call(L, 3, 1);
            L.GetField(-1, "cache");
            cacheRef = L.Ref(LuaRegistry.Index);
            hRef = L.Ref(LuaRegistry.Index);
            classes[typeof(object)] = curRef = NewClass("object");
            RegFunction("__tostring", ToLua.op_ToString);
            // An array reaches Lua as one userdata, read as a[i] (from 1) and #a or a.Length.
            BeginClass(typeof(Array), typeof(object), "Array");
            RegFunction("__tostring", ToLua.op_ToString);
            RegFunction("__len", ArrayLength);
            RegVar("Length", ArrayLength, null);
            Check(L, L.LoadString("local c, get = ... local index = c.__index c.__index = function(o, k) "
                + "if math.type(k) == 'integer' then return get(o, k) end return index(o, k) end", "=Array"));
            L.RawGetInteger(LuaRegistry.Index, curRef);
            PushWrapped(L, ArrayGet);
            Call(L, 2, 0);
            PushHelper(L, "parent");
            L.RawGetInteger(LuaRegistry.Index, curRef);
            L.RawGetInteger(LuaRegistry.Index, classes[typeof(object)]);
            Call(L, 2, 0);
            PushHelper(L, "searcher");
            PushWrapped(L, Searcher);
            Call(L, 1, 0);
            // print goes to the engine's log, as tolua routes it.
            Check(L, L.LoadString("local log = ... print = function(...) local t = table.pack(...) "
                + "for i = 1, t.n do t[i] = tostring(t[i]) end log(table.concat(t, '\\t', 1, t.n)) end", "=print"));
            PushWrapped(L, Print);
            Call(L, 1, 0);
        }

        static int ArrayLength(IntPtr p)
        {
            LuaDLL.lua_pushinteger(p, ((Array)ToLua.ToObject(p, 1)).Length);
            return 1;
        }

        static int ArrayGet(IntPtr p)
        {
            Array a = (Array)ToLua.ToObject(p, 1);
            long i = Lua.FromIntPtr(p).ToInteger(2);
            ToLua.Push(p, i >= 1 && i <= a.Length ? a.GetValue(i - 1) : null);
            return 1;
        }

        static int Print(IntPtr p)
        {
            UnityEngine.Debug.Log(Lua.FromIntPtr(p).ToString(1, false));
            return 0;
        }

        /// <summary>The state that owns L (the main state or one of its coroutines).</summary>
        internal static LuaState Get(IntPtr L)
        {
            LuaState s = last;
            if (s != null && s.Handle == L)
            {
                return s;
            }
            states.TryGetValue(Lua.FromIntPtr(L).MainThread.Handle, out s);
            return s;
        }

        /// <summary>Everything is set up by the constructor; kept for the tolua call order (new, Bind, Start).</summary>
        public void Start()
        {
            Drain();
        }

        /// <summary>Adds a folder to LuaFileUtils' search paths.</summary>
        public void AddSearchPath(string fullPath)
        {
            LuaFileUtils.Instance.AddSearchPath(fullPath);
        }

        /// <summary>Runs a file found through LuaFileUtils (error when not found).</summary>
        public void DoFile(string fileName)
        {
            byte[] code = LuaFileUtils.Instance.ReadFile(fileName);
            if (code == null)
            {
                throw new LuaException("cannot open " + fileName);
            }
            Run(code, "@" + fileName);
        }

        public void DoString(string chunk, string chunkName = "LuaState.cs")
        {
            Run(Encoding.UTF8.GetBytes(chunk), "@" + chunkName);
        }

        /// <summary>Calls Lua's require (which finds files through LuaFileUtils).</summary>
        public void Require(string fileName)
        {
            int top = L.GetTop();
            L.PushGlobalTable();
            L.PushString("require");
            L.RawGet(-2);
            L.PushString(fileName);
            Call(L, 1, 0, top);
            L.SetTop(top);
        }

        /// <summary>The function at a dotted path from _G ("NE.Director.OnStartup"), null when missing.</summary>
        public LuaFunction GetFunction(string name, bool beLogMiss = true)
        {
            int top = L.GetTop();
            L.PushGlobalTable();
            foreach (string part in name.Split('.'))
            {
                if (!L.IsTable(-1))
                {
                    break;
                }
                L.PushString(part);
                L.RawGet(-2);
                L.Remove(-2);
            }
            LuaFunction f = null;
            if (L.IsFunction(-1))
            {
                f = new LuaFunction(L.Ref(LuaRegistry.Index), this);
            }
            else if (beLogMiss)
            {
                UnityEngine.Debug.LogWarning("Lua function " + name + " not exists");
            }
            L.SetTop(top);
            return f;
        }

        /// <summary>A full garbage collection (after releasing refs dropped by C#).</summary>
        public void Collect()
        {
            Drain();
            L.GarbageCollector(LuaGC.Collect, 0);
        }

        /// <summary>Closes the state; every object pushed to it is released by its __gc.</summary>
        public void Dispose()
        {
            if (L == null)
            {
                return;
            }
            states.Remove(Handle);
            if (last == this)
            {
                last = null;
            }
            Lua l = L;
            L = null;
            l.Dispose();
        }

        // ---- binder ----

        /// <summary>Opens a module table under the current one (null: the global table).</summary>
        public void BeginModule(string name)
        {
            if (name == null)
            {
                L.PushGlobalTable();
            }
            else
            {
                PushModule();
                L.PushString(name);
                if (L.RawGet(-2) != LuaType.Table)
                {
                    L.Pop(1);
                    L.NewTable();
                    L.PushString(name);
                    L.PushCopy(-2);
                    L.RawSet(-4);
                }
                L.Remove(-2);
            }
            modules.Push(L.Ref(LuaRegistry.Index));
        }

        public void EndModule()
        {
            L.Unref(LuaRegistry.Index, modules.Pop());
        }

        /// <summary>
        /// Starts the class table for t (named name ?? t.Name in the current module); it is also the
        /// metatable of t's userdata, and lookups fall back to the nearest registered base's table.
        /// </summary>
        public int BeginClass(Type t, Type baseType, string name = null)
        {
            curName = name ?? t.Name;
            curRef = NewClass(curName);
            classes[t] = curRef;
            bases[t] = baseType;
            return curRef;
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            L.RawGetInteger(LuaRegistry.Index, curRef);
            L.PushString(name);
            PushWrapped(L, func);
            L.RawSet(-3);
            L.Pop(1);
        }

        /// <summary>A property: get(obj) (statics ignore obj), set(obj, value); a null set makes it read-only.</summary>
        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            PushHelper(L, "var");
            L.RawGetInteger(LuaRegistry.Index, curRef);
            L.PushString(name);
            PushWrapped(L, get);
            PushWrapped(L, set);
            Call(L, 4, 0);
        }

        public void EndClass()
        {
            PushModule();
            L.PushString(curName);
            L.RawGetInteger(LuaRegistry.Index, curRef);
            L.RawSet(-3);
            L.Pop(1);
            // Re-links every class to its nearest registered base (classes may come in any order).
            resolved.Clear();
            foreach (KeyValuePair<Type, int> c in classes)
            {
                if (c.Key != typeof(object))
                {
                    PushHelper(L, "parent");
                    L.RawGetInteger(LuaRegistry.Index, c.Value);
                    L.RawGetInteger(LuaRegistry.Index, ClassOf(bases[c.Key]));
                    Call(L, 2, 0);
                }
            }
        }

        // ---- internals ----

        /// <summary>The class table ref for objects of type t: its own or its nearest registered base's.</summary>
        internal int ClassOf(Type t)
        {
            int r;
            if (t == null)
            {
                return classes[typeof(object)];
            }
            if (!resolved.TryGetValue(t, out r))
            {
                Type b = t;
                while (b != null && !classes.TryGetValue(b, out r))
                {
                    b = b.BaseType;
                }
                resolved[t] = r = b == null ? classes[typeof(object)] : r;
            }
            return r;
        }

        internal void BindThis(Lua l, LuaCSFunction get, LuaCSFunction set)
        {
            PushHelper(l, "bindthis");
            l.Insert(-2);
            PushWrapped(l, get);
            PushWrapped(l, set);
            Call(l, 3, 1);
        }

        internal void Drain()
        {
            int r;
            while (L != null && unrefs.TryDequeue(out r))
            {
                L.Unref(LuaRegistry.Index, r);
            }
        }

        int NewClass(string name)
        {
            PushHelper(L, "class");
            L.PushString(name);
            Call(L, 1, 1);
            return L.Ref(LuaRegistry.Index);
        }

        void PushModule()
        {
            if (modules.Count == 0)
            {
                L.PushGlobalTable();
            }
            else
            {
                L.RawGetInteger(LuaRegistry.Index, modules.Peek());
            }
        }

        void PushHelper(Lua l, string name)
        {
            l.RawGetInteger(LuaRegistry.Index, hRef);
            l.PushString(name);
            l.RawGet(-2);
            l.Remove(-2);
        }

        /// <summary>Pushes fn as a Lua function that raises its errors in Lua (nil for null); cached per delegate.</summary>
        void PushWrapped(Lua l, LuaCSFunction fn)
        {
            int r;
            if (fn == null)
            {
                l.PushNil();
                return;
            }
            if (!wrapped.TryGetValue(fn, out r))
            {
                PushHelper(l, "wrap");
                l.PushCFunction(Tramp(fn));
                Call(l, 1, 1);
                wrapped[fn] = r = l.Ref(LuaRegistry.Index);
            }
            l.RawGetInteger(LuaRegistry.Index, r);
        }

        /// <summary>Runs fn; an exception becomes the results (ERR, message), which H.wrap raises as a Lua error.</summary>
        static KeraLua.LuaFunction Tramp(LuaCSFunction fn)
        {
            KeraLua.LuaFunction t = (IntPtr p) =>
            {
                string err;
                try
                {
                    return fn(p);
                }
                catch (Exception e)
                {
                    err = e.Message;
                }
                Lua l = Lua.FromIntPtr(p);
                l.CheckStack(2);
                l.PushLightUserData(ERR);
                l.PushString(err ?? "error in C# function");
                return 2;
            };
            keep.Add(t);
            return t;
        }

        /// <summary>__gc of every bound userdata: releases the C# object held under its id.</summary>
        static int Gc(IntPtr p)
        {
            IntPtr ud = Lua.FromIntPtr(p).ToUserData(1);
            if (ud != IntPtr.Zero)
            {
                ToLua.Free(System.Runtime.InteropServices.Marshal.ReadInt32(ud));
            }
            return 0;
        }

        /// <summary>package.searchers entry: loads name through LuaFileUtils, its dots given as folders.</summary>
        static int Searcher(IntPtr p)
        {
            Lua l = Lua.FromIntPtr(p);
            string name = l.ToString(1, false);
            byte[] code = name == null ? null : LuaFileUtils.Instance.ReadFile(name.Replace('.', '/'));
            if (code == null)
            {
                l.PushString("no file '" + name + "' in LuaFileUtils search paths");
                return 1;
            }
            if (l.LoadBuffer(code, "@" + name.Replace('.', '/') + ".lua") != LuaStatus.OK)
            {
                throw new LuaException("error loading module '" + name + "': " + l.ToString(-1, false));
            }
            l.PushString(name);
            return 2;
        }

        void Run(byte[] code, string chunkName)
        {
            Drain();
            int top = L.GetTop();
            Check(L, L.LoadBuffer(code, chunkName), top);
            Call(L, 0, 0, top);
            L.SetTop(top);
        }

        /// <summary>lua_pcall; on error restores the stack (to top, when given) and throws LuaException.</summary>
        internal static void Call(Lua l, int nargs, int nresults, int top = -1)
        {
            Check(l, l.PCall(nargs, nresults, 0), top);
        }

        static void Check(Lua l, LuaStatus status, int top = -1)
        {
            if (status != LuaStatus.OK)
            {
                string msg = l.ToString(-1, false) ?? "(error object is a " + l.TypeName(-1) + " value)";
                l.Pop(1);
                if (top >= 0)
                {
                    l.SetTop(top);
                }
                throw new LuaException(msg);
            }
        }
    }
}
