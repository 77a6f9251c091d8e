-- nova: the framework table NE and the handler tables that the C# commands call.
-- Each handler prints what it receives on one line.
NE = NE or {}

local function handlers(name, ...)
    local t = NE[name] or {}
    for _, fn in ipairs({ ... }) do
        local label = "[lua] NE." .. name .. "." .. fn
        t[fn] = function(...)
            print(label, ...)
        end
    end
    NE[name] = t
    return t
end

handlers("Director", "OnStartup", "OnShutdown", "OnApplicationDidFinishLaunching",
    "OnApplicationDidEnterBackground", "OnApplicationWillEnterForeground", "OnUpdate", "OnLateUpdate")
handlers("MsgHandler", "OnSocket")
handlers("ObjectHandler", "OnObjectWasAwakened")
handlers("ResourceHandler", "OnResourceWasAwakened")
handlers("SceneHandler", "OnSceneWasAwakened")
handlers("DeviceHandler", "OnDeviceLinked")
handlers("DownloadHandler", "OnDownloadWasAwakened")
handlers("UploadHandler", "OnUploadWasAwakened")
handlers("TimerHandler", "OnSchedule")
handlers("TouchHandler", "OnMouseButtonPressed", "OnMouseButtonMoved", "OnMouseButtonReleased")

return NE
