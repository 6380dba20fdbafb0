/*
 * Attaches tap handlers to a GameObject through its EventTrigger, with one debounce window shared
 * by every handler not marked repeatable.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// オブジェクトにタップのイベントを登録する
/// </summary>
public class ClickEvent
{
    /// <summary>
    /// 連打防止の間隔（秒）。isRepeatがfalseのイベントは、前のタップからこの間隔内なら無視する
    /// </summary>
    private const float interval = 0.3f;

    private static float lastTapTime = -1f;

    public static void SetOnClickEvent(GameObject obj, Action action, bool isRepeat = false)
    {
        AddEvent(obj, EventTriggerType.PointerClick, action, isRepeat);
    }

    public static void SetOnPressEvent(GameObject obj, Action action, bool isRepeat = false)
    {
        AddEvent(obj, EventTriggerType.PointerDown, action, isRepeat);
    }

    public static void SetOnReleaseEvent(GameObject obj, Action action, bool isRepeat = false)
    {
        AddEvent(obj, EventTriggerType.PointerUp, action, isRepeat);
    }

    private static void AddEvent(GameObject obj, EventTriggerType type, Action action, bool isRepeat)
    {
        // An existing EventTrigger is reused, so entries stack; two non-repeat entries fired by
        // one tap do not both run, because the first sets lastTapTime and the second then sees a
        // gap of 0.
        EventTrigger trigger = obj.GetComponent<EventTrigger>();
        if (trigger == null)
        {
            trigger = obj.AddComponent<EventTrigger>();
        }
        EventTrigger.Entry entry = new EventTrigger.Entry();
        entry.eventID = type;
        entry.callback.AddListener((x) =>
        {
            if (!isRepeat)
            {
                // Example: taps at 1.0 and 1.2 give a gap of 0.2 < 0.3, so the second is dropped
                // without moving lastTapTime, and a tap at 1.35 then passes; starting at -1 lets a
                // tap at time 0 pass.
                if (Time.time - lastTapTime < interval)
                {
                    return;
                }
                lastTapTime = Time.time;
            }
            action();
        });
        trigger.triggers.Add(entry);
    }
}
