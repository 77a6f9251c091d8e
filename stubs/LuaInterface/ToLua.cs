// Stand-in for tolua#'s ToLua, TypeChecker, StackTraits<T> and DelegateTraits<T> (tolua can't be
// had): moving values between C# and the Lua stack. Strings, booleans, numbers and enums become
// Lua values, Vector2/Vector3/Color become tables {x=,y=,z=} / {r=,g=,b=,a=}, byte[] a string,
// Lua functions/tables become LuaFunction/LuaTable, and every other object (arrays too) becomes a
// userdata holding an integer id, with the metatable of its type's class table.
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.InteropServices;
using KeraLua;
using UnityEngine;

namespace LuaInterface
{
    public static class ToLua
    {
        static readonly Dictionary<int, object> objs = new Dictionary<int, object>();
        static readonly Dictionary<object, int> ids = new Dictionary<object, int>(ReferenceEqualityComparer.Instance);
        static int nextId;

        // ---- push ----

        /// <summary>Pushes any C# value (null and destroyed engine objects as nil).</summary>
        public static void Push(IntPtr L, object o)
        {
            Lua l = Lua.FromIntPtr(L);
            l.CheckStack(4);
            switch (o)
            {
                case null:
                    l.PushNil();
                    break;
                case string s:
                    l.PushString(s);
                    break;
                case bool b:
                    l.PushBoolean(b);
                    break;
                // Enums reach Lua as plain integers in this stub. tolua pushes them as userdata of
                // the enum type, which Lua scripts turn into numbers with ToInt().
                case Enum e:
                    l.PushInteger(Convert.ToInt64(e));
                    break;
                case float or double or decimal:
                    l.PushNumber(Convert.ToDouble(o));
                    break;
                // long and ulong become native Lua integers here, and a ulong above long.MaxValue
                // wraps negative (ulong.MaxValue gives -1). tolua pushes 64-bit integers as its
                // own int64/uint64 values instead.
                case ulong u:
                    l.PushInteger((long)u);
                    break;
                case IConvertible when o.GetType().IsPrimitive:
                    l.PushInteger(Convert.ToInt64(o));
                    break;
                case LuaBaseRef r:
                    r.PushSelf(l);
                    break;
                // These are plain tables with no metatable in this stub, so Lua code gets no
                // vector or colour methods or operators. tolua gives them the metatables of its
                // Lua-side Vector2, Vector3 and Color classes.
                case Vector2 v:
                    PushFields(l, "x", v.x, "y", v.y);
                    break;
                case Vector3 v:
                    PushFields(l, "x", v.x, "y", v.y, "z", v.z);
                    break;
                case Color c:
                    PushFields(l, "r", c.r, "g", c.g, "b", c.b, "a", c.a);
                    break;
                case UnityEngine.Object u when u == null:
                    l.PushNil();
                    break;
                case byte[] bytes:
                    l.PushBuffer(bytes);
                    break;
                default:
                    PushUserData(l, o);
                    break;
            }
        }

        public static void PushObject(IntPtr L, object o)
        {
            Push(L, o);
        }

        public static void PushSealed<T>(IntPtr L, T o)
        {
            Push(L, o);
        }

        static void PushFields(Lua l, params object[] kv)
        {
            l.CreateTable(0, kv.Length / 2);
            for (int i = 0; i < kv.Length; i += 2)
            {
                l.PushString((string)kv[i]);
                l.PushNumber((float)kv[i + 1]);
                l.RawSet(-3);
            }
        }

        /// <summary>The same object always gets the same userdata while it lives (cached weakly by id).</summary>
        static void PushUserData(Lua l, object o)
        {
            LuaState st = LuaState.Get(l.Handle);
            int id;
            if (st == null)
            {
                l.PushNil();
                return;
            }
            l.RawGetInteger(LuaRegistry.Index, st.cacheRef);
            if (ids.TryGetValue(o, out id))
            {
                if (l.RawGetInteger(-1, id) == LuaType.UserData)
                {
                    l.Remove(-2);
                    return;
                }
                l.Pop(1);
            }
            ids[o] = id = ++nextId;
            objs[id] = o;
            Marshal.WriteInt32(l.NewUserData(4), id);
            l.RawGetInteger(LuaRegistry.Index, st.ClassOf(o.GetType()));
            l.SetMetaTable(-2);
            l.PushCopy(-1);
            l.RawSetInteger(-3, id);
            l.Remove(-2);
        }

