/*
 * Advances the tutorial at two points: a drag over a selected object while step 4 is active and
 * the camera faces a set yaw range, and 1.5 seconds after the item "FSKey1" is used. setTutorial
 * stores the step in GameFunctions, saves it under "Tutorial" and forwards it to the "!_GUI" and
 * "!_Main" objects. After each step change the info pop-up opens with the text for that step.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class TutorialDrag : UnityEngine.MonoBehaviour
{
    private UnityEngine.Transform MainCamera;

    private System.Collections.Hashtable param;
    
    public virtual void Start()
    {
        MainCamera = UnityEngine.Camera.mainCamera.transform;
    }
    
    public virtual void OnDragMain(DragGesture gesture)
    {
        // Only drags that hit an object count, and a tutorial value of -1 or below skips every
        // check.
        if ((gesture.Selection != null 
                    && (GameFunctions.tutorial > -1)))
        {
            float cam = MainCamera.eulerAngles.y;
            // Yaw must lie strictly between 235 and 270 degrees; 240 passes, 270 does not.
            if ((GameFunctions.tutorial == 4 
                        && ((cam > 235) 
                        && (cam < 270))))
            {
                this.setTutorial(5);
                param = new Boo.Lang.Hash();
                param.Add("Header", "Tutorial (5/9)");
                param.Add("Info", I2.Loc.LocalizationManager.GetTermTranslation("TUT_5"));
                UnityEngine.GameObject.Find("Panel-RequesterInfoOK").SendMessage("open", param);
            }
        }
    }

    public virtual void setTutorial(int id)
    {
        GameFunctions.tutorial = id;
        UnityEngine.PlayerPrefs.SetInt("Tutorial", id);
        UnityEngine.GameObject.Find("!_GUI").SendMessage("setTut", id);
        UnityEngine.GameObject.Find("!_Main").SendMessage("setTut", id);
    }

    public virtual System.Collections.IEnumerator inventoryItemUsed(string name)
    {
        UnityEngine.Debug.Log("inventoryItemUsed: " + name);
        if ((name == "FSKey1"))
        {
            // Runs as a coroutine, so the step changes 1.5 seconds after the item is used; the
            // current step is not checked first.
            yield return new UnityEngine.WaitForSeconds(1.5f);
            this.setTutorial(7);
            param = new Boo.Lang.Hash();
            param.Add("Header", "Tutorial (7/9)");
            param.Add("Info", I2.Loc.LocalizationManager.GetTermTranslation("TUT_7"));
            UnityEngine.GameObject.Find("Panel-RequesterInfoOK").SendMessage("open", param);
        }
    }
}
