/// <summary>
/// Exposes FairyGUI.RichTextField to Lua through the ToLua runtime: Register builds the Lua class
/// table, and each private static callback handles one call from Lua. Every callback reads its
/// arguments from the Lua stack, with slot 1 holding the RichTextField instance and later slots
/// holding the arguments. It calls the matching C# member, pushes any result and returns how many
/// values it pushed. Any exception is caught and passed to LuaDLL.toluaL_exception, so a C# failure
/// surfaces as a Lua error instead of leaving the callback. The callbacks share no state; each one
/// works only on what is on the stack at that moment.
/// </summary>
public class FairyGUI_RichTextFieldWrap
{
	public FairyGUI_RichTextFieldWrap()
	{
	}

	public static void Register(LuaInterface.LuaState L)
	{
		// Registration must sit between BeginClass and EndClass. Passing Container as the base
		// type links this Lua class to Container's registration.
		L.BeginClass(typeof(FairyGUI.RichTextField), typeof(FairyGUI.Container), null);
		// Each name is the key Lua code uses to call the method, which is usually written
		// obj:Name(...) so that the instance lands in stack slot 1.
		L.RegFunction("GetHtmlElement", GetHtmlElement);
		L.RegFunction("GetHtmlElementAt", GetHtmlElementAt);
		L.RegFunction("ShowHtmlObject", ShowHtmlObject);
		L.RegFunction("EnsureSizeCorrect", EnsureSizeCorrect);
		L.RegFunction("Update", Update);
		L.RegFunction("Dispose", Dispose);
		// New is the Lua-side constructor; it maps to _CreateFairyGUI_RichTextField.
		L.RegFunction("New", _CreateFairyGUI_RichTextField);
		// __tostring is the Lua metamethod, so tostring(obj) in Lua goes through
		// ToLua.op_ToString.
		L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
		// RegVar pairs a getter with a setter. A null setter, as for htmlParseOptions, textField
		// and htmlElementCount, registers no setter, so those values are read-only from Lua.
		L.RegVar("htmlPageContext", get_htmlPageContext, set_htmlPageContext);
		L.RegVar("htmlParseOptions", get_htmlParseOptions, null);
		L.RegVar("emojies", get_emojies, set_emojies);
		L.RegVar("textField", get_textField, null);
		L.RegVar("text", get_text, set_text);
		L.RegVar("htmlText", get_htmlText, set_htmlText);
		L.RegVar("textFormat", get_textFormat, set_textFormat);
		L.RegVar("htmlElementCount", get_htmlElementCount, null);
		L.EndClass();
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int _CreateFairyGUI_RichTextField(System.IntPtr L)
	{
		try
		{
			// lua_gettop gives the number of arguments Lua passed. Only the no-argument form is
			// accepted: RichTextField.New() gives count 0 and builds an object, while
			// RichTextField.New(x) gives count 1 and raises the error below.
			int count = LuaInterface.LuaDLL.lua_gettop(L);

			if (count == 0)
			{
				FairyGUI.RichTextField obj = new FairyGUI.RichTextField();
				LuaInterface.ToLua.PushObject(L, obj);
				// The return value tells Lua how many results were pushed; here it is the one new
				// object.
				return 1;
			}
			else
			{
				return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FairyGUI.RichTextField.New");
			}
		}
		catch (System.Exception e)
		{
			// Any exception thrown while constructing or pushing is turned into a Lua error.
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetHtmlElement(System.IntPtr L)
	{
		try
		{
			// Exactly two stack values are required, the instance and the element name; any other
			// count fails before obj is read.
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)LuaInterface.ToLua.CheckObject<FairyGUI.RichTextField>(L, 1);
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			// Whatever GetHtmlElement returns for this name is pushed unchanged as the single
			// result.
			FairyGUI.Utils.HtmlElement o = obj.GetHtmlElement(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int GetHtmlElementAt(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)LuaInterface.ToLua.CheckObject<FairyGUI.RichTextField>(L, 1);
			// luaL_checknumber yields a double, and the int cast truncates toward zero, so 2.9
			// from Lua becomes index 2 and -0.5 becomes 0.
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			FairyGUI.Utils.HtmlElement o = obj.GetHtmlElementAt(arg0);
			LuaInterface.ToLua.PushObject(L, o);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int ShowHtmlObject(System.IntPtr L)
	{
		try
		{
			// Three values are required: the instance, an index and a boolean.
			LuaInterface.ToLua.CheckArgsCount(L, 3);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)LuaInterface.ToLua.CheckObject<FairyGUI.RichTextField>(L, 1);
			int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
			// luaL_checkboolean reads slot 3 as a boolean for the second argument.
			bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
			obj.ShowHtmlObject(arg0, arg1);
			// No values are pushed, so 0 tells Lua that this call returns nothing.
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int EnsureSizeCorrect(System.IntPtr L)
	{
		try
		{
			// Only the instance is expected, so calling it with extra arguments fails the count
			// check.
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)LuaInterface.ToLua.CheckObject<FairyGUI.RichTextField>(L, 1);
			obj.EnsureSizeCorrect();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Update(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 2);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)LuaInterface.ToLua.CheckObject<FairyGUI.RichTextField>(L, 1);
			// Slot 2 must hold an UpdateContext object; CheckObject validates that before Update
			// is called.
			FairyGUI.UpdateContext arg0 = (FairyGUI.UpdateContext)LuaInterface.ToLua.CheckObject<FairyGUI.UpdateContext>(L, 2);
			obj.Update(arg0);
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int Dispose(System.IntPtr L)
	{
		try
		{
			LuaInterface.ToLua.CheckArgsCount(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)LuaInterface.ToLua.CheckObject<FairyGUI.RichTextField>(L, 1);
			// Dispose is called on the C# object; this callback does nothing else to the Lua-side
			// reference.
			obj.Dispose();
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e);
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_htmlPageContext(System.IntPtr L)
	{
		// o is declared outside the try block so the catch block can pass whatever was read from
		// slot 1 to toluaL_exception along with the message.
		object o = null;

		try
		{
			// ToObject does no type check. A nil in slot 1 gives null, so reading the property
			// throws NullReferenceException. An object of another type makes the cast on the next
			// line throw InvalidCastException. Both are caught below.
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			FairyGUI.Utils.IHtmlPageContext ret = obj.htmlPageContext;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			// This message is passed with o whenever reading the property fails, whatever the
			// cause.
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index htmlPageContext on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_htmlParseOptions(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			FairyGUI.Utils.HtmlParseOptions ret = obj.htmlParseOptions;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index htmlParseOptions on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_emojies(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			// The dictionary is keyed by uint and maps to Emoji values.
			System.Collections.Generic.Dictionary<uint,FairyGUI.Emoji> ret = obj.emojies;
			// This getter pushes the dictionary with PushSealed, typed to the dictionary's generic
			// type, instead of PushObject.
			LuaInterface.ToLua.PushSealed<System.Collections.Generic.Dictionary<uint,FairyGUI.Emoji>>(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index emojies on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_textField(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			FairyGUI.TextField ret = obj.textField;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textField on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_text(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			string ret = obj.text;
			// The string is pushed as a Lua string.
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_htmlText(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			// htmlText is read and pushed in the same way as text.
			string ret = obj.htmlText;
			LuaInterface.LuaDLL.lua_pushstring(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index htmlText on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_textFormat(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			FairyGUI.TextFormat ret = obj.textFormat;
			LuaInterface.ToLua.PushObject(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textFormat on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_htmlElementCount(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			int ret = obj.htmlElementCount;
			// The count is pushed as a Lua integer.
			LuaInterface.LuaDLL.lua_pushinteger(L, ret);
			return 1;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index htmlElementCount on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_htmlPageContext(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			// A setter is called as obj.prop = value, so the new value is in slot 2. CheckObject
			// validates it against the IHtmlPageContext interface before assignment.
			FairyGUI.Utils.IHtmlPageContext arg0 = (FairyGUI.Utils.IHtmlPageContext)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.IHtmlPageContext>(L, 2);
			obj.htmlPageContext = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index htmlPageContext on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_emojies(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			// Here the non-generic CheckObject overload is used, taking the target Type
			// explicitly, and its result is cast to the dictionary type.
			System.Collections.Generic.Dictionary<uint,FairyGUI.Emoji> arg0 = (System.Collections.Generic.Dictionary<uint,FairyGUI.Emoji>)LuaInterface.ToLua.CheckObject(L, 2, typeof(System.Collections.Generic.Dictionary<uint,FairyGUI.Emoji>));
			obj.emojies = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index emojies on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_text(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			// CheckString requires slot 2 to be convertible to a string before text is assigned.
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.text = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_htmlText(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			string arg0 = LuaInterface.ToLua.CheckString(L, 2);
			obj.htmlText = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index htmlText on a nil value");
		}
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int set_textFormat(System.IntPtr L)
	{
		object o = null;

		try
		{
			o = LuaInterface.ToLua.ToObject(L, 1);
			FairyGUI.RichTextField obj = (FairyGUI.RichTextField)o;
			// The TextFormat object in slot 2 is assigned directly to textFormat.
			FairyGUI.TextFormat arg0 = (FairyGUI.TextFormat)LuaInterface.ToLua.CheckObject<FairyGUI.TextFormat>(L, 2);
			obj.textFormat = arg0;
			return 0;
		}
		catch (System.Exception e)
		{
			return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index textFormat on a nil value");
		}
	}
}