        internal static void Free(int id)
        {
            object o;
            int cur;
            if (objs.Remove(id, out o) && ids.TryGetValue(o, out cur) && cur == id)
            {
                ids.Remove(o);
            }
        }

        // ---- read ----

        /// <summary>Lua value to C#: numbers as double, tables as LuaTable, functions as LuaFunction, bound userdata as its object.</summary>
        public static object ToObject(IntPtr L, int idx)
        {
            Lua l = Lua.FromIntPtr(L);
            switch (l.Type(idx))
            {
                case LuaType.Boolean:
                    return l.ToBoolean(idx);
                case LuaType.Number:
                    return l.ToNumber(idx);
                case LuaType.String:
                    return l.ToString(idx, false);
                case LuaType.Table:
                    l.PushCopy(idx);
                    return new LuaTable(l.Ref(LuaRegistry.Index), LuaState.Get(L));
                case LuaType.Function:
                    l.PushCopy(idx);
                    return new LuaFunction(l.Ref(LuaRegistry.Index), LuaState.Get(L));
                case LuaType.UserData:
                    return UserObject(l, idx);
                default:
                    return null;
            }
        }

        public static object ToVarObject(IntPtr L, int idx)
        {
            return ToObject(L, idx);
        }

        /// <summary>A string (or a number as a string) at idx, null otherwise.</summary>
        public static string ToString(IntPtr L, int idx)
        {
            Lua l = Lua.FromIntPtr(L);
            return l.IsStringOrNumber(idx) ? l.ToString(idx, false) : null;
        }

        public static Vector2 ToVector2(IntPtr L, int idx)
        {
            object o = Value(L, idx, typeof(Vector2), false);
            return o == null ? new Vector2(0, 0) : (Vector2)o;
        }

        public static Vector3 ToVector3(IntPtr L, int idx)
        {
            object o = Value(L, idx, typeof(Vector3), false);
            return o == null ? new Vector3(0, 0, 0) : (Vector3)o;
        }

        public static Color ToColor(IntPtr L, int idx)
        {
            object o = Value(L, idx, typeof(Color), false);
            return o == null ? new Color(0, 0, 0, 0) : (Color)o;
        }

        static float Field(Lua l, int idx, string k)
        {
            l.PushString(k);
            l.RawGet(idx);
            float f = (float)l.ToNumber(-1);
            l.Pop(1);
            return f;
        }

        static object UserObject(Lua l, int idx)
        {
            object o = null;
            if (l.GetMetaTable(idx))
            {
                l.PushLightUserData(LuaState.TAG);
                bool ours = l.RawGet(-2) == LuaType.Boolean;
                l.Pop(2);
                if (ours)
                {
                    objs.TryGetValue(Marshal.ReadInt32(l.ToUserData(idx)), out o);
                }
            }
            return o;
        }

        // ---- checks (a wrong type raises a Lua error through the trampoline) ----

        public static void CheckArgsCount(IntPtr L, int count)
        {
            int n = Lua.FromIntPtr(L).GetTop();
            if (n != count)
            {
                throw new LuaException("no overload for method takes '" + n + "' arguments");
            }
        }

        public static object CheckObject(IntPtr L, int idx, Type t)
        {
            return CheckValue(L, idx, t);
        }

        public static object CheckObject<T>(IntPtr L, int idx)
        {
            return CheckValue(L, idx, typeof(T));
        }

        /// <summary>A string (numbers converted) or nil as null.</summary>
        public static string CheckString(IntPtr L, int idx)
        {
            return (string)CheckValue(L, idx, typeof(string));
        }

        public static byte[] CheckByteBuffer(IntPtr L, int idx)
        {
            return (byte[])CheckValue(L, idx, typeof(byte[]));
        }

        public static LuaFunction CheckLuaFunction(IntPtr L, int idx)
        {
            return (LuaFunction)CheckValue(L, idx, typeof(LuaFunction));
        }

        public static LuaTable CheckLuaTable(IntPtr L, int idx)
        {
            return (LuaTable)CheckValue(L, idx, typeof(LuaTable));
        }

        /// <summary>A delegate of type T: a Lua function wrapped, a T held in a userdata, or null for nil.</summary>
        public static Delegate CheckDelegate<T>(IntPtr L, int idx)
        {
            return (Delegate)CheckValue(L, idx, typeof(T));
        }

