/*
 * Shows a "coming soon" notice when clicked. It builds a localized header, a 700 by 400 size and
 * an info text, and sends them to the "open" method of the panel named Panel-RequesterInfoOK.
 */
using System.Collections;
using Boo.Lang;
using I2.Loc;
using System;
using UnityEngine;

[Serializable]
public class ComingSoon : MonoBehaviour
{
    public virtual void Cliked()
    {
        Hashtable hashtable = new Hashtable();
        hashtable.Add("Header", LocalizationManager.GetTermTranslation("MM_COMING_SOON"));
        hashtable.Add("Width", 700);
        hashtable.Add("Height", 400);
        // The info text is the MM_COMING_SOON_INFO term followed by the MM_MOREGAMES term in
        // single quotes.
        hashtable.Add("Info", LocalizationManager.GetTermTranslation("MM_COMING_SOON_INFO") + " '" + LocalizationManager.GetTermTranslation("MM_MOREGAMES") + "'");
        UnityEngine.GameObject.Find("Panel-RequesterInfoOK").SendMessage("open", hashtable);
    }
}
