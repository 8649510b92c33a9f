/*
 * Config loader contract; LoadData reports when it is done through a bool-and-string callback.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;

interface IConfig
{
    void LoadData(Action<bool, string> LoadComplete);
}
