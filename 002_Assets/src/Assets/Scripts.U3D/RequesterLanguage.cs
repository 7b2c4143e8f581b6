/*
 * Shows a pop-up for choosing the interface language, scaling it in with a tween and out again
 * once a choice is made. Each language method passes a flag sprite name, a native label and an
 * English language name to setLanguage. setLanguage switches the localization, updates the
 * language button, saves the lowercase code under "Lang" and notifies the caller set by open. On
 * the first scene a saved code is replayed through SendMessage, so the code also serves as a
 * method name.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class RequesterLanguage : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Target and method name for the result callback, taken from the "Go" and "Func" entries
    /// passed to open.
    /// </summary>
    private UnityEngine.GameObject returnGO;

    private string returnFunc = string.Empty;
    
    public UnityEngine.GameObject requesterGO;
    
    public UILabel headerText;
    
    public UnityEngine.GameObject languageButtonGO;
    
    public UISprite languageButtonFlag;
    
    public UILabel languageButtonLabel;
    
    public virtual void Start()
    {
        // Restores the saved choice only in the scene at build index 0; for example a stored "de"
        // invokes de() on this object, which also runs the close tween.
        if ((UnityEngine.Application.loadedLevel == 0 && UnityEngine.PlayerPrefs.HasKey("Lang")))
        {
            this.gameObject.SendMessage(UnityEngine.PlayerPrefs.GetString("Lang"));
        }
    }
    
    public virtual void open(System.Collections.Hashtable @params)
    {
        // Hidden while the requester is open; endCloseRequester shows it again.
        languageButtonGO.SetActive(false);
        if (!RuntimeServices.EqualityOperator(@params["Header"], null))
        {
            headerText.text = ((string)(RuntimeServices.Coerce(@params["Header"], typeof(string))));
        }
        returnGO = ((UnityEngine.GameObject)(RuntimeServices.Coerce(@params["Go"], typeof(UnityEngine.GameObject))));
        returnFunc = ((string)(RuntimeServices.Coerce(@params["Func"], typeof(string))));
        requesterGO.SetActive(true);
        UnityEngine.GameObject spriteBG = UnityEngine.GameObject.Find("RequesterLanguage/Sprite-BG");
        // Width and Height are optional and are applied only when the background sprite is found
        // under that hierarchy path.
        if ((!RuntimeServices.EqualityOperator(@params["Width"], null) && !(spriteBG == null)))
        {
            ((UISprite)(spriteBG.GetComponent(typeof(UISprite)))).width = RuntimeServices.UnboxInt32(@params["Width"]);
        }
        if ((!RuntimeServices.EqualityOperator(@params["Height"], null) && !(spriteBG == null)))
        {
            ((UISprite)(spriteBG.GetComponent(typeof(UISprite)))).height = RuntimeServices.UnboxInt32(@params["Height"]);
        }
        // Starts at a tenth of full size and grows to 1 over 0.6 seconds, overshooting slightly
        // with easeOutBack.
        this.gameObject.transform.localScale = new UnityEngine.Vector3(0.1f, 0.1f, 0.1f);
        Boo.Lang.Hash itweenParams = new Boo.Lang.Hash();
        itweenParams.Add("scale", (new UnityEngine.Vector3(1.0f, 1.0f, 1.0f)));
        itweenParams.Add("time", (0.6f));
        itweenParams.Add("islocal", true);
        itweenParams.Add("easetype", "easeOutBack");
        iTween.ScaleTo(this.gameObject, itweenParams);
    }
    
    public virtual void en()
    {
        setLanguage("EN", "English", "English");
    }

    public virtual void de()
    {
        setLanguage("DE", "Deutsch", "German");
    }

    public virtual void fr()
    {
        setLanguage("FR", "Français", "French");
    }

    public virtual void es()
    {
        setLanguage("ES", "Español", "Spanish");
    }

    public virtual void it()
    {
        setLanguage("IT", "Italiano", "Italian");
    }

    public virtual void no()
    {
        setLanguage("NO", "Norsk", "Norwegian");
    }

    public virtual void se()
    {
        setLanguage("SE", "Svenska", "Swedish");
    }

    public virtual void dk()
    {
        setLanguage("DK", "Dansk", "Danish");
    }

    public virtual void setLanguage(string sp, string lbl, string lang)
    {
        // lang must match a language name known to the localization manager; sp is both the flag
        // sprite name and, lowercased, the key saved for Start to read back.
        I2.Loc.LocalizationManager.CurrentLanguage = lang;
        languageButtonFlag.spriteName = sp;
        languageButtonLabel.text = lbl;
        UnityEngine.PlayerPrefs.SetString("Lang", sp.ToLower());
        UnityEngine.PlayerPrefs.Save();
        if (((returnGO != null) 
                    && (returnFunc != string.Empty)))
        {
            // The caller receives the English language name, e.g. "German", not the code.
            returnGO.SendMessage(returnFunc, lang);
        }
        closeRequester();
    }
    
    public virtual void languageButton()
    {
        // Only a localized header is passed, so the Go, Func and size entries are absent from the
        // table.
        Boo.Lang.Hash @params = new Boo.Lang.Hash();
        @params.Add("Header", (I2.Loc.LocalizationManager.GetTermTranslation("LANGUAGE")));
        open(@params);
    }
    
    public virtual void closeRequester()
    {
        Boo.Lang.Hash itweenParams = new Boo.Lang.Hash();
        itweenParams.Add("scale", (new UnityEngine.Vector3(0.1f, 0.1f, 0.1f)));
        itweenParams.Add("time", (0.3f));
        itweenParams.Add("islocal", true);
        itweenParams.Add("easetype", "easeInQuad");
        // When the 0.3 second shrink finishes, iTween calls endCloseRequester on this object.
        itweenParams.Add("oncompletetarget", this.gameObject);
        itweenParams.Add("oncomplete", "endCloseRequester");
        iTween.ScaleTo(this.gameObject, itweenParams);
    }
    
    public virtual void endCloseRequester()
    {
        requesterGO.SetActive(false);
        // Restores full scale, which the closing tween left at 0.1, and shows the button that open
        // hid.
        this.gameObject.transform.localScale = new UnityEngine.Vector3(1.0f, 1.0f, 1.0f);
        languageButtonGO.SetActive(true);
    }
}
