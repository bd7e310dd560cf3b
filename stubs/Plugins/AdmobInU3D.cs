// Stand-in for the AdMob banner (an ad service is not rebuilt): records whether the banner shows.
using UnityEngine;

public class AdmobInU3D : MonoBehaviour
{
    public static AdmobInU3D instance;
    public bool isShowing;

    void Awake()
    {
        instance = this;
    }

    public void show_myself()
    {
        isShowing = true;
    }

    public void hide_myself()
    {
        isShowing = false;
    }
}
