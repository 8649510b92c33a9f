/*
 * Adds nothing to EventTrigger, so it behaves just like the base trigger component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
public class ClickToClose : EventTrigger {
}
