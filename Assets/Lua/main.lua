-- main: sets up the director. StartupCommand runs this after nova.nova, then NE.Director.OnStartup.
local Director = NE.Director
local frame = 0

function Director.OnStartup()
    local env = LorbeTro and LorbeTro.Environment
    if env then
        print("[lua] NE.Director.OnStartup", env.APPLICATION_NAME, env.LOGIN_SERVER_ADDRESS, env.LOGIN_SERVER_PORT)
    else
        print("[lua] NE.Director.OnStartup")
    end
end

function Director.OnUpdate()
    frame = frame + 1
    print("[lua] NE.Director.OnUpdate", frame)
end

function Director.OnLateUpdate()
    print("[lua] NE.Director.OnLateUpdate", frame)
end

function Director.OnShutdown()
    print("[lua] NE.Director.OnShutdown", frame)
end
