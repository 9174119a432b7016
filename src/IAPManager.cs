using UnityEngine;
using UnityEngine.Purchasing;
using System.Linq;
using System.Collections;
using System;
using UnityEngine.UI;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Unity IAP listener. It also keeps the purchase flag and session counters in PlayerPrefs.
/// </summary>
public class IAPManager : MonoBehaviour, IStoreListener {

	/// <summary>
	/// The instance.
	/// </summary>
	private static IAPManager instance;

	//Playerprefs Const Strings
	private const string PURCHASED_PACKET = "PURCHASED_PACKET";
	/// <summary>
	/// The stored key differs from the constant's name. Saved counts are read under this string, so
	/// changing it loses them.
	/// </summary>
	private const string SESSIONS_BEFORE_ANY_PURCHASE = "SESSIONS_BEFORE_FIRST_PURCHASED";
	private const string SESSIONS_PLAYED = "SESSIONS_PLAYED";

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <value>The instance.</value>
	public static IAPManager Instance{ 
		get
		{
			return instance;
		}
	}

	//IAP STORE STATIC
	private static IStoreController m_StoreController;          // The Unity Purchasing system.
	private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.

	/// <summary>
	/// UI text for getting the server price strings for us to use.
	/// </summary>
	[SerializeField]
	Text Purchasing1, Purchasing2, Purchasing3;

	public bool gameStarted;

	/// <summary>
	/// Determines if user purchases our Large reward Ad free packet
	/// </summary>
	public bool purchasedPacket;
	/// <summary>
	/// Stores how many session had been played before user purchases our packet
	/// </summary>
	public int sessionsBeforeIAP;
	/// <summary>
	/// Stores how many session has user played
	/// </summary>
	public int sessionsPlayed;

	//to check which package user has bought
	public Products boughtProduct = new Products();

	/// <summary>
	/// Initially used to store values sent by the server, used to set data, because we cannot set playerprefabs in constructor, so playerprefabs are set in game
	/// </summary>
	private bool _purchasedPacket;
	private int _sessionsBeforeIAP;

	//check if coroutine is running
	private bool isActiveCoroutine;

	void Awake () 
	{
		// Instance is whichever component ran Awake last; nothing clears it.
		instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		//call packet invoke after verifying our user and setting playerprefabs
		ParseManager.Instance.PurchasedPacketInvoke += Instance_PurchasedPacketInvoke;

		if (m_StoreController == null)
		{
			InitializePurchasing();
		}
	}

	/// <summary>
	/// Raises the packet invoke changed event.
	/// </summary>
	/// <param name="purchased">If set to <c>true</c> purchased.</param>
	/// <param name="sessions">Sessions.</param>
	void Instance_PurchasedPacketInvoke (bool purchased, long sessions)
	{
		//unsubscribe
		ParseManager.Instance.PurchasedPacketInvoke -= Instance_PurchasedPacketInvoke;
		if(purchased)
		{
			//Do things as user has bought our packet
			_purchasedPacket = purchased;//set value send from parse
			// The server sends a long; the cast truncates values outside int range.
			_sessionsBeforeIAP = (int)sessions;//set value send from parse

			//queue so that no issue with ordering, as gamemanager changes scene
			EventsManager.instance.QueueEvent(SetPlayerPrefsQueue);
		}
		else
		{
			//queue so that no issue with ordering, as gamemanager changes scene
			EventsManager.instance.QueueEvent(SetPlayerPrefsLocalQueue);
		}
	}

	/// <summary>
	/// Server path. It overwrites the local purchase flag and counts a session, but leaves
	/// SESSIONS_BEFORE_ANY_PURCHASE in PlayerPrefs untouched.
	/// </summary>
	void SetPlayerPrefsQueue ()
	{
		PlayerPrefs.SetInt(PURCHASED_PACKET , _purchasedPacket ? 1 : 0);//set 1 if true else 0

		purchasedPacket = _purchasedPacket;
		sessionsBeforeIAP = _sessionsBeforeIAP;
		IncrementPlayedSessions();
	}

