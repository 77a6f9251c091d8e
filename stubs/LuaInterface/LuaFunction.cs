// Stand-in for tolua#'s LuaBaseRef, LuaFunction and LuaTable (tolua can't be had): references to
// Lua values held in the Lua registry, and calls of Lua functions from C#.
using System;
using System.Collections.Generic;
using KeraLua;

namespace LuaInterface
{
    /// <summary>A Lua value kept alive by a registry reference until Dispose (or the finalizer, deferred to the Lua thread).</summary>
    public class LuaBaseRef : IDisposable
    {
        protected int reference;
        protected LuaState luaState;

        internal LuaBaseRef(int reference, LuaState state)
        {
            this.reference = reference;
            luaState = state;
        }

        ~LuaBaseRef()
        {
            if (reference > 0 && luaState != null)
            {
                luaState.unrefs.Enqueue(reference);
            }
        }

        public int GetReference()
        {
            return reference;
        }

        internal LuaState State
        {
            get { return luaState; }
        }

        /// <summary>The identity of the Lua value (the same function gives the same pointer while it lives).</summary>
        internal IntPtr Pointer()
        {
            PushSelf(luaState.L);
            IntPtr p = luaState.L.ToPointer(-1);
            luaState.L.Pop(1);
            return p;
        }

        internal void PushSelf(Lua l)
        {
            if (reference > 0)
            {
                l.RawGetInteger(LuaRegistry.Index, reference);
            }
            else
            {
                l.PushNil();
            }
        }

        public virtual void Dispose()
        {
            if (reference > 0 && luaState != null && luaState.L != null)
            {
                luaState.L.Unref(LuaRegistry.Index, reference);
            }
            reference = -1;
            GC.SuppressFinalize(this);
        }
    }

    public class LuaTable : LuaBaseRef
    {
        internal LuaTable(int reference, LuaState state) : base(reference, state)
        {
        }
    }

    /// <summary>
    /// A Lua function. Calls go BeginPCall, Push..., PCall, Check... (results in order), EndPCall;
    /// a Lua error in PCall restores the stack and throws LuaException.
    /// </summary>
    public class LuaFunction : LuaBaseRef
    {
        readonly Stack<int> tops = new Stack<int>();
        int next;

        internal LuaFunction(int reference, LuaState state) : base(reference, state)
        {
        }

        IntPtr H
        {
            get { return luaState.Handle; }
        }

        public int BeginPCall()
        {
            Lua l = luaState.L;
            if (l == null || reference <= 0)
            {
                throw new LuaException("call of a disposed LuaFunction");
            }
            luaState.Drain();
            tops.Push(l.GetTop());
            l.CheckStack(20);
            PushSelf(l);
            return tops.Peek();
        }

        public void Push(int n)
        {
            luaState.L.PushInteger(n);
        }

        public void Push(bool b)
        {
            luaState.L.PushBoolean(b);
        }

        public void Push(string s)
        {
            ToLua.Push(H, s);
        }

        public void PushObject(object o)
        {
            ToLua.Push(H, o);
        }

        public void PCall()
        {
            Lua l = luaState.L;
            int top = tops.Peek();
            LuaStatus status = l.PCall(l.GetTop() - top - 1, -1, 0);
            if (status != LuaStatus.OK)
            {
                string msg = l.ToString(-1, false) ?? "(error object is a " + l.TypeName(-1) + " value)";
                EndPCall();
                throw new LuaException(msg);
            }
            next = top + 1;
        }

        public void EndPCall()
        {
            if (tops.Count > 0 && luaState.L != null)
            {
                luaState.L.SetTop(tops.Pop());
            }
        }

        /// <summary>The next result as a string (nil as null); otherwise ends the call and throws.</summary>
        public string CheckString()
        {
            return (string)CheckObject(typeof(string));
        }

        /// <summary>The next result as t (nil as null); otherwise ends the call and throws.</summary>
        public object CheckObject(Type t)
        {
            object v;
            if (!ToLua.TryValue(H, next, t, false, out v))
            {
                string got = ToLua.TypeName(H, next);
                EndPCall();
                throw new LuaException("Lua function returned " + got + " where " + t.FullName + " was expected");
            }
            next++;
            return v;
        }

        public void Call()
        {
            BeginPCall();
            PCall();
            EndPCall();
        }

        public void Call<T1>(T1 arg1)
        {
            BeginPCall();
            ToLua.Push(H, arg1);
            PCall();
            EndPCall();
        }

        /// <summary>Calls with the arguments and returns every result (numbers as double, tables as LuaTable, userdata as the C# object).</summary>
        public object[] LazyCall(params object[] args)
        {
            int top = BeginPCall();
            foreach (object a in args ?? new object[0])
            {
                ToLua.Push(H, a);
            }
            PCall();
            object[] results = new object[luaState.L.GetTop() - top];
            for (int i = 0; i < results.Length; i++)
            {
                results[i] = ToLua.ToObject(H, top + 1 + i);
            }
            EndPCall();
            return results;
        }

        /// <summary>The body of delegates made by ToLua.CheckDelegate: calls and converts the first result to returnType.</summary>
        internal object Invoke(object[] args, Type returnType, LuaTable self)
        {
            BeginPCall();
            if (self != null)
            {
                ToLua.Push(H, self);
            }
            foreach (object a in args)
            {
                ToLua.Push(H, a);
            }
            PCall();
            object r = null;
            if (returnType != typeof(void))
            {
                r = luaState.L.IsNoneOrNil(next) && returnType.IsValueType ? Activator.CreateInstance(returnType) : CheckObject(returnType);
            }
            EndPCall();
            return r;
        }
    }
}
