// The start: creates the objects of the first scene that Main looks up, as Unity does when it loads it.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Startup
{
    private static GameServer.Server s_Server;

    // The settings, config.bytes, and the server and SDK stand-ins on this machine.
    public static void Prepare()
    {
        Default("GAME_PERSISTENT_DATA", Path.Combine(AppContext.BaseDirectory, "persistent"));
        Default("GAME_ASSETS", Path.Combine(AppContext.BaseDirectory, "assets"));
        ConfigMaker.Make(Environment.GetEnvironmentVariable("GAME_ASSETS"));
        if (Environment.GetEnvironmentVariable("GAME_SERVER_EXTERNAL") != "1")
        {
            // The server outlives the client: its accounts stay in the persistent folder from run to run.
            Default("GAME_SERVER_DATA", Path.Combine(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA"), "gameserver.json"));
            s_Server = GameServer.Server.Start(GameServer.Server.PortSetting("GAME_SERVER_HTTP_PORT", 0), GameServer.Server.PortSetting("GAME_SERVER_TCP_PORT", 0),
                Environment.GetEnvironmentVariable("GAME_SERVER_DATA"));
            Environment.SetEnvironmentVariable("GAME_HOST_MAP", s_Server.HostMap());
        }
        else
        {
            Default("GAME_HOST_MAP", GameServer.Server.HostMapTo("127.0.0.1:" + GameServer.Server.PortSetting("GAME_SERVER_HTTP_PORT", 18080)));
        }
        RenreroSdk.RenreroMainActivity.Register();
    }

    public static void Stop()
    {
        if (s_Server != null)
        {
            s_Server.Stop();
            s_Server = null;
        }
    }

    private static void Default(string name, string value)
    {
        if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable(name)))
        {
            Environment.SetEnvironmentVariable(name, value);
        }
    }

    // Builds the first scene; Main is added last, so Awake finds the rest in place.
    public static GameObject BuildScene()
    {
        GameObject uiRoot = new GameObject("UIRoot");
        uiRoot.AddComponent<Camera>();
        uiRoot.AddComponent(Type.GetType("CBloom, Game", true));
        GameObject canvas = Child(uiRoot, "Canvas");
        canvas.AddComponent<Canvas>();
        Child(canvas, "loading").SetActive(false);
        GameObject adapt = Child(uiRoot, "CanvasAdapt");
        adapt.AddComponent<Canvas>();
        Child(adapt, "PanelAdapt").AddComponent<Image>();
        Child(adapt, "CameraAdapt").AddComponent<Camera>();

        GameObject bgCanvas = new GameObject("BG_Canvas");
        bgCanvas.AddComponent<Canvas>();
        bgCanvas.AddComponent<CanvasScaler>();

        GameObject eventSystem = new GameObject("EventSystem");
        eventSystem.AddComponent<EventSystem>();

        uiRoot.AddComponent(Type.GetType("Main, Game", true));
        return uiRoot;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
