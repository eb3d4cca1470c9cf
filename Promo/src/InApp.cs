// ReSharper disable once CheckNamespace

using System;
using System.Collections.Generic;
using Prime31;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wraps the Prime31 IAP API. ReCall connects and fetches product data, then forwards each product
/// to the StoreKitEventListener object. Purchase and restore results go to an action passed with
/// the call, or else to the one registered for the product, and optionally to a result dialog.
/// </summary>
public class InApp : Singleton<InApp>
{
    #region VAR

    public delegate void ShowDialog(bool didSucceed);
    /// <summary>
    /// Receives the product id and whether the purchase or restore succeeded.
    /// </summary>
    public delegate void PurchaseAction(string v, bool didSucceed);

    /// <summary>
    /// Passed as both id lists to requestProductData; ReCall also registers ZoombiRunCallBack for
    /// each of them.
    /// </summary>
    [SerializeField]
    private string[] crossProductIds = new string[]
    {
        "doz_1",
        "doz_2",
        "doz_3",
        "doz_4",
    };

    [SerializeField]
    private string androidKey;
    /// <summary>
    /// One action per product id; a later registration replaces an earlier one.
    /// </summary>
    private readonly Dictionary<string, PurchaseAction> purchaseEvent = new Dictionary<string, PurchaseAction>();
    private ShowDialog _showDialogCallback; //Manages the pop-up notification to the user about the purchase success\fail 

    private List<IAPProduct> products;
    private bool isStarted;
    /// <summary>
    /// True while a product request is waiting for its answer, so repeated ReCall calls do not init
    /// and query again until the response arrives.
    /// </summary>
    private bool isConnected;

    #endregion
    #region Unity Event

    public override void AfterInitInstance()
    {
    }

    void Start()
    {
        isStarted = true;
    }

    public void ReCall()
    {
        string publicKey = androidKey;


        if (!isConnected)
        {
            isConnected = true;

            //Connecting to the Google or Apple marketplace
            IAP.init(publicKey);

            //Query inventory test
            IAP.requestProductData(crossProductIds, crossProductIds, productList =>
            {
                // Cleared on response, so the next ReCall connects and queries again.
                isConnected = false;
                // Any exception while handling the response is swallowed, leaving products as it
                // was.
                try
                {
                    Debug.Log("Product list received");
                    Utils.logObject(productList);
                    Debug.Log("androidPurchasedItems list received");

                    if (productList != null)
                    {
                        //The method refreshes the list, so it need to sorted
                        productList.Sort(CompareListByName);

                        // The list is sorted by productId before it is copied, so the listener
                        // receives the items in a stable order.
                        products = new List<IAPProduct>(productList);
                        Debug.Log("Send products");
                        MyOnEnable();
                    }

                    Utils.logObject(IAP.androidPurchasedItems);

                }
                catch (Exception)
                {}
            });
        }

        // Registering every id with ZoombiRunCallBack overwrites any action added earlier for the
        // same id.
        foreach (var crossProductId in crossProductIds)
        {
                AddCallbackForPurchace(crossProductId, ZoombiRunCallBack);
        }
        gameObject.SetActive(true);

        // Sends the list from the previous response right away; on the first call products is
        // still null, so nothing is sent.
        MyOnEnable();
    }

    void MyOnEnable()
    {
        try
        {
            if (products != null)
            {
                foreach (var item in products)
                {
                    // A fixed store suffix is stripped from the title before it is sent.
                    ZoombiRunInAppRegister(item.productId, item.title.Replace(" (Zombie Run HD)", String.Empty),
                        item.description, item.price, item.currencyCode);
                }
            }
            else if (isStarted) { }
        }
        catch (Exception)
        { }
    }


    /// <summary>
    /// Orders products by productId using string.CompareTo; it is used only for the Sort in the
    /// response handler.
    /// </summary>
    static int CompareListByName(IAPProduct i1, IAPProduct i2)
    {
        return i1.productId.CompareTo(i2.productId);
    }

    void ZoombiRunInAppRegister(string Id, string Name, string Desc, string Price, string Currency)
    {

        try
        {
            // Five-element payload: id, name, description, price and a trailing newline element;
            // the currency code is not included.
            String[] elements = { Id, Name, Desc, Price, "\n" };
            Debug.Log("send data: " + Id + " " + Name+" "+Desc+" "+ Price);
            
            // If no StoreKitEventListener object exists, Find returns null and the resulting
            // exception is logged, not thrown.
            GameObject.Find("StoreKitEventListener").SendMessage("BuildList", elements);


        }
        catch (Exception e)
        {
            Debug.Log("ERROR: " + e.ToString());
        }

    }

