// Stand-in for tolua#'s LuaDLL, LuaCSFunction, MonoPInvokeCallbackAttribute and LuaException
// (tolua can't be had): the Lua C API calls the wraps make, over KeraLua's native Lua 5.4.
// The check functions and the error raisers never longjmp: they throw a LuaException, which the
// managed trampoline around every registered function (LuaState.Tramp) turns into a Lua error
// raised on the Lua side, so no Lua error ever unwinds managed frames.
using System;
using KeraLua;

namespace LuaInterface
{
    /// <summary>A C# function callable from Lua: reads its arguments from the stack, returns the count of results pushed.</summary>
    public delegate int LuaCSFunction(IntPtr luaState);

    /// <summary>Marks the callbacks handed to native Lua (needed by AOT runtimes; informative here).</summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type type)
        {
        }
    }

    /// <summary>A Lua error seen from C#: raised by DoFile/DoString/Require/calls, or by a check inside a wrap.</summary>
    public class LuaException : Exception
    {
        public LuaException(string message, Exception inner = null) : base(message, inner)
        {
        }
    }

    public static class LuaDLL
    {
        internal static Lua S(IntPtr L)
        {
            return Lua.FromIntPtr(L);
        }

        public static int lua_gettop(IntPtr L)
        {
            return S(L).GetTop();
        }

        public static void lua_pushvalue(IntPtr L, int idx)
        {
            S(L).PushCopy(idx);
        }

        /// <summary>Pushes a string, or nil for null.</summary>
        public static void lua_pushstring(IntPtr L, string s)
        {
            if (s == null)
            {
                S(L).PushNil();
            }
            else
            {
                S(L).PushString(s);
            }
        }

        public static void lua_pushinteger(IntPtr L, long n)
        {
            S(L).PushInteger(n);
        }

        public static void tolua_pushint64(IntPtr L, long n)
        {
            S(L).PushInteger(n);
        }

        public static void lua_pushnumber(IntPtr L, double n)
        {
            S(L).PushNumber(n);
        }

        public static void lua_pushboolean(IntPtr L, bool b)
        {
            S(L).PushBoolean(b);
        }

        /// <summary>Lua truthiness: false only for nil and false.</summary>
        public static bool lua_toboolean(IntPtr L, int idx)
        {
            return S(L).ToBoolean(idx);
        }

        /// <summary>The number (or numeric string) at idx, 0 otherwise.</summary>
        public static double lua_tonumber(IntPtr L, int idx)
        {
            return S(L).ToNumber(idx);
        }

        /// <summary>The number (or numeric string) at idx; anything else raises "number expected".</summary>
        public static double luaL_checknumber(IntPtr L, int idx)
        {
            double? n = S(L).ToNumberX(idx);
            if (n == null)
            {
                throw ToLua.ArgError(L, idx, "number");
            }
            return n.Value;
        }

        /// <summary>A boolean at idx; anything else (nil included) raises "boolean expected".</summary>
        public static bool luaL_checkboolean(IntPtr L, int idx)
        {
            if (S(L).Type(idx) != LuaType.Boolean)
            {
                throw ToLua.ArgError(L, idx, "boolean");
            }
            return S(L).ToBoolean(idx);
        }

        /// <summary>Raises a Lua error with the message (written as `return luaL_throw(...)`).</summary>
        public static int luaL_throw(IntPtr L, string message)
        {
            throw new LuaException(message);
        }

        /// <summary>Raises a Lua error carrying the exception's message.</summary>
        public static int toluaL_exception(IntPtr L, Exception e)
        {
            throw new LuaException(e.Message, e);
        }

        /// <summary>
        /// Raises a Lua error for a failed field access: msg (e.g. "attempt to index x on a nil value")
        /// when the receiver o was nil or of the wrong type, the exception's own message otherwise.
        /// </summary>
        public static int toluaL_exception(IntPtr L, Exception e, object o, string msg)
        {
            bool receiverFault = o == null || e is InvalidCastException;
            throw new LuaException(msg != null && receiverFault ? msg : e.Message, e);
        }

        /// <summary>
        /// Replaces the value on top of the stack by an indexer proxy: proxy[k] calls get(value, k),
        /// proxy[k] = v calls set(value, k, v).
        /// </summary>
        public static void tolua_bindthis(IntPtr L, LuaCSFunction get, LuaCSFunction set)
        {
            LuaState.Get(L).BindThis(S(L), get, set);
        }
    }
}
