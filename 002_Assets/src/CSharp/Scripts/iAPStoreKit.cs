/*
 * Sets up and runs in-app purchases. Start sizes the store arrays to the product count, waits half
 * a second, and reads the bundle ID from GameFunctions, making sure it ends in a dot. It then
 * prefixes each product ID with it and initializes Google billing unless isAmazonStore is set.
 * billingSupportedEvent queries the inventory, queryInventorySucceededEvent fills the arrays from
 * the returned SKUs, and setProductLabels passes the hint prices to GameFunctions. buyProduct
 * accepts only IDs already in myProducts, so purchases need the inventory answer first.
 * purchaseSuccess credits hints and can notify a configured object.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class StoreKit : MonoBehaviour
{
    /// <summary>
    /// After Start this ends in "." unless it is empty; it is the prefix for every product ID.
    /// </summary>
    private string bundleIdentifier = System.String.Empty;

    /// <summary>
    /// products is the product ids of consumables, or any other purchases you want to make.  Must be assigned in
    /// the inspector.
    /// </summary>
    public string[] products;
    /// <summary>
    /// Matched to products by index; Start only logs an error if the lengths differ.
    /// </summary>
    public bool[] isProductConsumable;

    // Android settings
    public string androidPublicKey = System.String.Empty;
    bool androidBillingSupported;
    public bool isAmazonStore;

    /// <summary>
    /// storeKit stuff
    /// </summary>
    int pos1;
    int pos2;

    /// <summary>
    /// These are filled by queryInventorySucceededEvent with index i matching products[i]. Until
    /// then their entries are null, so buyProduct finds no match.
    /// </summary>
    string[] myProducts;
    string[] myTitle;
    string[] myDescription;
    string[] myPrice;

    public UnityEngine.GameObject purchaseSuccessfullObject;  // game object which will receive message for purchaseSuccessfull like hints
    public string purchaseSuccessfullFunc = System.String.Empty;             // and this is function. It must have parameter string.
    /// <summary>
    /// Holds the full ID of the latest request. purchaseSuccess reads it when the store callback
    /// runs, so a new buy before that callback replaces it.
    /// </summary>
    string purchaseItem = System.String.Empty;

    public virtual System.Collections.IEnumerator Start()
    {
        if (isProductConsumable.Length != products.Length)
        {
            Debug.LogError("StoreKit: Du har IKKE satt consumable settings for produktene!");
        }

        if ((androidPublicKey != string.Empty) && (isAmazonStore==false))
        {
            IAP.init(androidPublicKey);
        }

        myProducts = new string[products.Length];
        myTitle = new string[products.Length];
        myDescription = new string[products.Length];
        myPrice = new string[products.Length];

        // The bundle ID is read only after this delay, so products stay unprefixed for the first
        // half second.
        yield return new WaitForSeconds(0.5f);
        bundleIdentifier = ((GameFunctions) UnityEngine.GameObject.Find("GameFunctions").GetComponent(typeof(GameFunctions))).bundleIdentifier;
        if (bundleIdentifier == string.Empty)
        {
            Debug.LogError("StoreKit: Set budleIdentifier i GameFunctions");
            // With an empty ID the loop below leaves every product unchanged, since a zero-length
            // prefix always matches.
            UnityEngine.Debug.Break();
        }
        else
        {
            if (bundleIdentifier.Substring(bundleIdentifier.Length - 1) != ".")
            {
                bundleIdentifier = bundleIdentifier + ".";
            }
        }

        // For example, with bundle "a.b.game." the 6-character "2hints" is shorter than the
        // 9-character prefix and becomes "a.b.game.2hints", while an ID that already starts with
        // the prefix is kept as it is.
        for (int i = 0; i < products.Length; i++)
        {
            if (products[i].Length < bundleIdentifier.Length)
            {
                products[i] = bundleIdentifier + products[i];
            }
            else if (products[i].Substring(0, bundleIdentifier.Length) != bundleIdentifier)
            {
                products[i] = bundleIdentifier + products[i];
            }
        }

        if (!isAmazonStore)
        {
            GoogleIAB.init(androidPublicKey);
            Debug.Log("Android IAP ='Google'");
        }
        else
        {
            Debug.Log("Android IAP ='AMAZON'");
        }
    }

    /// <summary>
    /// Handlers are attached only when not on the Amazon store, so isAmazonStore must not change
    /// between OnEnable and OnDisable or they stay attached.
    /// </summary>
    public virtual void OnEnable()
    {
        
        if (!isAmazonStore)
        {
            GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
        }
    }

    public virtual void OnDisable()
    {
        
        if (!isAmazonStore)
        {
            GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
            GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
            GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
        }
    }


    public virtual void buyProduct(string productName)
    {
        bool isInStore = false;
        bool isProductSettingOk = true;
        // For example, "a.b.5hints" is cut to "5hints" before prefixing. A dot at index 0 or 1 is
        // kept, so "x.5hints" becomes the bundle ID plus "x.5hints".
        int posDot = productName.LastIndexOf(".");
        if (posDot>1)
        {
            productName = productName.Substring(posDot+1);
        }

        purchaseItem = bundleIdentifier + productName;

        Debug.Log("StoreKit: Request for purchase of product=" + purchaseItem);

        // The loop does not stop at the first match, so any matching entry marked nonconsumable
        // sends the purchase down the nonconsumable path.
        for (int i = 0; i < myProducts.Length; i++)
        {
            if (purchaseItem == myProducts[i])
            {
                isInStore = true;
                if (!isProductConsumable[i])  // one product is nonconumable
                {
                    isProductSettingOk = false;
                }
            }
        }


        if (isInStore)
        {
            if (isProductSettingOk)
            {
                // On the Amazon store a consumable item reaches no purchase call.
                if (!isAmazonStore)
                    IAP.purchaseConsumableProduct(purchaseItem, delegate(bool didSucceed)
                    {
                        Debug.Log("purchasing product " + purchaseItem + " result: " + didSucceed);
                        if (didSucceed)
                        {
                            purchaseSuccess();
                        }
                    });
				
            }
            else
            {
				IAP.purchaseNonconsumableProduct(purchaseItem, delegate(bool didSucceed)
				{
					Debug.Log("purchasing product " + purchaseItem + " result: " + didSucceed);
					if (didSucceed)
					{
						purchaseSuccess();
					}
				});
            }
        }
        else
        {
            Debug.LogWarning("StoreKit: Requested item does not exist!");
        }
    }

    public virtual void purchaseSuccess()
    {
        int num = 0;
        string skuId = purchaseItem;

        // This repeats the cut from buyProduct to get back the short names "2hints" or "5hints".
        int posDot = skuId.LastIndexOf(".");
        if (posDot>1)
        {
            skuId = skuId.Substring(posDot+1);
        }

        if (skuId == "2hints")
        {
            num = 2;
        }
        if (skuId == "5hints")
        {
            num = 5;
        }
        if (num > 0)
        {
            if (PlayerPrefs.HasKey("h"))
            {
                // For example, 1 saved hint plus "5hints" saves and sends 6.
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
                Debug.Log("BILLING: No HintsPurchase GO found!");
            }
        }
        // This runs for every successful purchase, hint or not, and the receiver gets the full
        // product ID.
        if ((purchaseSuccessfullObject != null) && (purchaseSuccessfullFunc != string.Empty))
        {
            purchaseSuccessfullObject.SendMessage(purchaseSuccessfullFunc, purchaseItem);
        }
    }

    public virtual void showAlert(string header, string msg)
    {
        if (header == string.Empty)
        {
            header = "NOTE";
        }
    }

    /// <summary>
    /// Matches each fetched ID against the bundle ID plus "2hints" or "5hints" and copies its price
    /// into the static GameFunctions fields. It then asks GameFunctions to refresh its labels.
    /// </summary>
    public virtual void setProductLabels()
    {
        for (int i = 0; i < myProducts.Length; i++)
        {
            Debug.Log("Labelcheck: myProducts=" + myProducts[i] + " , Price=" + myPrice[i]);

            if (myProducts[i] == (bundleIdentifier + "2hints"))
            {
                GameFunctions.price2Hints = myPrice[i];
            }
            if (myProducts[i] == (bundleIdentifier + "5hints"))
            {
                GameFunctions.price5Hints = myPrice[i];
            }
        }

        UnityEngine.GameObject gameObject = UnityEngine.GameObject.Find("GameFunctions");
        if (gameObject != null)
        {
            gameObject.SendMessage("setPriceLabels");
        }
    }

    /// <summary>
    /// Index i is used for both products and productList, so the returned list must be at least as
    /// long as products and in the same order.
    /// </summary>
    public virtual void queryInventorySucceededEvent(System.Collections.Generic.List<GooglePurchase> purchases, System.Collections.Generic.List<GoogleSkuInfo> productList)
    {
        int i;
        i = default(int);
        int j;
        j = default(int);
        string priceString = null;
        int ch;
        ch = default(int);

        for (i = 0; i < products.Length; i++)
        {
            priceString = productList[i].price.ToString();

            for (j = 0; j < priceString.Length; j++)
            {
                ch = priceString[j];
                if (ch == 160)   // C2A0 - Hmmm.. Google IAB bug. Problems to parse 0xC2A0. Constraint the result with the following line.
                {
                    // myPrice entries start as null, and adding a string to null gives just that
                    // string, so the first price is built from nothing.
                    myPrice[i] = myPrice[i] + " ";
                }
                else
                {
                    myPrice[i] = myPrice[i] + priceString[j];
                }
            }

            myProducts[i] = productList[i].productId.ToString();
            myTitle[i] = productList[i].title.ToString();
            myDescription[i] = productList[i].description.ToString();
            Debug.Log("Product: " + myProducts[i] + "\nTitle: " + myTitle[i] + "\nDescription: " + myDescription[i] + "\nCost: " + myPrice[i] + "\n\n");
        }

        // Labels are set only after all prices are filled.
        setProductLabels();
    }

    public virtual void billingSupportedEvent()
    {
        Debug.Log("StoreKit: Billing supported");
        // The query uses the prefixed IDs; its answer arrives in queryInventorySucceededEvent.
        GoogleIAB.queryInventory(products);
    }

    public virtual void billingNotSupportedEvent(string error)
    {
        Debug.Log("StoreKit: Billing NOT supported: " + error);
    }

    public virtual void Main()
    {
    }
}
