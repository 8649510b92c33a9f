// The start: creates the objects of the first scene that Main looks up, as Unity does when it loads it.
using System;
using System.IO;
using System.Reflection;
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

        // The debug panel (test): its toggle is labelled "open" and its panel is hidden, as saved in the scene.
        Type test = Type.GetType("test, Game", true);
        GameObject debug = UnityEngine.StandIn.Assets.LoadView("test");
        debug.transform.SetParent(canvas.transform, false);
        BindFields(debug.GetComponent(test));
        debug.transform.Find("btn_debug/label").GetComponent<Text>().text = "打开调试";
        debug.transform.Find("m_panel").gameObject.SetActive(false);

        uiRoot.AddComponent(Type.GetType("Main, Game", true));
        return uiRoot;
    }

    // The scene's values of a component's public object fields: the node of the field's name below it.
    private static void BindFields(Component component)
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Transform node = Find(component.transform, field.Name);
            if (node == null)
            {
                continue;
            }
            if (field.FieldType == typeof(GameObject))
            {
                field.SetValue(component, node.gameObject);
            }
            else if (typeof(Component).IsAssignableFrom(field.FieldType))
            {
                field.SetValue(component, node.GetComponent(field.FieldType));
            }
        }
    }

    private static Transform Find(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            Transform found = child.name == name ? child : Find(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }

    private static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent.transform, false);
        return go;
    }
}
