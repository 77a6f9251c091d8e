/*
 * Each test builds Lua state with DoString inside a fresh TestHost, then calls Lua functions from
 * C# with CallFunction and compares the returned object arrays. Lua numbers come back as doubles,
 * so an int argument such as 3 is expected as 3.0. The tests cover the delegate wrappers in both
 * directions, a wrapper's hold on its Lua function, Environment.SetProperty by enum field and by
 * name, and HtmlElement's typed getters.
 */
using System;
using System.Collections.Generic;
using FairyGUI;
using Game;
using LorbeTro;
using Xunit;

/// <summary>
/// The classes LuaBinder registers, reached from Lua in the running game: the delegate wrappers'
/// C# callbacks, Environment.SetProperty and HtmlElement's typed getters.
/// </summary>
public class BindingTests
{
    /// <summary>
    /// Suffixes of the Game.FairyLuaDelegate&lt;Name&gt; types; the Lua script makes one wrapper
    /// per name, so a new delegate needs a name here and a call-and-check pair below.
    /// </summary>
    static readonly string[] Delegates = { "EventCallback1", "ListItemRenderer", "ListItemProvider",
        "TransitionPlayCompleteCallBack", "TransitionHook", "TreeNodeCreateCellDelegate", "TreeNodeRenderDelegate",
        "TreeNodeWillExpandDelegate", "CopyHandler", "PasteHandler", "GTweenCallback", "GTweenCallback1" };

    /// <summary>
    /// Read through the facade on each use, so it only works inside a live TestHost block.
    /// </summary>
    static LuaManager Lua
    {
        get { return SimpleFacade.Instance().LuaManager; }
    }

