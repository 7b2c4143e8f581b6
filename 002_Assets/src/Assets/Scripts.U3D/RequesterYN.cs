/*
 * Shows a yes/no pop-up with an optional header and an info text, then reports the answer to the
 * caller as a boolean via SendMessage. open stores the callback target, activates the panel and
 * scales it in. Either button sends its answer and starts the closing tween, whose completion
 * hides the panel.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class RequesterYN : UnityEngine.MonoBehaviour
{
    private UnityEngine.GameObject returnGO;

    private string returnFunc = string.Empty;

    public UnityEngine.GameObject requesterGO;
    
    public UILabel headerText;
    
    public UILabel infoText;
    
    public virtual void Start()
    {
    }
    
    public virtual void open(System.Collections.Hashtable @params)
    {
        // The header keeps its previous text when no "Header" entry is given.
        if (!RuntimeServices.EqualityOperator(@params["Header"], null))
        {
            headerText.text = ((string)(RuntimeServices.Coerce(@params["Header"], typeof(string))));
        }
        infoText.text = ((string)(RuntimeServices.Coerce(@params["Info"], typeof(string))));
        returnGO = ((UnityEngine.GameObject)(RuntimeServices.Coerce(@params["Go"], typeof(UnityEngine.GameObject))));
        returnFunc = ((string)(RuntimeServices.Coerce(@params["Func"], typeof(string))));
        requesterGO.SetActive(true);
        this.gameObject.transform.localScale = new UnityEngine.Vector3(0.1f, 0.1f, 0.1f);
        Boo.Lang.Hash itweenParams = new Boo.Lang.Hash();
        itweenParams.Add("scale", (new UnityEngine.Vector3(1.0f, 1.0f, 1.0f)));
        itweenParams.Add("time", (0.6f));
        itweenParams.Add("islocal", true);
        itweenParams.Add("easetype", "easeOutBack");
        iTween.ScaleTo(this.gameObject, itweenParams);
    }
    
    public virtual void buttonYesPressed()
    {
        // The callback is skipped when no target or method name was supplied; the panel still
        // closes.
        if (((returnGO != null) 
                    && (returnFunc != string.Empty)))
        {
            returnGO.SendMessage(returnFunc, true);
        }
        closeRequester();
    }
    
    public virtual void buttonNoPressed()
    {
        if (((returnGO != null) 
                    && (returnFunc != string.Empty)))
        {
            // false for the No button, true for Yes.
            returnGO.SendMessage(returnFunc, false);
        }
        closeRequester();
    }
    
    public virtual void closeRequester()
    {
        Boo.Lang.Hash itweenParams = new Boo.Lang.Hash();
        itweenParams.Add("scale", (new UnityEngine.Vector3(0.1f, 0.1f, 0.1f)));
        itweenParams.Add("time", (0.3f));
        itweenParams.Add("islocal", true);
        itweenParams.Add("easetype", "easeInQuad");
        // endCloseRequester runs on this object once the 0.3 second shrink ends.
        itweenParams.Add("oncompletetarget", this.gameObject);
        itweenParams.Add("oncomplete", "endCloseRequester");
        iTween.ScaleTo(this.gameObject, itweenParams);
    }
    
    public virtual void endCloseRequester()
    {
        requesterGO.SetActive(false);
    }
}
