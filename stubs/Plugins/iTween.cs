// Stand-in for iTween (plain): moves and scales an object linearly over the time given, then sends
// its oncomplete message.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum LoopType { none }

    public enum EaseType { linear }

    private bool isScale;
    private bool isLocal;
    private Vector3 from;
    private Vector3 to;
    private float time;
    private float elapsed;
    private string oncomplete;

    public static void MoveTo(GameObject target, Hashtable args)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.isLocal = args.ContainsKey("islocal") && (bool)args["islocal"];
        tween.from = tween.isLocal ? target.transform.localPosition : target.transform.position;
        tween.to = tween.from;
        // Only x and y are read, so a z argument is ignored, whereas iTween moves z too.
        if (args.ContainsKey("x")) tween.to.x = Convert.ToSingle(args["x"]);
        if (args.ContainsKey("y")) tween.to.y = Convert.ToSingle(args["y"]);
        tween.time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
        tween.oncomplete = args["oncomplete"] as string;
    }

    public static void ScaleTo(GameObject target, Vector3 scale, float time)
    {
        iTween tween = target.AddComponent<iTween>();
        tween.isScale = true;
        tween.from = target.transform.localScale;
        tween.to = scale;
        tween.time = time;
    }

    void Update()
    {
        elapsed += Time.deltaTime;
        // Motion is always linear, whereas iTween honours easetype and defaults to easeOutExpo.
        Vector3 now = Vector3.Lerp(from, to, time > 0f ? elapsed / time : 1f);
        if (isScale) transform.localScale = now;
        else if (isLocal) transform.localPosition = now;
        else transform.position = now;
        if (elapsed < time) return;
        Destroy(this);
        if (oncomplete != null) gameObject.SendMessage(oncomplete);
    }
}
