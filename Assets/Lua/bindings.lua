-- bindings: calls each class that LuaBinder registers once with good values and once with a wrong
-- argument count, and prints what comes back ("[lua] bind <class> <what>: <results or error>").
local function show(v)
    if type(v) == "string" then return "'" .. v .. "'" end
    return tostring(v)
end

local function try(class, what, f, ...)
    local r = table.pack(pcall(f, ...))
    local out = {}
    for i = 2, r.n do out[#out + 1] = show(r[i]) end
    print("[lua] bind " .. class .. " " .. what .. (r[1] and ": " or ": error: ") .. table.concat(out, ", "))
end

-- Game.Encoder
local enc = Game.Encoder.New()
try("Game.Encoder", "ConvertToInt32('A')", enc.ConvertToInt32, enc, "A")
try("Game.Encoder", "ConvertFromUtf32(0x4E2D)", enc.ConvertFromUtf32, enc, 0x4E2D)
try("Game.Encoder", "ConvertToInt32()", enc.ConvertToInt32, enc)
try("Game.Encoder", "ConvertFromUtf32('x')", enc.ConvertFromUtf32, enc, "x")

-- LorbeTro.Environment: what GameSetting and GameConfigure set, then the read-write ones from Lua
local env = LorbeTro.Environment
for _, k in ipairs({ "EDITOR_MODE", "DEBUG_MODE", "CRYPT_MODE", "UPDATE_MODE", "PROPERTIES_MODE",
    "LUA_BUNDLE_MODE", "FRAME_RATE", "ANIMATION_INTERVAL", "APPLICATION_NAME", "DESIGN_RESOLUTION_WIDTH",
    "DESIGN_RESOLUTION_HEIGHT", "RESOURCE_AUTHENTICATION_URL", "LOGIN_SERVER_ADDRESS", "LOGIN_SERVER_PORT",
    "GAME_SERVER_ADDRESS", "GAME_SERVER_PORT", "CHANNEL_ID", "CHANNEL_GROUP_NAME", "CHANNEL_PLATFORM_ID",
    "CHANNEL_NAME", "LOCAL_VERSION", "APP_VERSION" }) do
    try("LorbeTro.Environment", k, function() return env[k] end)
end
env.GAME_SERVER_ADDRESS, env.GAME_SERVER_PORT, env.CHANNEL_ID, env.CHANNEL_NAME = "127.0.0.1", 30020, 7, "lua"
try("LorbeTro.Environment", "set GAME_SERVER_*/CHANNEL_*", function()
    return env.GAME_SERVER_ADDRESS, env.GAME_SERVER_PORT, env.CHANNEL_ID, env.CHANNEL_NAME
end)
try("LorbeTro.Environment", "set DEBUG_MODE", function() env.DEBUG_MODE = true end)
try("LorbeTro.Environment", "SetProperty('APPLICATION_NAME', 'LuaGame')", function()
    env.SetProperty("APPLICATION_NAME", "LuaGame")
    return env.APPLICATION_NAME
end)
try("LorbeTro.Environment", "SetGlobalEnv/GetGlobalEnv", function()
    env.SetGlobalEnv("LuaKey", "LuaValue")
    return env.GetGlobalEnv("LuaKey"), env.GetGlobalEnv("NoSuchKey")
end)
try("LorbeTro.Environment", "SetProperty('APPLICATION_NAME')", env.SetProperty, "APPLICATION_NAME")
try("LorbeTro.Environment", "GetGlobalEnv()", env.GetGlobalEnv)

-- The twelve FairyLuaDelegate classes: New(fn), obj:Call(...) reaching fn, a Call with one value more
local function delegate(name, results, ...)
    local class = "Game.FairyLuaDelegate" .. name
    local d = Game["FairyLuaDelegate" .. name].New(function(...)
        print("[lua] bind " .. class .. " fn got", select("#", ...), ...)
        return results
    end)
    local args = table.pack(d, ...)
    try(class, "Call", d.Call, table.unpack(args, 1, args.n))
    args[args.n + 1] = "extra"
    try(class, "Call one more", d.Call, table.unpack(args, 1, args.n + 1))
    return d
end
delegate("EventCallback1", nil, nil)
delegate("ListItemRenderer", nil, 3, nil)
delegate("ListItemProvider", "ui://pkg/item", 7)
delegate("TransitionPlayCompleteCallBack", nil)
delegate("TransitionHook", nil)
delegate("TreeNodeCreateCellDelegate", nil, nil)
delegate("TreeNodeRenderDelegate", nil, nil)
delegate("TreeNodeWillExpandDelegate", nil, nil, true)
delegate("CopyHandler", nil, nil, "copied")
delegate("PasteHandler", nil, nil)
delegate("GTweenCallback", nil)
local last = delegate("GTweenCallback1", nil, nil)
try("Game.FairyLuaDelegateGTweenCallback1", "callback", function() return last.callback end)
try("Game.FairyLuaDelegateGTweenCallback1", "New()", Game.FairyLuaDelegateGTweenCallback1.New)

-- FairyGUI.RichTextField
local rtf = FairyGUI.RichTextField.New()
rtf.htmlText = 'Hi <b>there</b><a name="lnk" href="ev:go">link</a><img name="pic" src="ui://a/b" width="20"/>'
try("FairyGUI.RichTextField", "text", function() return rtf.text end)
try("FairyGUI.RichTextField", "htmlElementCount", function() return rtf.htmlElementCount end)
try("FairyGUI.RichTextField", "GetHtmlElement('lnk')", function()
    local e = rtf:GetHtmlElement("lnk")
    return e.type, e:GetString("href")
end)
try("FairyGUI.RichTextField", "GetHtmlElementAt(0)", function() return rtf:GetHtmlElementAt(0).text end)
try("FairyGUI.RichTextField", "ShowHtmlObject(5, false)", function()
    rtf:ShowHtmlObject(5, false)
    return rtf:GetHtmlElementAt(5).type, rtf:GetHtmlElementAt(5).status
end)
try("FairyGUI.RichTextField", "textFormat/emojies/EnsureSizeCorrect/Update", function()
    rtf.textFormat = rtf:GetHtmlElementAt(1).format
    rtf.text = "plain <b>"
    rtf:EnsureSizeCorrect()
    rtf:Update(nil)
    return tostring(rtf.textFormat), rtf.emojies, rtf.htmlElementCount, rtf.text
end)
try("FairyGUI.RichTextField", "GetHtmlElement()", rtf.GetHtmlElement, rtf)
rtf:Dispose()

-- FairyGUI.Utils.HtmlElement
local H = FairyGUI.Utils.HtmlElement
local el = H.GetElement(2)
el:Set("width", "32")
el:Set("alpha", 0.5)
el:Set("visible", "true")
el:Set("color", "#FF8000")
el.name = "icon"
try("FairyGUI.Utils.HtmlElement", "typed getters", function()
    return el.type, el.name, el.isEntity, el:GetInt("width"), el:GetFloat("alpha"), el:GetBool("visible"),
        el:GetString("width"), el:GetInt("missing", 9), el:GetColor("color", { r = 0, g = 0, b = 0, a = 1 }).g
end)
try("FairyGUI.Utils.HtmlElement", "ReturnElement", function()
    H.ReturnElement(el)
    return el.name, el:Get("width")
end)
try("FairyGUI.Utils.HtmlElement", "GetInt()", el.GetInt, el)

-- FairyGUI.RotationGesture
local g = FairyGUI.RotationGesture.New(nil)
g.snapping = true
g.rotation = 45
g:Enable(false)
try("FairyGUI.RotationGesture", "fields", function()
    return g.host, g.rotation, g.delta, g.snapping, tostring(g.onBegin), tostring(g.onEnd), tostring(g.onAction)
end)
try("FairyGUI.RotationGesture", "Enable()", g.Enable, g)
g:Dispose()

-- Dictionary<uint, FairyGUI.Emoji>
local D = System.Collections.Generic.Dictionary_uint_FairyGUI_Emoji
local dict = D.New()
try("Dictionary_uint_FairyGUI_Emoji", "Count/ContainsKey/TryGetValue/Remove/as emojies", function()
    local field = FairyGUI.RichTextField.New()
    field.emojies = dict
    return dict.Count, dict:ContainsKey(0x1F600), dict:TryGetValue(0x1F600, nil), dict:Remove(0x1F600),
        field.emojies == dict
end)
try("Dictionary_uint_FairyGUI_Emoji", "ContainsKey()", dict.ContainsKey, dict)