        /// <summary>__tostring of bound objects: the object's ToString().</summary>
        public static int op_ToString(IntPtr L)
        {
            object o = ToObject(L, 1);
            Lua.FromIntPtr(L).PushString(o == null ? "null" : o.ToString());
            return 1;
        }

        internal static object CheckValue(IntPtr L, int idx, Type t)
        {
            object v;
            if (!TryValue(L, idx, t, false, out v))
            {
                throw ArgError(L, idx, Name(t));
            }
            return v;
        }

        internal static LuaException ArgError(IntPtr L, int idx, string expected)
        {
            return new LuaException("bad argument #" + idx + " (" + expected + " expected, got " + TypeName(L, idx) + ")");
        }

        /// <summary>The Lua type name at idx, or the C# type name of a bound object.</summary>
        internal static string TypeName(IntPtr L, int idx)
        {
            Lua l = Lua.FromIntPtr(L);
            object o = l.Type(idx) == LuaType.UserData ? UserObject(l, idx) : null;
            return o != null ? Name(o.GetType()) : l.TypeName(idx);
        }

        static string Name(Type t)
        {
            return t.FullName ?? t.Name;
        }

        /// <summary>The value at idx as t, or null (nil, or a value that doesn't fit) when not convertible.</summary>
        static object Value(IntPtr L, int idx, Type t, bool probe)
        {
            object v;
            return TryValue(L, idx, t, probe, out v) ? v : null;
        }

        /// <summary>
        /// Converts the value at idx to t. probe: only test (as TypeChecker does), strictly: numbers
        /// match numeric types only, strings match string only, no value is built.
        /// </summary>
        internal static bool TryValue(IntPtr L, int idx, Type t, bool probe, out object v)
        {
            Lua l = Lua.FromIntPtr(L);
            LuaType lt = l.Type(idx);
            v = null;
            if (lt == LuaType.Nil || lt == LuaType.None)
            {
                return !t.IsValueType || Nullable.GetUnderlyingType(t) != null;
            }
            t = Nullable.GetUnderlyingType(t) ?? t;
            if (t == typeof(object))
            {
                v = probe ? null : ToObject(L, idx);
                return true;
            }
            switch (lt)
            {
                case LuaType.Number:
                    if (t == typeof(string) && !probe)
                    {
                        v = l.ToString(idx, false);
                        return true;
                    }
                    if (t.IsEnum && !probe)
                    {
                        v = Enum.ToObject(t, l.ToInteger(idx));
                        return true;
                    }
                    if (t.IsPrimitive && t != typeof(bool) && t != typeof(IntPtr) && t != typeof(UIntPtr) || t == typeof(decimal))
                    {
                        double d = l.ToNumber(idx);
                        v = Convert.ChangeType(t == typeof(float) || t == typeof(double) || t == typeof(decimal) ? d : Math.Truncate(d), t);
                        return true;
                    }
                    break;
                case LuaType.String:
                    if (t == typeof(string) || t == typeof(byte[]))
                    {
                        v = t == typeof(string) ? l.ToString(idx, false) : (object)l.ToBuffer(idx, false);
                        return true;
                    }
                    break;
                case LuaType.Boolean:
                    if (t == typeof(bool))
                    {
                        v = l.ToBoolean(idx);
                        return true;
                    }
                    break;
                case LuaType.Function:
                    if (t.IsAssignableFrom(typeof(LuaFunction)))
                    {
                        v = probe ? null : ToObject(L, idx);
                        return true;
                    }
                    if (typeof(Delegate).IsAssignableFrom(t) && t != typeof(Delegate) && t != typeof(MulticastDelegate))
                    {
                        v = probe ? null : DelegateFactory.Create(t, (LuaFunction)ToObject(L, idx), null);
                        return true;
                    }
                    break;
                case LuaType.Table:
                    if (t.IsAssignableFrom(typeof(LuaTable)))
                    {
                        v = probe ? null : ToObject(L, idx);
                        return true;
                    }
                    if (t == typeof(Vector2) || t == typeof(Vector3) || t == typeof(Color))
                    {
                        int i = l.AbsIndex(idx);
                        if (!probe)
                        {
                            v = t == typeof(Vector2) ? new Vector2(Field(l, i, "x"), Field(l, i, "y"))
                                : t == typeof(Vector3) ? new Vector3(Field(l, i, "x"), Field(l, i, "y"), Field(l, i, "z"))
                                : (object)new Color(Field(l, i, "r"), Field(l, i, "g"), Field(l, i, "b"), Field(l, i, "a"));
                        }
                        return true;
                    }
                    break;
                case LuaType.UserData:
                    object o = UserObject(l, idx);
                    if (o != null && t.IsInstanceOfType(o))
                    {
                        v = o;
                        return true;
                    }
                    break;
            }
            return false;
        }
    }

