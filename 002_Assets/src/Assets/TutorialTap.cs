/*
 * Runs a nine-message tutorial whose stage lives in the static GameFunctions.tutorial, where 0
 * means not started and -1 means finished. Start restores the stage and opens the first message
 * when the stage is 0. OnTapMain moves the stage on when the expected object is tapped at the
 * expected stage, after a half-second pause. Every change goes through setTutorial, which tells
 * the "!_GUI" and "!_Main" objects and saves the stage in PlayerPrefs under "Tutorial", so
 * progress survives restarts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TutorialTap : MonoBehaviour {

    private Hashtable param;
    public GameObject arrows, hand;

    /// <summary>
    /// Waits one second, then re-sends the stored stage through setTutorial so the GUI and main
    /// objects receive it. Any stage other than 0, including one partway through, hides the arrows
    /// and hand here.
    /// </summary>
    public IEnumerator Start() {
        yield return new WaitForSeconds(1);
        setTutorial(GameFunctions.tutorial);

        //First use of this game or Tutorial Reset Code
        if(GameFunctions.tutorial == 0) {
            param = new Boo.Lang.Hash {{"Header", "Tutorial (1/9)"},{"Info", I2.Loc.LocalizationManager.GetTermTranslation("TUT_1")}};
            GameObject.Find("Panel-RequesterInfoOK").SendMessage("open", param);
            setTutorial(1);
        } else {
            arrows.SetActive(false);
            hand.SetActive(false);
        }
    }

    public IEnumerator OnTapMain(TapGesture gesture) {
        // Taps on nothing, and every tap once the stage is -1, are ignored.
        if(gesture.Selection != null && GameFunctions.tutorial > -1 ) {
            //First Arrow - Tap on TV Stand
            if(gesture.Selection.name == "ScaleTV" && GameFunctions.tutorial == 1) {
                yield return new WaitForSeconds(0.5f);
                param = new Boo.Lang.Hash {{"Header", "Tutorial (2/9)"}, {"Info", I2.Loc.LocalizationManager.GetTermTranslation("TUT_2")}};
                GameObject.Find("Panel-RequesterInfoOK").SendMessage("open", param);
                setTutorial(2);
            }

            //Second Arrow - Tap FSKey1
            if(gesture.Selection.name == "FSKey1" && GameFunctions.tutorial == 2) {
                yield return new WaitForSeconds(0.5f);
                param = new Boo.Lang.Hash {{"Header", "Tutorial (3/9)"}, {"Info", I2.Loc.LocalizationManager.GetTermTranslation("TUT_3")}};
                GameObject.Find("Panel-RequesterInfoOK").SendMessage("open", param);
                setTutorial(3);         
            } else if(gesture.Selection.name == "FSKey1" && GameFunctions.tutorial == 3) {
                yield return new WaitForSeconds(0.5f);
                param = new Boo.Lang.Hash {{"Header", "Tutorial (4/9)"}, {"Info", I2.Loc.LocalizationManager.GetTermTranslation("TUT_4")}};
                GameObject.Find("Panel-RequesterInfoOK").SendMessage("open", param);
                setTutorial(4);
            }

            //Third Arrow - Tap "ScaleBadDrawersR"
            if(gesture.Selection.name == "ScaleBadDrawersR" && GameFunctions.tutorial == 5) {
                yield return new WaitForSeconds(0.5f);
                // Along with the text, the panel receives this object and the method name
                // showHand.
                param = new Boo.Lang.Hash {{"Header", "Tutorial (6/9)"}, {"Info", I2.Loc.LocalizationManager.GetTermTranslation("TUT_6")}, {"Go",this.gameObject}, {"Func","showHand"}};
                GameObject.Find("Panel-RequesterInfoOK").SendMessage("open", param);
                setTutorial(6);
            }

            //Fourth Arrow - Tap "FSPassword5959"
            if(gesture.Selection.name == "FSPassword5959" && GameFunctions.tutorial == 7) {
                yield return new WaitForSeconds(0.5f);
                param = new Boo.Lang.Hash {{"Header", "Tutorial (8/9)"}, {"Info", I2.Loc.LocalizationManager.GetTermTranslation("TUT_8")}};
                GameObject.Find("Panel-RequesterInfoOK").SendMessage("open", param);
                setTutorial(8);
            } else if(gesture.Selection.name == "FSPassword5959" && GameFunctions.tutorial == 8) {
                yield return new WaitForSeconds(0.5f);
                param = new Boo.Lang.Hash {{"Header", "Tutorial (9/9)"}, {"Info", I2.Loc.LocalizationManager.GetTermTranslation("TUT_9")}};
                GameObject.Find("Panel-RequesterInfoOK").SendMessage("open", param);
                arrows.SetActive(false);
                // Once saved, stage -1 also makes later Start calls hide the arrows and hand.
                setTutorial(-1);
            }
        }
    }

    public void setTutorial(int id) {
        GameFunctions.tutorial = id;
        GameObject.Find("!_GUI").SendMessage("setTut", id);
        GameObject.Find("!_Main").SendMessage("setTut", id);
        PlayerPrefs.SetInt("Tutorial", id);
        PlayerPrefs.Save();
    }

    public IEnumerator showHand() {
        hand.SetActive(true);
        Vector3 pos = hand.transform.localPosition;
        pos.x = 0;
        pos.y = -30;
        hand.transform.localPosition = pos;
        // The target is the parent's local position negated, with y stretched by 1.3. For a parent
        // at (100, 50), the hand moves to (-100, -65) in local space.
        var x = -1 * hand.transform.parent.gameObject.transform.localPosition.x;
        var y = -1 * hand.transform.parent.gameObject.transform.localPosition.y * 1.3f;
        yield return new WaitForSeconds(0.5f);
        // When the 1.5-second move ends, iTween sends hideHand to this object, so the hand
        // disappears about 3 seconds after it starts moving.
        iTween.MoveTo(hand, new Boo.Lang.Hash {{"x", x}, {"y", y}, {"time", 1.5f},  {"islocal", true}, {"easetype", "easeInQuad"}, {"oncomplete", "hideHand"}, {"oncompletetarget", this.gameObject }});
    }

    public IEnumerator hideHand() {
        yield return new WaitForSeconds(1.5f);
        hand.SetActive(false);
    }
}
