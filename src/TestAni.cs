/*
 * Draws an on-screen text box and button; pressing the button parses the typed text as an integer
 * and passes it to wpManager.SwitchWeaponsByIndex.
 */
using UnityEngine;
using System;

public class TestAni : MonoBehaviour
{
    public string  aniStateName;
    public Animator animator;
    public  NavMeshAgent navMeshAgent;
    public   Transform  target;
    public  WeaponManager wpManager;
    public string Idle = "Idle";
    public string Reload = "Reload";
    public string Shoot = "Fire";
    public string TakeIn = "TakeIn";
    public string TakeOut = "TakeOut";
    public string LAIFU1 = "begin_load";
    public string LAIFU2 = "insert";
    public string LAIFU3 = "after_load";
    public float FireAnimationSpeed = 1f;
    public float TakeInOutSpeed = 1f;
    private string wpIndexStr=string.Empty;
    private void Start()
    {
        // Replaces any Inspector-assigned agent with the one on this GameObject.
        navMeshAgent = gameObject.GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;
 
    }


    private void  Update()
    {
    }

    void OnGUI()
    {
        
        // Storing the returned text back into the field keeps typed input between OnGUI calls.
        wpIndexStr = GUI.TextField(new Rect(30, 30, 100, 50),wpIndexStr);
        if (GUI.Button(new Rect(10, 100, 100, 100), "CW"))
        {
            // Empty or non-numeric text makes Convert.ToInt32 throw a FormatException.
            int index = Convert.ToInt32(wpIndexStr.Trim());
            wpManager.SwitchWeaponsByIndex(index);
		}
    }

}