	/// <summary>
	/// Local path. The pre-purchase counter grows only while no purchase is stored. Example: stored
	/// 3, no purchase, so it becomes 4.
	/// </summary>
	void SetPlayerPrefsLocalQueue ()
	{
		//============ SET SESSIONS BEFORE ANY PURCHASE ==========
		if(PlayerPrefs.HasKey(SESSIONS_BEFORE_ANY_PURCHASE))
		{
			sessionsBeforeIAP = PlayerPrefs.GetInt(SESSIONS_BEFORE_ANY_PURCHASE , 0);
		}
		else
		{
			sessionsBeforeIAP = 0;
			//save in playerprefabs
			PlayerPrefs.SetInt(SESSIONS_BEFORE_ANY_PURCHASE , 0);
		}

		//==========Set PURCHASED PACKET=========
		purchasedPacket = false;
		if(PlayerPrefs.HasKey(PURCHASED_PACKET))
		{
			int p = PlayerPrefs.GetInt(PURCHASED_PACKET, 0);
			// Only the stored value 1 counts as purchased.
			purchasedPacket = p == 1 ? true : false;
		}


		if (purchasedPacket == false)
		{
			sessionsBeforeIAP++;
			//save in playerpbrefabs
			PlayerPrefs.SetInt (SESSIONS_BEFORE_ANY_PURCHASE, sessionsBeforeIAP);
		}
		IncrementPlayedSessions();
	}


	/// <summary>
	/// The first session yields 1; after that it is the stored value plus one.
	/// </summary>
	void IncrementPlayedSessions()
	{
		//============ SET Sessions Played ==========
		if(PlayerPrefs.HasKey(SESSIONS_PLAYED))
		{
			sessionsPlayed = PlayerPrefs.GetInt(SESSIONS_PLAYED, 0);
			sessionsPlayed++;
			//save in playerprefabs
			PlayerPrefs.SetInt(SESSIONS_PLAYED , sessionsPlayed);
		}
		else
		{
			sessionsPlayed = 1;
			//save in playerprefabs
			PlayerPrefs.SetInt(SESSIONS_PLAYED , 1);
		}
	}

	#region UNITY IAP INIT

	public void InitializePurchasing() 
	{
		//If we have already connected to Purchasing ...
		if (IsInitialized())
		{
			//... we are done here.
			return;
		}
		
		//Which product are we attempting to buy?
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
		
		// Every enum value is registered as consumable, with its store id derived from its name.
		foreach(Products p in Enum.GetValues(typeof (Products)))
		{
			builder.AddProduct(ProductsManager.getExternalId(p) , ProductType.Consumable);
		}
		
		//THEN begin connection
		UnityPurchasing.Initialize(this , builder);
	}

	private bool IsInitialized() {
		// Only say we are initialized if both the Purchasing references are set.
		return m_StoreController != null && m_StoreExtensionProvider != null;
	}
	
