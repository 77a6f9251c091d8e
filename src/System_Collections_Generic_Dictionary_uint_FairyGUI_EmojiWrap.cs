/*
 * Exposes a Dictionary<uint, FairyGUI.Emoji> to Lua scripts through the ToLua binding layer.
 * Register fills a Lua class table that maps each dictionary member name to a static callback.
 * Each callback reads its arguments from the Lua stack by position, calls the matching .NET
 * member, pushes any result and returns how many values it pushed. The instance callbacks expect
 * the dictionary at stack index 1. Exceptions thrown inside a callback are caught and passed to
 * toluaL_exception, so they surface as Lua errors instead of escaping into native code.
 */
using System;
using LuaInterface;

public class System_Collections_Generic_Dictionary_uint_FairyGUI_EmojiWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginClass opens the class table named Dictionary_uint_FairyGUI_Emoji with System.Object
		// as its base. The RegFunction and RegVar calls between it and EndClass attach their
		// entries to that table.
		L.BeginClass(typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>), typeof(System.Object), "Dictionary_uint_FairyGUI_Emoji");
		L.RegFunction("get_Item", get_Item);
		L.RegFunction("set_Item", set_Item);
		L.RegFunction("Add", Add);
		L.RegFunction("Clear", Clear);
		L.RegFunction("ContainsKey", ContainsKey);
		L.RegFunction("ContainsValue", ContainsValue);
		L.RegFunction("GetObjectData", GetObjectData);
		L.RegFunction("OnDeserialization", OnDeserialization);
		L.RegFunction("Remove", Remove);
		L.RegFunction("TryGetValue", TryGetValue);
		L.RegFunction("GetEnumerator", GetEnumerator);
		// Lua scripts construct the dictionary by calling New, which goes to the overload
		// dispatcher below.
		L.RegFunction("New", _CreateSystem_Collections_Generic_Dictionary_uint_FairyGUI_Emoji);
		// "this" is a read-only variable whose getter returns a value bound to _get_this and
		// _set_this, so Lua can read and write entries by key through it.
		L.RegVar("this", _this, null);
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// Passing null as the setter makes Count, Comparer, Keys and Values read-only from Lua.
		L.RegVar("Count", get_Count, null);
		L.RegVar("Comparer", get_Comparer, null);
		L.RegVar("Keys", get_Keys, null);
		L.RegVar("Values", get_Values, null);
		L.EndClass();
	}

	/// <summary>
	/// The attribute marks the method as a callback that native Lua code invokes through a
	/// LuaCSFunction delegate.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateSystem_Collections_Generic_Dictionary_uint_FairyGUI_Emoji(IntPtr L)
	{
		try
		{
			// The overload is picked from the argument count and then the argument types, and the
			// first branch that matches wins. For example, New(16) passes the Int32 check and
			// creates a dictionary with capacity 16 before the IDictionary branch is tested.
			int count = LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = new System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>();
				LuaInterface.ToLua.PushSealed(L, obj);
				return 1;
			}
			else if (count == 1 && LuaInterface.TypeChecker.CheckTypes<System.Int32>(L, 1))
			{
				// lua_tonumber returns a double, and the cast drops any fraction, so 3.7 becomes a
				// capacity of 3. A negative capacity makes the Dictionary constructor throw, and
				// the catch below reports that error.
				int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
				System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = new System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>(arg0);
				LuaInterface.ToLua.PushSealed(L, obj);
				return 1;
			}
			else if (count == 1 && LuaInterface.TypeChecker.CheckTypes<System.Collections.Generic.IDictionary<uint, FairyGUI.Emoji>>(L, 1))
			{
				// The new dictionary copies the entries of the given source dictionary.
				System.Collections.Generic.IDictionary<uint, FairyGUI.Emoji> arg0 = (System.Collections.Generic.IDictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.ToObject(L, 1);
				System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = new System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>(arg0);
				LuaInterface.ToLua.PushSealed(L, obj);
				return 1;
			}
			else if (count == 1 && LuaInterface.TypeChecker.CheckTypes<System.Collections.Generic.IEqualityComparer<uint>>(L, 1))
			{
				System.Collections.Generic.IEqualityComparer<uint> arg0 = (System.Collections.Generic.IEqualityComparer<uint>)LuaInterface.ToLua.ToObject(L, 1);
				System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = new System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>(arg0);
				LuaInterface.ToLua.PushSealed(L, obj);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<System.Int32, System.Collections.Generic.IEqualityComparer<uint>>(L, 1))
			{
				int arg0 = (int)LuaDLL.lua_tonumber(L, 1);
				System.Collections.Generic.IEqualityComparer<uint> arg1 = (System.Collections.Generic.IEqualityComparer<uint>)LuaInterface.ToLua.ToObject(L, 2);
				System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = new System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>(arg0, arg1);
				LuaInterface.ToLua.PushSealed(L, obj);
				return 1;
			}
			else if (count == 2 && LuaInterface.TypeChecker.CheckTypes<System.Collections.Generic.IDictionary<uint, FairyGUI.Emoji>, System.Collections.Generic.IEqualityComparer<uint>>(L, 1))
			{
				System.Collections.Generic.IDictionary<uint, FairyGUI.Emoji> arg0 = (System.Collections.Generic.IDictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.ToObject(L, 1);
				System.Collections.Generic.IEqualityComparer<uint> arg1 = (System.Collections.Generic.IEqualityComparer<uint>)LuaInterface.ToLua.ToObject(L, 2);
				System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = new System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>(arg0, arg1);
				LuaInterface.ToLua.PushSealed(L, obj);
				return 1;
			}

			// This is reached when no branch matches, for example with three arguments or with a
			// single string argument.
			return LuaDLL.luaL_throw(L, "invalid arguments to ctor method: System.Collections.Generic.Dictionary<uint,FairyGUI.Emoji>.New");
		}
		catch (Exception e)
		{
			// The .NET exception becomes a Lua error, and its result is returned as the callback's
			// result.
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _get_this(IntPtr L)
	{
		try
		{
			// The indexer read expects exactly two values on the stack: the dictionary and the
			// key.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			// luaL_checknumber raises a Lua error if the value is not a number. An in-range
			// fraction is truncated, so 5.9 looks up key 5.
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			// A missing key makes the indexer throw KeyNotFoundException, which the catch turns
			// into a Lua error. TryGetValue gives a lookup that does not throw.
			FairyGUI.Emoji o = (FairyGUI.Emoji)obj[arg0];
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _set_this(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			FairyGUI.Emoji arg1 = (FairyGUI.Emoji)LuaInterface.ToLua.CheckObject<FairyGUI.Emoji>(L, 3);
			// Unlike Add, indexer assignment replaces the value when the key already exists.
			obj[arg0] = arg1;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _this(IntPtr L)
	{
		try
		{
			// The dictionary is pushed again so that tolua_bindthis can work on a copy on top of
			// the stack, which is the single value returned.
			LuaDLL.lua_pushvalue(L, 1);
			LuaDLL.tolua_bindthis(L, _get_this, _set_this);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	/// <summary>
	/// This has the same body as _get_this, but Lua calls it as an explicit method with the
	/// dictionary and the key.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Item(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			FairyGUI.Emoji o = (FairyGUI.Emoji)obj[arg0];
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int set_Item(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			FairyGUI.Emoji arg1 = (FairyGUI.Emoji)LuaInterface.ToLua.CheckObject<FairyGUI.Emoji>(L, 3);
			// Writing an existing key overwrites its value, and a new key adds an entry.
			obj[arg0] = arg1;
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Add(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			FairyGUI.Emoji arg1 = (FairyGUI.Emoji)LuaInterface.ToLua.CheckObject<FairyGUI.Emoji>(L, 3);
			// Dictionary.Add throws ArgumentException when the key is already present. The catch
			// reports it to Lua, and the existing entry is kept.
			obj.Add(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Clear(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			obj.Clear();
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ContainsKey(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			// The bool is pushed as a Lua boolean, so scripts get true or false rather than a
			// number.
			bool o = obj.ContainsKey(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int ContainsValue(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			FairyGUI.Emoji arg0 = (FairyGUI.Emoji)LuaInterface.ToLua.CheckObject<FairyGUI.Emoji>(L, 2);
			// ContainsValue scans the entries one by one and compares them with the default
			// equality comparer for Emoji.
			bool o = obj.ContainsValue(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetObjectData(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			System.Runtime.Serialization.SerializationInfo arg0 = (System.Runtime.Serialization.SerializationInfo)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Runtime.Serialization.SerializationInfo));
			// StreamingContext is a struct, so it is read through StackTraits instead of the
			// reference-object CheckObject path.
			System.Runtime.Serialization.StreamingContext arg1 = StackTraits<System.Runtime.Serialization.StreamingContext>.Check(L, 3);
			obj.GetObjectData(arg0, arg1);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int OnDeserialization(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			// ToVarObject accepts any Lua value as the sender argument, including nil.
			System.Object arg0 = LuaInterface.ToLua.ToVarObject(L, 2);
			obj.OnDeserialization(arg0);
			return 0;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int Remove(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			// Remove returns false for an absent key instead of throwing, and Lua receives that
			// flag.
			bool o = obj.Remove(arg0);
			LuaDLL.lua_pushboolean(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int TryGetValue(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			uint arg0 = (uint)LuaDLL.luaL_checknumber(L, 2);
			FairyGUI.Emoji arg1;
			// On a miss, arg1 holds default(Emoji). Both values are pushed anyway, so Lua always
			// receives two results: the found flag first, then the value.
			bool o = obj.TryGetValue(arg0, out arg1);
			LuaDLL.lua_pushboolean(L, o);
			LuaInterface.ToLua.PushObject(L, arg1);
			// The count of 2 tells Lua that both pushed results belong to this call.
			return 2;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int GetEnumerator(IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>));
			// The struct enumerator is boxed as a non-generic IEnumerator before it is pushed.
			// Changing the dictionary afterwards makes its next MoveNext throw
			// InvalidOperationException.
			System.Collections.IEnumerator o = (System.Collections.IEnumerator)obj.GetEnumerator();
			LuaInterface.ToLua.Push(L, o);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Count(IntPtr L)
	{
		// o is declared outside the try so the catch can pass it to toluaL_exception. This lets
		// the error say whether the target was nil, using the message given.
		object o = null;

		try
		{
			// ToObject is used here instead of CheckObject, so a nil or wrong-typed target fails
			// at the cast or the member access and is reported by the catch.
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)o;
			int ret = obj.Count;
			// Count is pushed as a Lua integer.
			LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Count on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Comparer(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)o;
			System.Collections.Generic.IEqualityComparer<uint> ret = obj.Comparer;
			// PushObject is used because the comparer's runtime type can vary with how the
			// dictionary was constructed.
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Comparer on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Keys(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)o;
			// Keys is a live view of the dictionary, so keys added or removed later show up
			// through the returned collection.
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>.KeyCollection ret = obj.Keys;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Keys on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Values(IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji> obj = (System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>)o;
			// Values is also a live view, in the same enumeration order as Keys, and it is pushed
			// as a sealed type like the key collection.
			System.Collections.Generic.Dictionary<uint, FairyGUI.Emoji>.ValueCollection ret = obj.Values;
			LuaInterface.ToLua.PushSealed(L, ret);
			return 1;
		}
		catch (Exception e)
		{
			return LuaDLL.toluaL_exception(L, e, o, "attempt to index Values on a nil value");
		}
	}
}
