/// <summary>
/// Exposes the FairyGUI.Utils.HtmlElement class to Lua through ToLua, so Lua scripts can construct
/// elements, read and write their fields, and call their attribute helpers. Register binds every
/// Lua-visible name to a static callback. Each callback reads its arguments from the Lua stack,
/// with the element itself at index 1. It then calls the matching HtmlElement member and pushes any
/// result back. Each callback returns how many values it left on the stack as results. Every
/// callback catches .NET exceptions and turns them into Lua errors rather than letting them cross
/// into native code.
/// </summary>
public class FairyGUI_Utils_HtmlElementWrap
{
    public static void Register(LuaInterface.LuaState L)
    {
        // Opens the class table for HtmlElement with object as its base. Every RegFunction and
        // RegVar below attaches to this table until EndClass closes it, so these calls must stay
        // between the two.
        L.BeginClass(typeof(FairyGUI.Utils.HtmlElement), typeof(object), null);
        // Method names are case-sensitive strings that Lua code uses directly, so renaming one
        // here breaks existing scripts even if the C# callback keeps its name.
        L.RegFunction("Get", Get);
        L.RegFunction("Set", Set);
        L.RegFunction("GetString", GetString);
        L.RegFunction("GetInt", GetInt);
        L.RegFunction("GetFloat", GetFloat);
        L.RegFunction("GetBool", GetBool);
        L.RegFunction("GetColor", GetColor);
        L.RegFunction("FetchAttributes", FetchAttributes);
        L.RegFunction("GetElement", GetElement);
        L.RegFunction("ReturnElement", ReturnElement);
        L.RegFunction("ReturnElements", ReturnElements);
        // Lua constructs an element with HtmlElement.New(). The callback accepts only the empty
        // form.
        L.RegFunction("New", _CreateFairyGUI_Utils_HtmlElement);
        // Gives the Lua object a string form through ToLua's shared conversion rather than a
        // callback in this class.
        L.RegFunction("__tostring", LuaInterface.ToLua.op_ToString);
        // Each RegVar pairs a field name with a getter and setter callback, so Lua property access
        // such as elem.type or elem.type = x runs the C# code below.
        L.RegVar("type", get_type, set_type);
        L.RegVar("name", get_name, set_name);
        L.RegVar("text", get_text, set_text);
        L.RegVar("format", get_format, set_format);
        L.RegVar("charIndex", get_charIndex, set_charIndex);
        L.RegVar("htmlObject", get_htmlObject, set_htmlObject);
        L.RegVar("status", get_status, set_status);
        L.RegVar("space", get_space, set_space);
        L.RegVar("position", get_position, set_position);
        // The null setter makes isEntity read-only from Lua. Only a getter exists for it.
        L.RegVar("isEntity", get_isEntity, null);
        // Closes the class table. Any registration placed after this line would not attach to
        // HtmlElement.
        L.EndClass();
    }

