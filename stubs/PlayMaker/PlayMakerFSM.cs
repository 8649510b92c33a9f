// Part of the PlayMaker stand-in: the component that runs an FSM on its game object, read from assets/fsm/<object name>.txt.
using System;
using System.IO;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    // Not copied by Instantiate: a copy reads its own FSM from the definition.
    [NonSerialized] private Fsm m_fsm;
    [NonSerialized] private bool m_started;

    /// <summary>
    /// The FSM, read on first use from the definition named after the game object (without
    /// "(Clone)") under the assets' fsm folder (GAME_ASSETS, default &lt;program folder&gt;/assets).
    /// An object with no definition gets an FSM with no states.
    /// </summary>
    public Fsm Fsm
    {
        get
        {
            if (m_fsm == null || m_fsm.Owner != this)
            {
                string name = gameObject.name.Replace("(Clone)", string.Empty).Trim();
                m_fsm = new Fsm(this, name);
                string assets = Environment.GetEnvironmentVariable("GAME_ASSETS");
                if (string.IsNullOrEmpty(assets))
                {
                    assets = Path.Combine(AppContext.BaseDirectory, "assets");
                }
                string path = Path.Combine(assets, "fsm", name + ".txt");
                if (File.Exists(path))
                {
                    FsmLoader.Load(m_fsm, path);
                }
                else
                {
                    Debug.LogError("PlayMakerFSM: no FSM definition " + path);
                }
            }
            return m_fsm;
        }
    }

    public FsmVariables FsmVariables
    {
        get { return Fsm.Variables; }
    }

    public void SendEvent(string eventName)
    {
        Fsm.Event(eventName);
    }

    private void Awake()
    {
        m_fsm = Fsm;
    }

    private void Start()
    {
        m_started = true;
        Fsm.Start();
    }

    private void Update()
    {
        if (m_started)
        {
            Fsm.Update();
        }
    }

    private void OnEnable()
    {
        if (m_started && Fsm.RestartOnEnable)
        {
            Fsm.Start();
        }
    }

    private void OnDisable()
    {
        if (m_started && Fsm.RestartOnEnable)
        {
            Fsm.Stop();
        }
    }
}
