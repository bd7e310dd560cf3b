// Stand-in for NGUI (plain): widgets keep what the scripts set; a progress bar runs its onChange
// handlers when its value is set, as a drag does.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = new Color(1f, 1f, 1f, 1f);
    public int width;
    public int height;

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }
}

public class UILabel : UIWidget
{
    public string text = string.Empty;
}

public class UISprite : UIWidget
{
    public string spriteName = string.Empty;
}

public class UITexture : UIWidget
{
    public Texture2D mainTexture;
}

public class UIInput : MonoBehaviour
{
    public string value = string.Empty;
}

public class EventDelegate
{
    public delegate void Callback();

    private Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        // This stub adds the callback again even when the list already holds it, so it runs twice.
        // NGUI's Add returns the existing entry instead.
        EventDelegate d = new EventDelegate(callback);
        list.Add(d);
        return d;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.callback();
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
}

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private float valueField;

    public float value
    {
        get { return valueField; }
        set
        {
            valueField = Mathf.Clamp01(value);
            UIProgressBar before = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = before;
        }
    }
}

public class UIScrollBar : UIProgressBar
{
}

public class UIScrollView : MonoBehaviour
{
}

public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;
}

public class UICamera : MonoBehaviour
{
    // The object last pressed.
    public static GameObject selectedObject;
}