	public void OnInitialized(IStoreController controller , IExtensionProvider extensions)
	{
		m_StoreController = controller;
		m_StoreExtensionProvider = extensions;
		
		//============================================		
		//set pricings for user to see
		Purchasing1.text = GetPriceProduct(ProductsManager.getExternalId(Products.id_small_set));
		Purchasing2.text = GetPriceProduct(ProductsManager.getExternalId(Products.id_middle_pack));
		Purchasing3.text = GetPriceProduct(ProductsManager.getExternalId(Products.id_big_pack));
		//============================================
	}
	
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Debug.LogWarning("OnInitializeFailed InitializationFailureReason:" + error);
	}
	
	#endregion
	
	#region PURCHASE FAILED
	
	/// <summary>
	/// Called when a purchase fails.
	/// </summary>
	/// <param name="product">Product.</param>
	/// <param name="failureReason">Failure reason.</param>
	public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
	GameManager.Instance.ShowInternetError();
    }
	
	#endregion
	
	#region PURCHASE VERIFY AND SUCCESS
	
	/// <summary>
	/// Raises the purchase event there are three status we handle here.
	/// </summary>
	/// <param name="args">Arguments.</param>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
	{
		// A consumable product has been purchased by this user...
		if (ProductsManager.checkId(args.purchasedProduct.definition.id))
		{
			Debug.Log(string.Format("ProcessPurchase: PASS. Product: '{0}'", args.purchasedProduct.definition.id));
			
			//=============
			//GRANT PURCHASE
			
			//==============
			//VALID RECEIPT THEN PURCHASE CONFIRMED : SUCCESS
			if(args.purchasedProduct.hasReceipt)
			{
				Debug.Log("args.purchasedProduct.receipt = "+args.purchasedProduct.receipt);
				Receipt receipt = JsonConvert.DeserializeObject<Receipt>(args.purchasedProduct.receipt);
				
				//Gives you actual product purchased
				boughtProduct = ProductsManager.GetProducts(args.purchasedProduct.definition.id);
				
				
				//=====================
				//Give Free Packets,	
				GameManager.Instance.GetRewardForPurchasing(boughtProduct);	
				
				//==============
				//play open shop sound
				SoundManager.Instance.PlayOpenShop(1f);

				//==============
				GameData.Instance.AddBoughtPackage(boughtProduct);

				//=================
				//make it true, so that no packet appears
				PlayerPrefs.SetInt(PURCHASED_PACKET , 1);
				purchasedPacket = true;
			}
		} 
		else 
		{
			Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));
		}
		//Don't need to do anything else other than tell whether our Game Logic code is complete or Pending
		//We will never be in "pending" case as were not doing anything complex here
		return PurchaseProcessingResult.Complete;
	}	
	#endregion
	
	#region BUY TOOLS
	
	/// <summary>
	/// Run it probably async couroutine.
	/// </summary>
	/// <returns>The product I.</returns>
	/// <param name="productId">Product identifier.</param>
	private IEnumerator CoroutineBuyProductID(string productId)
	{
		// Requests arriving while one is pending, including during the 0.5 s wait, are dropped.
		if(isActiveCoroutine)
		{
			yield break;
		}
		
		isActiveCoroutine = true;
		yield return new WaitForSeconds(0.5f);
		
		if (IsInitialized())
		{
			Product product = m_StoreController.products.WithID(productId);
			if (product != null && product.availableToPurchase)
			{
				Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
				m_StoreController.InitiatePurchase(product);
			}
			else
			{
				Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
		}
		else
		{
			Debug.Log("BuyProductID FAIL. Not initialized.");
		}
		
		// Cleared once InitiatePurchase returns, not when the purchase itself finishes.
		isActiveCoroutine = false;
	}
	
	/// <summary>
	/// Buys the product ie Small , Large , ExtraLarge
	/// </summary>
	/// <param name="productId">Product identifier.</param>
	public void BuyProductID(string productId)
	{
		StartCoroutine(CoroutineBuyProductID(productId));
	}
	
	/// <summary>
	/// Returns the localized price of product.
	/// </summary>
	/// <returns>The price product.</returns>
	/// <param name="productId">Product identifier.</param>
	public string GetPriceProduct(string productId)
	{
		print(productId +" "+ m_StoreController.products.WithID(productId).metadata.localizedPriceString);
		return m_StoreController.products.WithID(productId).metadata.localizedPriceString;
	}
	
	#endregion	
}


/// <summary>
/// Just converts the ids back ad forth for more readability.
/// </summary>
class ProductsManager
{
	/// <summary>
	/// Gets the external identifier.
	/// </summary>
	/// <returns>The external identifier.</returns>
	/// <param name="product">Product.</param>
	public static string getExternalId(Products product)
	{
		// Example: id_small_set becomes "id.small.set".
		return product.ToString().Replace('_', '.');
	}
	
	/// <summary>
	/// Checks the identifier.
	/// </summary>
	/// <returns><c>true</c>, if PURCHASE id was checked, <c>false</c> otherwise.</returns>
	/// <param name="productId">Product identifier.</param>
	public static bool checkId(string productId)
	{
		// Reverse of getExternalId: "id.small.set" becomes "id_small_set".
		string productInternalName = productId.ToString().Replace('.' , '_');		
	
		return Enum.IsDefined(typeof(Products) , productInternalName) ? true : false;
	
	}
	
	/// <summary>
	/// Gets the products by identifier.
	/// </summary>
	/// <returns>The products.</returns>
	/// <param name="productId">Product identifier.</param>
	public static Products GetProducts(string productId)
	{
		string productInternalName = productId.ToString().Replace('.' , '_');		
		// Enum.Parse throws on an unknown name, so callers check with checkId first.
		return (Products)Enum.Parse(typeof(Products) , productInternalName);
	}
}

/// receipt structure for purchase verifying
class Receipt
{
	public string Store { get; set; }

	public string TransactionID { get; set; }

	public string Payload { get; set; }
}

/// <summary>
/// Shape of the JSON found in the Payload of a Google Play receipt.
/// </summary>
class GooglePlayReceipt
{
	public string json { get; set; }
	
	public string signature { get; set; }
}
