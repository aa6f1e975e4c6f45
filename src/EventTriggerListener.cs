using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Passes a pointer press on its object to onDown, with the pressed object.
/// </summary>
public class EventTriggerListener : MonoBehaviour, IPointerDownHandler
{
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate onDown;

    /// <summary>
    /// The object's listener, added on first use.
    /// </summary>
    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        if (listener == null)
        {
            listener = go.AddComponent<EventTriggerListener>();
        }
        return listener;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (onDown != null)
        {
            onDown(gameObject);
        }
    }
}
