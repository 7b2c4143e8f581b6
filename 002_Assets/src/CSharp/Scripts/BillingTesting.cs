/*
 * Simulates purchases. buyProduct, run as a coroutine, waits three seconds and then credits the
 * item. The two known hint IDs add 2 or 5 to the count saved under PlayerPrefs key "h", send the
 * new total to HintsPurchase and tell AdController to disable ads. Any other ID changes nothing.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class BillingTesting : MonoBehaviour
{
    public virtual void Start()
    {
    }

    public virtual IEnumerator buyProduct(string item)
    {
        yield return new WaitForSeconds(3f);
        successfullPurchase(item);
    }

    public virtual void successfullPurchase(string item)
    {
        int num = 0;
        if (item == "com.dormeza.escapecruise.2hints")
        {
            num = 2;
        }
        if (item == "com.dormeza.escapecruise.5hints")
        {
            num = 5;
        }
        if (num > 0)
        {
            if (PlayerPrefs.HasKey("h"))
            {
                // For example, 3 stored hints plus a 5-hint purchase saves 8, and 8 is the value
                // sent to updateHints.
                num += PlayerPrefs.GetInt("h");
            }
            PlayerPrefs.SetInt("h", num);
            PlayerPrefs.Save();
            UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("HintsPurchase");
            if (gameObject != null)
            {
                gameObject.SendMessage("updateHints", num);
            }
            else
            {
                Debug.Log("BILLING: No HintsGUI found!");
            }
            UnityEngine.GameObject.Find("AdController").SendMessage("disableAds");
        }
    }

    public virtual void Main()
    {
    }
}
