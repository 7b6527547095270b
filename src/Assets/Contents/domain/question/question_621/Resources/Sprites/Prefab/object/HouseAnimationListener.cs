/*
 * Passes the end of the house animation on as an OnHouseAnimationEnd message to the object tagged
 * quest_main.
 */
using UnityEngine;

public class HouseAnimationListener : MonoBehaviour
{
    public void OnAnimationStart(){
    }

    public void OnAnimationEnd(){
        GameObject _quest = GameObject.FindGameObjectWithTag("quest_main");
        _quest.SendMessage("OnHouseAnimationEnd",SendMessageOptions.DontRequireReceiver);
    }
}