    /// <summary>
    /// Turns a purchase result into a purchaseSuccessfulJc or purchaseFailedJc message to the
    /// listener, carrying the product id.
    /// </summary>
    void ZoombiRunCallBack(string v,bool isOk)
    {
       if(isOk)
          GameObject.Find("StoreKitEventListener").SendMessage("purchaseSuccessfulJc", v);
       else
          GameObject.Find("StoreKitEventListener").SendMessage("purchaseFailedJc", v);
    }

   /// <summary>
   /// The method is needed for manual testing
   /// </summary>
   /// <param name="text"></param>
   /// <param name="v"></param>
   private string EncryptOrDecrypt(string text, int v)
    {
        // Shifts each char by v: "ab" with v = 1 gives "bc", and applying v = -1 restores "ab".
        string encr = String.Empty;
        for (int i = 0; i < text.Length; i++)
            encr += (char)(((long)text[i]) + v);

        return encr;
    }
    #endregion Unity Event

    private void Awake()
    {
        InitInstance();
	}

	public void InitInApp(ShowDialog showDialogCallback)
	{        
        // Replaces any earlier dialog callback; with none set, ShowPopUp does nothing.
        _showDialogCallback = showDialogCallback;        
	}

    public void AddCallbackForPurchace(string productId,PurchaseAction PurchaseAction)
    {
        if (!purchaseEvent.ContainsKey(productId))
        {
            purchaseEvent.Add(productId, PurchaseAction);
        }
        else purchaseEvent[productId] = PurchaseAction;
    }

    public void PurchaceConsumable(string productId, PurchaseAction purchaseAction = null, bool isShowDialog = true)
	{
        // The lambda runs when the store reports the result; the action runs before the dialog,
        // and the dialog is skipped when isShowDialog is false.
        IAP.purchaseConsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (!didSucceed)
                Debug.Log("purchase error: " + error);

            // An explicit purchaseAction takes precedence over the one registered for productId.
            OnMakePurchase(productId, didSucceed, purchaseAction);
            if (isShowDialog)
                ShowPopUp(didSucceed);
        });
    }

    /// <summary>
    /// Const the product ID can be accesed in safe way
    /// </summary>
    public void PurchaceNonConsumable(string productId, PurchaseAction purchaseAction = null, bool isShowDialog = true)
    {
        IAP.purchaseNonconsumableProduct(productId, (didSucceed, error) =>
        {
            Debug.Log("purchasing product " + productId + " result: " + didSucceed);
            if (!didSucceed)
                Debug.Log("purchase error: " + error);

            OnMakePurchase(productId, didSucceed, purchaseAction);
            if (isShowDialog)
                ShowPopUp(didSucceed);
        });
    }

    public void Restore()
    {
         //Only for AndroidRestore from the local list of non consumed purchases
        var isRestored = false;
        // Each Android purchase known locally is replayed as a success through its registered
        // action.
        foreach (var androidPurchasedItem in IAP.androidPurchasedItems)
        {
            OnMakePurchase(androidPurchasedItem.productId, true);
            isRestored = true;
        }

        //Only for iOS restore for the purchase hystory
        IAP.restoreCompletedTransactions(delegate(string productId)
        {
            // Each restored product runs its registered action and shows its own success dialog.
            OnMakePurchase(productId, true);
            isRestored = true;
            ShowPopUp(true);
        });

        // Runs right after the Android loop and the restore request; it reports true if any
        // Android item was found, or if a restore callback already ran before this line.
        ShowPopUp(isRestored);
	}

    private void OnMakePurchase(string productID, bool didSucceed, PurchaseAction purchaseAction = null)
    {
        // With no action passed and none registered for productID, the result is dropped.
        if (purchaseAction == null)
        {
            if (purchaseEvent.TryGetValue(productID, out purchaseAction))
            {
                purchaseAction(productID, didSucceed);
            }
        }
        else
        {
            purchaseAction(productID, didSucceed);
        }
    }

    private void ShowPopUp(bool isRestored)
    {
        if (_showDialogCallback != null)
        {
            _showDialogCallback(isRestored);
        }
    }
}
