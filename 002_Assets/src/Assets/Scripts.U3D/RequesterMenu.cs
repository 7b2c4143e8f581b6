/*
 * Shows a pop-up list of up to six choices built from a comma-separated "Menu" string and reports
 * the text of the picked entry back to a caller. open caches and resets the six item objects,
 * fills one slot per token, sizes the background from the token count, then scales the panel in.
 * Each button handler routes through menuItem, which sends the stored name by SendMessage and
 * starts the closing tween; the exit button sends an empty string instead. Start must run before
 * open, since it allocates the slot arrays.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class RequesterMenu : UnityEngine.MonoBehaviour
{
    private UnityEngine.GameObject returnGO;

    private string returnFunc = string.Empty;

    /// <summary>
    /// Parallel arrays indexed by slot: the item object, and the text sent back when that slot is
    /// pressed.
    /// </summary>
    private UnityEngine.GameObject[] menuGO;

    private string[] menuNames;
    
    public UnityEngine.GameObject requesterGO;
    
    public UILabel headerText;
    
    public virtual void Start()
    {
        menuGO = new UnityEngine.GameObject[6];
        menuNames = new string[6];
    }
    
    public virtual void open(System.Collections.Hashtable @params)
    {
        if (!RuntimeServices.EqualityOperator(@params["Header"], null))
        {
            headerText.text = ((string)(RuntimeServices.Coerce(@params["Header"], typeof(string))));
        }
        returnGO = ((UnityEngine.GameObject)(RuntimeServices.Coerce(@params["Go"], typeof(UnityEngine.GameObject))));
        returnFunc = ((string)(RuntimeServices.Coerce(@params["Func"], typeof(string))));
        string menu = ((string)(RuntimeServices.Coerce(@params["Menu"], typeof(string))));
        int menuCount = 0;
        string[] tokens = menu.Split(new char[] {
                    ','});
        requesterGO.SetActive(true);
        menuCount = 0;
        for (; (menuCount < 6); menuCount++)
        {
            if ((menuGO[menuCount] == null))
            {
                // Looked up by name once, on the first open, and reused afterwards; the items are
                // named by their index under MenuItems.
                menuGO[menuCount] = UnityEngine.GameObject.Find("RequesterMenu/MenuItems/" + menuCount);
            }
            // Every slot is hidden and cleared first, so entries from an earlier, longer menu do
            // not remain.
            menuGO[menuCount].SetActive(false);
            menuNames[menuCount] = string.Empty;
        }
        for (menuCount = 0; (menuCount 
                    < Extensions.get_length(tokens)); menuCount++)
        {
            // Token i fills slot i; for "Load,Save,Quit" slots 0 to 2 are shown and slots 3 to 5
            // stay hidden.
            menuNames[menuCount] = tokens[menuCount];
            menuGO[menuCount].SetActive(true);
            ((UILabel)(menuGO[menuCount].GetComponentInChildren(typeof(UILabel)))).text = tokens[menuCount];
        }
        UnityEngine.GameObject spriteBG = UnityEngine.GameObject.Find("RequesterMenu/Sprite-BG");
        if ((!RuntimeServices.EqualityOperator(@params["Width"], null) && !(spriteBG == null)))
        {
            ((UISprite)(spriteBG.GetComponent(typeof(UISprite)))).width = RuntimeServices.UnboxInt32(@params["Width"]);
        }
        // Height grows by 60 per entry from a base of 200 for two entries: 4 entries give 200 +
        // 60*2 = 320, and a single entry gives 140.
        int h = (200 + (60 * (tokens.Length - 2)));
        if ((spriteBG != null))
        {
            ((UISprite)(spriteBG.GetComponent(typeof(UISprite)))).height = h;
        }
        this.gameObject.transform.localScale = new UnityEngine.Vector3(0.1f, 0.1f, 0.1f);
        Boo.Lang.Hash itweenParams = new Boo.Lang.Hash();
        itweenParams.Add("scale", (new UnityEngine.Vector3(1.0f, 1.0f, 1.0f)));
        itweenParams.Add("time", (0.6f));
        itweenParams.Add("islocal", true);
        itweenParams.Add("easetype", "easeOutBack");
        iTween.ScaleTo(this.gameObject, itweenParams);
    }
    
    public virtual void menu0Pressed()
    {
        this.menuItem(0);
    }

    public virtual void menu1Pressed()
    {
        this.menuItem(1);
    }

    public virtual void menu2Pressed()
    {
        this.menuItem(2);
    }

    public virtual void menu3Pressed()
    {
        this.menuItem(3);
    }

    public virtual void menu4Pressed()
    {
        this.menuItem(4);
    }

    public virtual void menu5Pressed()
    {
        this.menuItem(5);
    }
    
    public virtual void menuItem(int menu)
    {
        if (((returnGO != null) 
                    && (returnFunc != string.Empty)))
        {
            // The receiver gets the token text, not the slot index.
            returnGO.SendMessage(returnFunc, menuNames[menu]);
        }
        closeRequester();
    }
    
    public virtual void exitButtonPressed()
    {
        if (((returnGO != null) 
                    && (returnFunc != string.Empty)))
        {
            // An empty string tells the receiver that no entry was chosen.
            returnGO.SendMessage(returnFunc, string.Empty);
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
        itweenParams.Add("oncompletetarget", this.gameObject);
        itweenParams.Add("oncomplete", "endCloseRequester");
        iTween.ScaleTo(this.gameObject, itweenParams);
    }
    
    public virtual void endCloseRequester()
    {
        // Only hides the panel; open resets the scale itself before the next show.
        requesterGO.SetActive(false);
    }
}