    /// <summary>Overload selection in the wraps: do the values from pos on fit the types (nil fits reference types)?</summary>
    public static class TypeChecker
    {
        public static bool CheckTypes<T1>(IntPtr L, int pos)
        {
            return Is(L, pos, typeof(T1));
        }

        public static bool CheckTypes<T1, T2>(IntPtr L, int pos)
        {
            return Is(L, pos, typeof(T1)) && Is(L, pos + 1, typeof(T2));
        }

        public static bool CheckTypes<T1, T2, T3>(IntPtr L, int pos)
        {
            return Is(L, pos, typeof(T1)) && Is(L, pos + 1, typeof(T2)) && Is(L, pos + 2, typeof(T3));
        }

        static bool Is(IntPtr L, int pos, Type t)
        {
            object v;
            return ToLua.TryValue(L, pos, t, true, out v);
        }
    }

    /// <summary>Reads a T from the stack, raising "T expected" when it doesn't fit.</summary>
    public static class StackTraits<T>
    {
        public static T Check(IntPtr L, int pos)
        {
            return (T)ToLua.CheckValue(L, pos, typeof(T));
        }
    }

    /// <summary>Makes a T delegate that calls a Lua function (with self first when given).</summary>
    public static class DelegateTraits<T>
    {
        public static Delegate Create(LuaFunction func)
        {
            return DelegateFactory.Create(typeof(T), func, null);
        }

        public static Delegate Create(LuaFunction func, LuaTable self)
        {
            return DelegateFactory.Create(typeof(T), func, self);
        }
    }

    /// <summary>
    /// Builds delegates of any type over a Lua function with System.Linq.Expressions: the body boxes
    /// the arguments and calls LuaDelegate.Invoke, whose result is converted to the return type.
    /// The same Lua function (and self) gives the same delegate while it lives, so a handler added
    /// from Lua can be removed from Lua.
    /// </summary>
    static class DelegateFactory
    {
        static readonly Dictionary<Type, Func<LuaDelegate, Delegate>> makers = new Dictionary<Type, Func<LuaDelegate, Delegate>>();
        static readonly Dictionary<(Type, LuaState, IntPtr, IntPtr), WeakReference<Delegate>> made = new Dictionary<(Type, LuaState, IntPtr, IntPtr), WeakReference<Delegate>>();

        internal static Delegate Create(Type t, LuaFunction func, LuaTable self)
        {
            Func<LuaDelegate, Delegate> make;
            if (func == null)
            {
                return null;
            }
            (Type, LuaState, IntPtr, IntPtr) key = (t, func.State, func.Pointer(), self == null ? IntPtr.Zero : self.Pointer());
            Delegate d;
            WeakReference<Delegate> known;
            if (made.TryGetValue(key, out known) && known.TryGetTarget(out d))
            {
                return d;
            }
            if (!makers.TryGetValue(t, out make))
            {
                MethodInfo invoke = t.GetMethod("Invoke");
                ParameterExpression target = Expression.Parameter(typeof(LuaDelegate), "target");
                ParameterExpression[] ps = Array.ConvertAll(invoke.GetParameters(), p => Expression.Parameter(p.ParameterType, p.Name));
                Expression call = Expression.Call(target, typeof(LuaDelegate).GetMethod("Invoke"),
                    Expression.NewArrayInit(typeof(object), Array.ConvertAll(ps, p => (Expression)Expression.Convert(p, typeof(object)))),
                    Expression.Constant(invoke.ReturnType, typeof(Type)));
                Expression body = invoke.ReturnType == typeof(void) ? call : Expression.Convert(call, invoke.ReturnType);
                makers[t] = make = Expression.Lambda<Func<LuaDelegate, Delegate>>(Expression.Lambda(t, body, ps), target).Compile();
            }
            d = make(new LuaDelegate { func = func, self = self });
            made[key] = new WeakReference<Delegate>(d);
            return d;
        }
    }

    sealed class LuaDelegate
    {
        public LuaFunction func;
        public LuaTable self;

        public object Invoke(object[] args, Type returnType)
        {
            return func.Invoke(args, returnType, self);
        }
    }
}
