/*
 * Defeat panel in the wonderland: tapping its hot area closes this panel and then leaves the
 * dungeon through ui_wonder_main.ExitWonderland.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TDStruct;

class ui_wonderland_lose : BaseUIPanel
{
    #region widget

    [SerializeField]
    private Button b_hotArea;

    #endregion

    #region system

    public override void AddComponentEvents()
    {
        Utility.AddButtonEvent(b_hotArea, OnExitBtnClicked);
    }

    #endregion

    #region logic
    
    void OnExitBtnClicked()
    {
        LogHelper.Log("ui_wonderland_lose.OnExitBtnClicked()");
        GlobalFunction.ClosePanel("ui_wonderland_lose");
        // Runs after this panel closes itself, so ExitWonderland then closes the dungeon HUD and
        // returns to PVE.
        ui_wonder_main.ExitWonderland();
    }
    #endregion
}