    [Fact]
    public void TwelveDelegatesHandTheirArgumentsToLuaAndLuasResultBack()
    {
        using (TestHost host = new TestHost())
        {
            // table.pack keeps the count n, so calls with no arguments are still told apart. Each
            // function returns the result for its name: a string for ListItemProvider, nil for
            // most. TreeNodeCreateCellDelegate's result is a function, so the global cell is read
            // at call time and a later SetCell changes it. Last returns the count and then the
            // arguments, and clears the record so an old call cannot pass the next check.
            Lua.DoString(@"
                delegates, last = {}, {}
                local results = { ListItemProvider = 'ui://pkg/item', TreeNodeCreateCellDelegate = function() return cell end }
                for _, n in ipairs({ " + "'" + string.Join("', '", Delegates) + "'" + @" }) do
                    delegates[n] = Game['FairyLuaDelegate' .. n].New(function(...)
                        last[n] = table.pack(...)
                        local r = results[n]
                        if type(r) == 'function' then return r() end
                        return r
                    end)
                end
                function Get(n) return delegates[n] end
                function SetCell(c) cell = c end
                function Last(n) local t = last[n] last[n] = nil if t then return t.n, table.unpack(t, 1, t.n) end end");
            // The first Lua result of Get is the wrapper object as C# receives it.
            Func<string, object> get = name => Lua.CallFunction("Get", name)[0];
            // Expects the count as a double, then the arguments. For example, ListItemRenderer(3,
            // cell) must give { 2.0, 3.0, cell }.
            Action<string, object[]> got = (name, args) =>
            {
                List<object> want = new List<object> { (double)args.Length };
                want.AddRange(args);
                Assert.Equal(want.ToArray(), Lua.CallFunction("Last", name));
            };
            EventContext context = new EventContext();
            GComponent cell = new GComponent();
            TreeNode node = new TreeNode();
            InputTextField input = new InputTextField();
            GTweener tweener = new GTweener();
            // CreateCell's Lua function returns the global cell, so it has to be set before that
            // callback runs.
            Lua.CallFunction("SetCell", cell);

            ((FairyLuaDelegateEventCallback1)get("EventCallback1")).callback(context);
            got("EventCallback1", new object[] { context });
            ((FairyLuaDelegateListItemRenderer)get("ListItemRenderer")).callback(3, cell);
            got("ListItemRenderer", new object[] { 3.0, cell });
            Assert.Equal("ui://pkg/item", ((FairyLuaDelegateListItemProvider)get("ListItemProvider")).callback(7));
            got("ListItemProvider", new object[] { 7.0 });
            ((FairyLuaDelegateTransitionPlayCompleteCallBack)get("TransitionPlayCompleteCallBack")).callback();
            got("TransitionPlayCompleteCallBack", new object[0]);
            ((FairyLuaDelegateTransitionHook)get("TransitionHook")).callback();
            got("TransitionHook", new object[0]);
            // Same, not Equal: the C# object handed to Lua must come back as that very instance.
            Assert.Same(cell, ((FairyLuaDelegateTreeNodeCreateCellDelegate)get("TreeNodeCreateCellDelegate")).callback(node));
            got("TreeNodeCreateCellDelegate", new object[] { node });
            ((FairyLuaDelegateTreeNodeRenderDelegate)get("TreeNodeRenderDelegate")).callback(node);
            got("TreeNodeRenderDelegate", new object[] { node });
            ((FairyLuaDelegateTreeNodeWillExpandDelegate)get("TreeNodeWillExpandDelegate")).callback(node, true);
            got("TreeNodeWillExpandDelegate", new object[] { node, true });
            ((FairyLuaDelegateCopyHandler)get("CopyHandler")).callback(input, "copied");
            got("CopyHandler", new object[] { input, "copied" });
            ((FairyLuaDelegatePasteHandler)get("PasteHandler")).callback(input);
            got("PasteHandler", new object[] { input });
            ((FairyLuaDelegateGTweenCallback)get("GTweenCallback")).callback();
            got("GTweenCallback", new object[0]);
            ((FairyLuaDelegateGTweenCallback1)get("GTweenCallback1")).callback(tweener);
            got("GTweenCallback1", new object[] { tweener });

            // A Lua function set as callback becomes a delegate of the field's type (ToLua.CheckDelegate).
            Lua.DoString("delegates.ListItemProvider.callback = function(i) return 'set' .. i end");
            // The wrapper's callback now runs the new Lua function, so 'set' .. 4 gives "set4".
            Assert.Equal("set4", ((FairyLuaDelegateListItemProvider)get("ListItemProvider")).callback(4));

            // A result of the wrong type is Lua's error, not a wrong value.
            Lua.CallFunction("SetCell", "not a component");
            // The cell is now a Lua string, which cannot become a GComponent, so the conversion
            // fails inside the callback and reaches C# as a LuaException.
            Assert.Throws<LuaInterface.LuaException>(() =>
                ((FairyLuaDelegateTreeNodeCreateCellDelegate)get("TreeNodeCreateCellDelegate")).callback(node));
        }
    }

    [Fact]
    public void DelegateKeepsItsLuaFunctionUntilDisposed()
    {
        using (TestHost host = new TestHost())
        {
            // The weak-valued table lets weak.fn be collected once nothing else refers to fn. The
            // local in Make is gone after it returns, so only the wrapper can keep fn alive.
            Lua.DoString(@"
                calls, weak = 0, setmetatable({}, { __mode = 'v' })
                function Make()
                    local fn = function(tweener) calls = calls + 1 end
                    weak.fn = fn
                    return Game.FairyLuaDelegateGTweenCallback1.New(fn)
                end
                function State() return calls, weak.fn ~= nil end");
            FairyLuaDelegateGTweenCallback1 d = (FairyLuaDelegateGTweenCallback1)Lua.CallFunction("Make", new object[0])[0];
            // A forced Lua collection: had the wrapper not held fn, weak.fn would be cleared here
            // and the callback below would have nothing to run.
            Lua.Collect();
            d.callback(new GTweener());
            // One call was counted, and fn survived the collection.
            Assert.Equal(new object[] { 1.0, true }, Lua.CallFunction("State", new object[0]));

            // After Dispose and another collection, fn is collected while the call count stays 1.
            d.Dispose();
            Lua.Collect();
            Assert.Equal(new object[] { 1.0, false }, Lua.CallFunction("State", new object[0]));
        }
    }

    [Fact]
    public void EnvironmentSetPropertyByFieldAndByName()
    {
        using (TestHost host = new TestHost())
        {
            // Setting by field also updates the engine's Application.targetFrameRate, as the next
            // assertion checks.
            LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.FRAME_RATE, 24);
            Assert.Equal(24, LorbeTro.Environment.FRAME_RATE);
            Assert.Equal(24, UnityEngine.Application.targetFrameRate);
            // The name SCREEN_RESOLUTION_WIDTH sets DESIGN_RESOLUTION_WIDTH, and the double 800.0
            // reaches the int field as 800.
            LorbeTro.Environment.SetProperty("SCREEN_RESOLUTION_WIDTH", 800.0);
            Assert.Equal(800, LorbeTro.Environment.DESIGN_RESOLUTION_WIDTH);
            // An unknown name is an ArgumentException when called from C#.
            Assert.Throws<ArgumentException>(() => LorbeTro.Environment.SetProperty("NO_SUCH_FIELD", 1));

            // From Lua the name form: a Lua number and boolean reach the typed fields.
            Lua.DoString("LorbeTro.Environment.SetProperty('FIXED_DELTA_TIME', 0.25) LorbeTro.Environment.SetProperty('DEBUG_MODE', true)");
            // FIXED_DELTA_TIME fills ANIMATION_INTERVAL and also Time.fixedDeltaTime.
            Assert.Equal(0.25f, LorbeTro.Environment.ANIMATION_INTERVAL);
            Assert.Equal(0.25f, UnityEngine.Time.fixedDeltaTime);
            Assert.True(LorbeTro.Environment.DEBUG_MODE);
            // The same unknown-name failure, raised through Lua, arrives as a LuaException whose
            // message still names the field.
            LuaInterface.LuaException e = Assert.Throws<LuaInterface.LuaException>(() =>
                Lua.DoString("LorbeTro.Environment.SetProperty('NO_SUCH_FIELD', 1)"));
            Assert.Contains("NO_SUCH_FIELD", e.Message);
            // Environment's fields are static, so DEBUG_MODE is set back to false before the next
            // test.
            LorbeTro.Environment.SetProperty(LorbeTro.Environment.FIELD_NAME.DEBUG_MODE, false);
        }
    }

    [Fact]
    public void HtmlElementTypedGettersReadParsedAttributes()
    {
        using (TestHost host = new TestHost())
        {
            // Rules under test: 'HEIGHT' finds the attribute written Height, and " 16 " reads as
            // 16. 'bad' falls back to the default given, and 'none' gives 0, false or the given
            // default. "0" reads as false despite the default true. The value set as 2.5 reads
            // back as float 2.5 and string "2.5". The color #80FF8000 is read as alpha 0x80, red
            // FF, green 0x80 and blue 00, so r is 1 and green and alpha times 255 round to 128.
            // For 'bad', the default's blue 1 is kept.
            Lua.DoString(@"
                local t = FairyGUI.RichTextField.New()
                t.htmlText = '<img src=""ui://a/b"" width=""32"" Height="" 16 "" alpha=""0.5"" on=""True"" n=""0"" color=""#80FF8000"" bad=""x""/>'
                local e = t:GetHtmlElementAt(0)
                e:Set('scale', 2.5)
                local c = e:GetColor('color', { r = 0, g = 0, b = 0, a = 1 })
                local d = e:GetColor('bad', { r = 0, g = 0, b = 1, a = 1 })
                result = { e:GetInt('width'), e:GetInt('HEIGHT'), e:GetInt('bad', 7), e:GetInt('none'),
                    e:GetFloat('alpha'), e:GetFloat('scale'), e:GetFloat('bad', 1.5),
                    e:GetBool('on'), e:GetBool('n', true), e:GetBool('bad', true), e:GetBool('none'),
                    e:GetString('width'), e:GetString('scale'), e:GetString('none', 'def'),
                    c.r, math.floor(c.g * 255 + 0.5), math.floor(c.a * 255 + 0.5), d.b }
                function Result() return table.unpack(result, 1, 18) end");
            // Eighteen values, in the order the result table lists them.
            Assert.Equal(new object[] { 32.0, 16.0, 7.0, 0.0, 0.5, 2.5, 1.5, true, false, true, false,
                "32", "2.5", "def", 1.0, 128.0, 128.0, 1.0 }, Lua.CallFunction("Result", new object[0]));
        }
    }
}