    /// <summary>
    /// Marks the method as a native-callable Lua function, which ahead-of-time compiled platforms
    /// need before they can pass a static method to native code as a callback.
    /// </summary>
    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int _CreateFairyGUI_Utils_HtmlElement(System.IntPtr L)
    {
        try
        {
            // The argument count decides the overload. For New that is only zero arguments.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 0)
            {
                FairyGUI.Utils.HtmlElement obj = new FairyGUI.Utils.HtmlElement();
                LuaInterface.ToLua.PushObject(L, obj);
                return 1;
            }
            else
            {
                // Any argument at all is rejected with a Lua error naming the constructor, rather
                // than being silently ignored.
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to ctor method: FairyGUI.Utils.HtmlElement.New");
            }
        }
        catch (System.Exception e)
        {
            // Converts the .NET exception into a Lua error, so script code sees a normal error
            // instead of a crash at the native boundary.
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int Get(System.IntPtr L)
    {
        try
        {
            // Get needs exactly two stack values: the element, from colon-call syntax, and the
            // attribute name. Any other count raises an error before the element is touched.
            LuaInterface.ToLua.CheckArgsCount(L, 2);
            // CheckObject verifies that index 1 really holds an HtmlElement, so a wrong receiver
            // fails here with a Lua argument error.
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            object o = obj.Get(arg0);
            // The untyped Push picks a Lua representation from the runtime type of the returned
            // object, so the Lua type of the result depends on what the attribute holds.
            LuaInterface.ToLua.Push(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int Set(System.IntPtr L)
    {
        try
        {
            // Set takes three values: the element, the attribute name, and the value to store.
            LuaInterface.ToLua.CheckArgsCount(L, 3);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            // ToVarObject converts any Lua value, without a type check, so Lua numbers, strings,
            // tables or userdata can all be stored as attributes.
            object arg1 = LuaInterface.ToLua.ToVarObject(L, 3);
            obj.Set(arg0, arg1);
            // Zero results, because HtmlElement.Set returns nothing to Lua.
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int GetString(System.IntPtr L)
    {
        try
        {
            // GetString, GetInt, GetFloat and GetBool all branch on the stack size. For example,
            // elem:GetString("href") gives a count of 2 and uses the one-argument overload, while
            // elem:GetString("href", "none") gives 3 and passes the default along.
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                string o = obj.GetString(arg0);
                LuaInterface.LuaDLL.lua_pushstring(L, o);
                return 1;
            }
            else if (count == 3)
            {
                // In the three-argument form, the third value is the fallback that
                // HtmlElement.GetString receives as its second parameter.
                FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                string arg1 = LuaInterface.ToLua.CheckString(L, 3);
                string o = obj.GetString(arg0, arg1);
                LuaInterface.LuaDLL.lua_pushstring(L, o);
                return 1;
            }
            else
            {
                // Counts other than 2 or 3 are rejected, so calling with no name or with extra
                // trailing values is a Lua error.
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FairyGUI.Utils.HtmlElement.GetString");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int GetInt(System.IntPtr L)
    {
        try
        {
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                int o = obj.GetInt(arg0);
                // The C# int goes back to Lua as an integer.
                LuaInterface.LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            else if (count == 3)
            {
                FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                // The fallback is read as a Lua number and cast to int, which truncates toward
                // zero. For example, 7.9 becomes 7 and -7.9 becomes -7.
                int arg1 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
                int o = obj.GetInt(arg0, arg1);
                LuaInterface.LuaDLL.lua_pushinteger(L, o);
                return 1;
            }
            else
            {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FairyGUI.Utils.HtmlElement.GetInt");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int GetFloat(System.IntPtr L)
    {
        try
        {
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                float o = obj.GetFloat(arg0);
                // The float result widens to a Lua number, so Lua may see float rounding. For
                // example, 0.1f arrives as roughly 0.100000001.
                LuaInterface.LuaDLL.lua_pushnumber(L, o);
                return 1;
            }
            else if (count == 3)
            {
                FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                // The Lua number is narrowed from double to float before it reaches
                // HtmlElement.GetFloat, so very precise defaults lose digits.
                float arg1 = (float)LuaInterface.LuaDLL.luaL_checknumber(L, 3);
                float o = obj.GetFloat(arg0, arg1);
                LuaInterface.LuaDLL.lua_pushnumber(L, o);
                return 1;
            }
            else
            {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FairyGUI.Utils.HtmlElement.GetFloat");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int GetBool(System.IntPtr L)
    {
        try
        {
            int count = LuaInterface.LuaDLL.lua_gettop(L);

            if (count == 2)
            {
                FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                bool o = obj.GetBool(arg0);
                LuaInterface.LuaDLL.lua_pushboolean(L, o);
                return 1;
            }
            else if (count == 3)
            {
                FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
                string arg0 = LuaInterface.ToLua.CheckString(L, 2);
                // luaL_checkboolean requires the default to be a boolean, so a Lua nil or a number
                // here raises an argument error rather than being treated as false.
                bool arg1 = LuaInterface.LuaDLL.luaL_checkboolean(L, 3);
                bool o = obj.GetBool(arg0, arg1);
                LuaInterface.LuaDLL.lua_pushboolean(L, o);
                return 1;
            }
            else
            {
                return LuaInterface.LuaDLL.luaL_throw(L, "invalid arguments to method: FairyGUI.Utils.HtmlElement.GetBool");
            }
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int GetColor(System.IntPtr L)
    {
        try
        {
            // GetColor has no one-argument form. A fallback color is always required, so exactly
            // three stack values are checked.
            LuaInterface.ToLua.CheckArgsCount(L, 3);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            // ToColor reads the fallback from index 3 as a Unity Color in ToLua's color
            // representation.
            UnityEngine.Color arg1 = LuaInterface.ToLua.ToColor(L, 3);
            UnityEngine.Color o = obj.GetColor(arg0, arg1);
            // The resulting Color is pushed back as a Lua color value.
            LuaInterface.ToLua.Push(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int FetchAttributes(System.IntPtr L)
    {
        try
        {
            // FetchAttributes only needs the element itself, so any extra arguments raise an
            // error.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
            // Runs the element's own FetchAttributes and pushes nothing, so any effect is on the
            // element's state only.
            obj.FetchAttributes();
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int GetElement(System.IntPtr L)
    {
        try
        {
            // GetElement is registered on the class table but is called with the element type as
            // its only argument, since it wraps a static method.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            // The untyped CheckObject checks index 1 against the HtmlElementType enum, so plain
            // Lua numbers or strings are rejected unless they hold that enum.
            FairyGUI.Utils.HtmlElementType arg0 = (FairyGUI.Utils.HtmlElementType)LuaInterface.ToLua.CheckObject(L, 1, typeof(FairyGUI.Utils.HtmlElementType));
            FairyGUI.Utils.HtmlElement o = FairyGUI.Utils.HtmlElement.GetElement(arg0);
            // The element from the static call is pushed as a reference to the same .NET object,
            // so changes made through Lua reach it.
            LuaInterface.ToLua.PushObject(L, o);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int ReturnElement(System.IntPtr L)
    {
        try
        {
            // ReturnElement takes one HtmlElement and passes it to the static method. Nothing is
            // pushed back.
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            FairyGUI.Utils.HtmlElement arg0 = (FairyGUI.Utils.HtmlElement)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.HtmlElement>(L, 1);
            FairyGUI.Utils.HtmlElement.ReturnElement(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int ReturnElements(System.IntPtr L)
    {
        try
        {
            LuaInterface.ToLua.CheckArgsCount(L, 1);
            // The argument must already be a .NET List of HtmlElement. A Lua table is not
            // converted into one, so scripts need a list object obtained from C#.
            System.Collections.Generic.List<FairyGUI.Utils.HtmlElement> arg0 = (System.Collections.Generic.List<FairyGUI.Utils.HtmlElement>)LuaInterface.ToLua.CheckObject(L, 1, typeof(System.Collections.Generic.List<FairyGUI.Utils.HtmlElement>));
            FairyGUI.Utils.HtmlElement.ReturnElements(arg0);
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e);
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_type(System.IntPtr L)
    {
        // o is declared outside the try so the catch can still pass whatever was read at index 1,
        // possibly null, along with the nil-index message.
        object o = null;

        try
        {
            // Property getters use the unchecked ToObject. If index 1 is nil, the cast below
            // yields null and reading the field throws. If it is some other type, the cast throws.
            // Either way the catch turns it into a Lua error.
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            FairyGUI.Utils.HtmlElementType ret = obj.type;
            // Casting to System.Enum selects ToLua's enum push, so Lua receives the
            // HtmlElementType value as an enum rather than a bare number.
            LuaInterface.ToLua.Push(L, (System.Enum)ret);
            return 1;
        }
        catch (System.Exception e)
        {
            // The message names the field being read, so an error on a nil receiver reads like
            // Lua's own indexing error for that field.
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index type on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_name(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            string ret = obj.name;
            // Strings are pushed as Lua strings, so later changes in Lua do not affect the
            // element's name.
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_text(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            string ret = obj.text;
            LuaInterface.LuaDLL.lua_pushstring(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_format(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            FairyGUI.TextFormat ret = obj.format;
            // PushObject pushes the TextFormat by reference, so Lua edits to the returned format
            // change the format the element holds.
            LuaInterface.ToLua.PushObject(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index format on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_charIndex(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            int ret = obj.charIndex;
            // charIndex comes back as a Lua integer, with the same conversion used for status and
            // space below.
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index charIndex on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_htmlObject(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            FairyGUI.Utils.IHtmlObject ret = obj.htmlObject;
            // The IHtmlObject is pushed as an object reference, using its runtime type.
            LuaInterface.ToLua.PushObject(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index htmlObject on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_status(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            int ret = obj.status;
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index status on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_space(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            int ret = obj.space;
            LuaInterface.LuaDLL.lua_pushinteger(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index space on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_position(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            UnityEngine.Vector2 ret = obj.position;
            // Vector2 is a value type and is pushed as a Lua vector value. Changing its x or y in
            // Lua does not move the element until position is assigned back.
            LuaInterface.ToLua.Push(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index position on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int get_isEntity(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            // isEntity is only exposed for reading here, so Lua sees its current value and has no
            // setter to change it.
            bool ret = obj.isEntity;
            LuaInterface.LuaDLL.lua_pushboolean(L, ret);
            return 1;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index isEntity on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_type(System.IntPtr L)
    {
        object o = null;

        try
        {
            // Setters take the element from index 1 and the new value from index 2, which is the
            // order Lua uses for a property assignment such as elem.type = value.
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            // The new value must be an HtmlElementType enum. Other values fail the check and
            // surface through the catch as a Lua error.
            FairyGUI.Utils.HtmlElementType arg0 = (FairyGUI.Utils.HtmlElementType)LuaInterface.ToLua.CheckObject(L, 2, typeof(FairyGUI.Utils.HtmlElementType));
            obj.type = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index type on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_name(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            // CheckString needs a string at index 2. Depending on ToLua's checks, a nil may not
            // clear the name.
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.name = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index name on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_text(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            string arg0 = LuaInterface.ToLua.CheckString(L, 2);
            obj.text = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index text on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_format(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            // The typed CheckObject requires a TextFormat at index 2. The element then holds that
            // same object, shared with the Lua side.
            FairyGUI.TextFormat arg0 = (FairyGUI.TextFormat)LuaInterface.ToLua.CheckObject<FairyGUI.TextFormat>(L, 2);
            obj.format = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index format on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_charIndex(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            // Lua numbers are truncated toward zero into the int field, so assigning 3.7 stores 3.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.charIndex = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index charIndex on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_htmlObject(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            // Any object that implements IHtmlObject is accepted as the new htmlObject. Other
            // types fail the check.
            FairyGUI.Utils.IHtmlObject arg0 = (FairyGUI.Utils.IHtmlObject)LuaInterface.ToLua.CheckObject<FairyGUI.Utils.IHtmlObject>(L, 2);
            obj.htmlObject = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index htmlObject on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_status(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            // status is stored as an int after the same truncating cast, so fractional values from
            // Lua drop their fraction.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.status = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index status on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_space(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            // space uses the same number-to-int truncation as the other integer setters, so
            // assigning -2.5 stores -2.
            int arg0 = (int)LuaInterface.LuaDLL.luaL_checknumber(L, 2);
            obj.space = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index space on a nil value");
        }
    }

    [LuaInterface.MonoPInvokeCallbackAttribute(typeof(LuaInterface.LuaCSFunction))]
    private static int set_position(System.IntPtr L)
    {
        object o = null;

        try
        {
            o = LuaInterface.ToLua.ToObject(L, 1);
            FairyGUI.Utils.HtmlElement obj = (FairyGUI.Utils.HtmlElement)o;
            // ToVector2 reads the value at index 2 and copies it into the element's position
            // field, so later changes to the Lua vector do not carry over.
            UnityEngine.Vector2 arg0 = LuaInterface.ToLua.ToVector2(L, 2);
            obj.position = arg0;
            return 0;
        }
        catch (System.Exception e)
        {
            // Errors from a nil receiver or a bad vector both arrive here and are reported with
            // the message for indexing position.
            return LuaInterface.LuaDLL.toluaL_exception(L, e, o, "attempt to index position on a nil value");
        }
    }
}
