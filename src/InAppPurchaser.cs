/*
 * Wraps Unity IAP for the game: at startup it registers ad removal, four coin tiers, four gold-key
 * tiers and a set of character unlocks with Unity Purchasing, each under one id that is mapped to
 * a Google Play id and an Apple App Store id. When the store answers in OnInitialized, the
 * controller and extension provider are kept in static fields and a PurchaserData cache is built
 * for the UI getters. The Buy methods pick the id for the running platform and pass it to
 * BuyProductID. The store later calls ProcessPurchase, which grants coins, keys, ad removal or a
 * character through DataManager and rebuilds the cache. PopupManager shows progress and failure
 * notices along the way.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using System;

/// <summary>
/// Implements IStoreListener so that UnityPurchasing.Initialize can report back to this object
/// through OnInitialized, OnInitializeFailed, ProcessPurchase and OnPurchaseFailed.
/// </summary>
public class InAppPurchaser : MonoBehaviour, IStoreListener {

	/// <summary>
	/// Assigned in Awake, so if several components exist, the one whose Awake ran last is the one
	/// other scripts reach.
	/// </summary>
	public static InAppPurchaser instance = null;

	/// <summary>
	/// Set to true only in OnInitialized, after the product cache is filled. It stays false if
	/// initialization fails, because OnInitializeFailed does not touch it.
	/// </summary>
	public static bool isReady = false;		// If true, InAppPurchaser is ready to purchase items.



	[SerializeField] private string googleProductIdPrefix = string.Empty;

	[SerializeField] private string appleProductIdPrefix = "com.myapp.welvavia.defenoid.";

	//============================================================================================================================
	// Google Play Store 에 등록하는 Product ID
	//============================================================================================================================

	// "Buy Remove Ads" Product.
	public const string removeAds = "removeads";


	// "Buy Coin Tiers" Product.
	public const string coin1 = "coin1";
	/// <summary>
	/// The coin and key ids double as purchase tiers: BuyCoinTier and BuyKeyTier map tier numbers 1
	/// to 4 onto them, and ProcessPurchase grants the matching amounts.
	/// </summary>
	public const string coin2 = "coin2";
	public const string coin3 = "coin3";
	public const string coin4 = "coin4";

	// "Buy Key Tiers" Product.
	public const string key1 = "goldkey1";
	public const string key2 = "goldkey2";
	public const string key3 = "goldkey3";
	public const string key4 = "goldkey4";


	// "Buy Normal Character" Product.
	public const string a_ch_0003_normal = "a_ch_0003_normal";
	public const string a_ch_0008_normal = "a_ch_0008_normal";
	public const string a_ch_0011_normal = "a_ch_0011_normal";
	public const string a_ch_0014_normal = "a_ch_0014_normal";

	public const string d_ch_0002_normal = "d_ch_0002_normal";

	public const string i_ch_0002_normal = "i_ch_0002_normal";
	public const string i_ch_0004_normal = "i_ch_0004_normal";
	public const string i_ch_0009_normal = "i_ch_0009_normal";

	public const string s_ch_0004_normal = "s_ch_0004_normal";

	// "Buy Unique Character" Product.
	public const string a_ch_0007_unique = "a_ch_0007_unique";
	public const string a_ch_0009_unique = "a_ch_0009_unique";
	public const string a_ch_0010_unique = "a_ch_0010_unique";
	public const string a_ch_0012_unique = "a_ch_0012_unique";

	public const string d_ch_0003_unique = "d_ch_0003_unique";

	public const string i_ch_0001_unique = "i_ch_0001_unique";
	public const string i_ch_0002_unique = "i_ch_0002_unique";
	public const string i_ch_0004_unique = "i_ch_0004_unique";

	public const string n_ch_0006_unique = "n_ch_0006_unique";

	// "Buy Legend Character" Product.
	public const string a_ch_0001_legend = "a_ch_0001_legend";
	public const string a_ch_0003_legend = "a_ch_0003_legend";
	public const string a_ch_0013_legend = "a_ch_0013_legend";
	public const string a_ch_0015_legend = "a_ch_0015_legend";

	public const string d_ch_0005_legend = "d_ch_0005_legend";

	public const string i_ch_0003_legend = "i_ch_0003_legend";
	public const string i_ch_0005_legend = "i_ch_0005_legend";
	public const string i_ch_0007_legend = "i_ch_0007_legend";

	public const string n_ch_0001_legend = "n_ch_0001_legend";
	public const string n_ch_0004_legend = "n_ch_0004_legend";

	public const string s_ch_0001_legend = "s_ch_0001_legend";

	public const string c_ch_0001_legend = "c_ch_0001_legend";


	//============================================================================================================================
	// iOS App Store 에 등록하는 Product ID
	//============================================================================================================================


	public const string iOSremoveAds = "com.myapp.welvavia.defenoid.removeads";

	/// <summary>
	/// Each Apple id is the bare product name behind one fixed dotted prefix. BuyCharacter builds
	/// its iOS ids the same way, and ProcessPurchase's default branch strips that prefix again.
	/// </summary>
	public const string iOScoin1 = "com.myapp.welvavia.defenoid.coin1";
	public const string iOScoin2 = "com.myapp.welvavia.defenoid.coin2";
	public const string iOScoin3 = "com.myapp.welvavia.defenoid.coin3";
	public const string iOScoin4 = "com.myapp.welvavia.defenoid.coin4";

	public const string iOSkey1 = "com.myapp.welvavia.defenoid.goldkey1";
	public const string iOSkey2 = "com.myapp.welvavia.defenoid.goldkey2";
	public const string iOSkey3 = "com.myapp.welvavia.defenoid.goldkey3";
	public const string iOSkey4 = "com.myapp.welvavia.defenoid.goldkey4";


	public const string iOS_a_ch_0003_normal = "com.myapp.welvavia.defenoid.a_ch_0003_normal";
	public const string iOS_a_ch_0008_normal = "com.myapp.welvavia.defenoid.a_ch_0008_normal";
	public const string iOS_a_ch_0011_normal = "com.myapp.welvavia.defenoid.a_ch_0011_normal";
	public const string iOS_a_ch_0014_normal = "com.myapp.welvavia.defenoid.a_ch_0014_normal";

	public const string iOS_d_ch_0002_normal = "com.myapp.welvavia.defenoid.d_ch_0002_normal";

	public const string iOS_i_ch_0002_normal = "com.myapp.welvavia.defenoid.i_ch_0002_normal";
	public const string iOS_i_ch_0004_normal = "com.myapp.welvavia.defenoid.i_ch_0004_normal";
	public const string iOS_i_ch_0009_normal = "com.myapp.welvavia.defenoid.i_ch_0009_normal";

	public const string iOS_s_ch_0004_normal = "com.myapp.welvavia.defenoid.s_ch_0004_normal";

	public const string iOS_a_ch_0007_unique = "com.myapp.welvavia.defenoid.a_ch_0007_unique";
	public const string iOS_a_ch_0009_unique = "com.myapp.welvavia.defenoid.a_ch_0009_unique";
	public const string iOS_a_ch_0010_unique = "com.myapp.welvavia.defenoid.a_ch_0010_unique";
	public const string iOS_a_ch_0012_unique = "com.myapp.welvavia.defenoid.a_ch_0012_unique";

	public const string iOS_d_ch_0003_unique = "com.myapp.welvavia.defenoid.d_ch_0003_unique";

	public const string iOS_i_ch_0001_unique = "com.myapp.welvavia.defenoid.i_ch_0001_unique";
	public const string iOS_i_ch_0002_unique = "com.myapp.welvavia.defenoid.i_ch_0001_unique";
	public const string iOS_i_ch_0004_unique = "com.myapp.welvavia.defenoid.i_ch_0004_unique";

	public const string iOS_n_ch_0006_unique = "com.myapp.welvavia.defenoid.n_ch_0006_unique";

	public const string iOS_a_ch_0001_legend = "com.myapp.welvavia.defenoid.a_ch_0001_legend";
	public const string iOS_a_ch_0003_legend = "com.myapp.welvavia.defenoid.a_ch_0003_legend";
	public const string iOS_a_ch_0013_legend = "com.myapp.welvavia.defenoid.a_ch_0013_legend";
	public const string iOS_a_ch_0015_legend = "com.myapp.welvavia.defenoid.a_ch_0015_legend";

	public const string iOS_d_ch_0005_legend = "com.myapp.welvavia.defenoid.d_ch_0005_legend";

	public const string iOS_i_ch_0003_legend = "com.myapp.welvavia.defenoid.i_ch_0003_legend";
	public const string iOS_i_ch_0005_legend = "com.myapp.welvavia.defenoid.i_ch_0005_legend";
	public const string iOS_i_ch_0007_legend = "com.myapp.welvavia.defenoid.i_ch_0007_legend";

	public const string iOS_n_ch_0001_legend = "com.myapp.welvavia.defenoid.n_ch_0001_legend";
	public const string iOS_n_ch_0004_legend = "com.myapp.welvavia.defenoid.n_ch_0004_legend";

	public const string iOS_s_ch_0001_legend = "com.myapp.welvavia.defenoid.s_ch_0001_legend";

	public const string iOS_c_ch_0001_legend = "com.myapp.welvavia.defenoid.c_ch_0001_legend";




	/// <summary>
	/// Static, so these outlive this component and are shared by every instance. Both being
	/// non-null is exactly what IsInitialized treats as ready.
	/// </summary>
	private static IStoreController storeController;
	private static IExtensionProvider extensionProvider;

	/// <summary>
	/// Filled only by SetProductsList, and only with products the store reports as available. The
	/// Get methods below search it by id.
	/// </summary>
	private List<PurchaserData> purchaserDataList = new List<PurchaserData>();		// InAppPurchaser 에 등록된 Product 들의 데이터 정보.
	/// <summary>
	/// Snapshot of one Product's definition, metadata and receipt state, stored as strings and a
	/// bool so callers need not handle Unity IAP types.
	/// </summary>
	public class PurchaserData {
		public string id;
		public string storeSpecificId;
		public string type;
		public string localizedTitle;
		public string localizedDescription;
		public string isoCurrencyCode;
		public string localizedPrice;
		public string localizedPriceString;
		public string transactionID;
		public string receipt;
		public bool hasReceipt;

		/// <summary>
		/// Filled by a fixed switch on the product id in SetProductsList. For example, coin2 gets
		/// 4000 plus a red +1000, which sums to the 5000 coins ProcessPurchase grants for that
		/// tier.
		/// </summary>
		public string customDescription;		// <color> tags can be used in this string.
	}



	/// <summary>
	/// Runs before Start, so instance is already set when InitializePurchasing begins.
	/// </summary>
	private void Awake () {
		instance = this;
	}

	// Use this for initialization
	private void Start () {
		// Initialization is asynchronous. Its result arrives later through OnInitialized or
		// OnInitializeFailed, not as a return value here.
		InitializePurchasing ();
	}

	public bool IsInitialized() {
		// Both references are assigned together in OnInitialized, so this stays false until the
		// store has answered successfully.
		return storeController != null && extensionProvider != null;
	}

	public void InitializePurchasing() {
		// Returns early once the store is set up, so a later call does not register the products a
		// second time.
		if (IsInitialized()) {
			return;
		}

		// The standard module picks the store implementation for the running platform. The builder
		// collects product definitions until Initialize is called.
		var module = StandardPurchasingModule.Instance ();
		var builder = ConfigurationBuilder.Instance (module);


		// AddProduct registers one id with its type and its store-specific ids. A NonConsumable
		// product keeps a receipt, which BuyProductID and NonConsumableRestorePurchase check.
		builder.AddProduct (removeAds, ProductType.NonConsumable, new IDs{
			{iOSremoveAds, AppleAppStore.Name},
			{removeAds, GooglePlay.Name}
		});


		// Coin and key tiers are Consumable, so they can be bought again and again and never count
		// as already owned.
		builder.AddProduct (coin1, ProductType.Consumable, new IDs(){
			{iOScoin1, AppleAppStore.Name},
			{coin1, GooglePlay.Name}
		});
		builder.AddProduct (coin2, ProductType.Consumable, new IDs(){
			{iOScoin2, AppleAppStore.Name},
			{coin2, GooglePlay.Name}
		});
		builder.AddProduct (coin3, ProductType.Consumable, new IDs(){
			{iOScoin3, AppleAppStore.Name},
			{coin3, GooglePlay.Name}
		});
		builder.AddProduct (coin4, ProductType.Consumable, new IDs(){
			{iOScoin4, AppleAppStore.Name},
			{coin4, GooglePlay.Name}
		});


		builder.AddProduct (key1, ProductType.Consumable, new IDs(){
			{iOSkey1, AppleAppStore.Name},
			{key1, GooglePlay.Name}
		});
		builder.AddProduct (key2, ProductType.Consumable, new IDs(){
			{iOSkey2, AppleAppStore.Name},
			{key2, GooglePlay.Name}
		});
		builder.AddProduct (key3, ProductType.Consumable, new IDs(){
			{iOSkey3, AppleAppStore.Name},
			{key3, GooglePlay.Name}
		});
		builder.AddProduct (key4, ProductType.Consumable, new IDs(){
			{iOSkey4, AppleAppStore.Name},
			{key4, GooglePlay.Name}
		});


		// Character unlocks are NonConsumable: once bought they keep a receipt, so they are
		// offered for purchase only once.
		builder.AddProduct (a_ch_0003_normal, ProductType.NonConsumable, new IDs(){
			{iOS_a_ch_0003_normal, AppleAppStore.Name},
			{a_ch_0003_normal, GooglePlay.Name}
		});
		builder.AddProduct (a_ch_0008_normal, ProductType.NonConsumable, new IDs(){
			{iOS_a_ch_0008_normal, AppleAppStore.Name},
			{a_ch_0008_normal, GooglePlay.Name}
		});
		builder.AddProduct (a_ch_0011_normal, ProductType.NonConsumable, new IDs(){
			{iOS_a_ch_0011_normal, AppleAppStore.Name},
			{a_ch_0011_normal, GooglePlay.Name}
		});
		builder.AddProduct (a_ch_0014_normal, ProductType.NonConsumable, new IDs(){
			{iOS_a_ch_0014_normal, AppleAppStore.Name},
			{a_ch_0014_normal, GooglePlay.Name}
		});

		builder.AddProduct (d_ch_0002_normal, ProductType.NonConsumable, new IDs(){
			{iOS_d_ch_0002_normal, AppleAppStore.Name},
			{d_ch_0002_normal, GooglePlay.Name}
		});

		builder.AddProduct (i_ch_0002_normal, ProductType.NonConsumable, new IDs(){
			{iOS_i_ch_0002_normal, AppleAppStore.Name},
			{i_ch_0002_normal, GooglePlay.Name}
		});
		builder.AddProduct (i_ch_0004_normal, ProductType.NonConsumable, new IDs(){
			{iOS_i_ch_0004_normal, AppleAppStore.Name},
			{i_ch_0004_normal, GooglePlay.Name}
		});
		builder.AddProduct (i_ch_0009_normal, ProductType.NonConsumable, new IDs(){
			{iOS_i_ch_0009_normal, AppleAppStore.Name},
			{i_ch_0009_normal, GooglePlay.Name}
		});

		builder.AddProduct (s_ch_0004_normal, ProductType.NonConsumable, new IDs(){
			{iOS_s_ch_0004_normal, AppleAppStore.Name},
			{s_ch_0004_normal, GooglePlay.Name}
		});


		builder.AddProduct (a_ch_0007_unique, ProductType.NonConsumable, new IDs(){
			{iOS_a_ch_0007_unique, AppleAppStore.Name},
			{a_ch_0007_unique, GooglePlay.Name}
		});
		builder.AddProduct (a_ch_0009_unique, ProductType.NonConsumable, new IDs(){
			{iOS_a_ch_0009_unique, AppleAppStore.Name},
			{a_ch_0009_unique, GooglePlay.Name}
		});
		builder.AddProduct (a_ch_0010_unique, ProductType.NonConsumable, new IDs(){
			{iOS_a_ch_0010_unique, AppleAppStore.Name},
			{a_ch_0010_unique, GooglePlay.Name}
		});
		builder.AddProduct (a_ch_0012_unique, ProductType.NonConsumable, new IDs(){
			{iOS_a_ch_0012_unique, AppleAppStore.Name},
			{a_ch_0012_unique, GooglePlay.Name}
		});

		builder.AddProduct (d_ch_0003_unique, ProductType.NonConsumable, new IDs(){
			{iOS_d_ch_0003_unique, AppleAppStore.Name},
			{d_ch_0003_unique, GooglePlay.Name}
		});

		builder.AddProduct (i_ch_0001_unique, ProductType.NonConsumable, new IDs(){
			{iOS_i_ch_0001_unique, AppleAppStore.Name},
			{i_ch_0001_unique, GooglePlay.Name}
		});
		builder.AddProduct (i_ch_0002_unique, ProductType.NonConsumable, new IDs(){
			{iOS_i_ch_0001_unique, AppleAppStore.Name},
			{i_ch_0002_unique, GooglePlay.Name}
		});
		builder.AddProduct (i_ch_0004_unique, ProductType.NonConsumable, new IDs(){
			{iOS_i_ch_0004_unique, AppleAppStore.Name},
			{i_ch_0004_unique, GooglePlay.Name}
		});

		builder.AddProduct (n_ch_0006_unique, ProductType.NonConsumable, new IDs(){
			{iOS_n_ch_0006_unique, AppleAppStore.Name},
			{n_ch_0006_unique, GooglePlay.Name}
		});


		builder.AddProduct (a_ch_0001_legend, ProductType.NonConsumable, new IDs(){
			{iOS_a_ch_0001_legend, AppleAppStore.Name},
			{a_ch_0001_legend, GooglePlay.Name}
		});
		builder.AddProduct (a_ch_0003_legend, ProductType.NonConsumable, new IDs(){
			{iOS_a_ch_0003_legend, AppleAppStore.Name},
			{a_ch_0003_legend, GooglePlay.Name}
		});
		builder.AddProduct (a_ch_0013_legend, ProductType.NonConsumable, new IDs(){
			{iOS_a_ch_0013_legend, AppleAppStore.Name},
			{a_ch_0013_legend, GooglePlay.Name}
		});
		builder.AddProduct (a_ch_0015_legend, ProductType.NonConsumable, new IDs(){
			{iOS_a_ch_0015_legend, AppleAppStore.Name},
			{a_ch_0015_legend, GooglePlay.Name}
		});

		builder.AddProduct (d_ch_0005_legend, ProductType.NonConsumable, new IDs(){
			{iOS_d_ch_0005_legend, AppleAppStore.Name},
			{d_ch_0005_legend, GooglePlay.Name}
		});

		builder.AddProduct (i_ch_0003_legend, ProductType.NonConsumable, new IDs(){
			{iOS_i_ch_0003_legend, AppleAppStore.Name},
			{i_ch_0003_legend, GooglePlay.Name}
		});
		builder.AddProduct (i_ch_0005_legend, ProductType.NonConsumable, new IDs(){
			{iOS_i_ch_0005_legend, AppleAppStore.Name},
			{i_ch_0005_legend, GooglePlay.Name}
		});
		builder.AddProduct (i_ch_0007_legend, ProductType.NonConsumable, new IDs(){
			{iOS_i_ch_0007_legend, AppleAppStore.Name},
			{i_ch_0007_legend, GooglePlay.Name}
		});

		builder.AddProduct (n_ch_0001_legend, ProductType.NonConsumable, new IDs(){
			{iOS_n_ch_0001_legend, AppleAppStore.Name},
			{n_ch_0001_legend, GooglePlay.Name}
		});
		builder.AddProduct (n_ch_0004_legend, ProductType.NonConsumable, new IDs(){
			{iOS_n_ch_0004_legend, AppleAppStore.Name},
			{n_ch_0004_legend, GooglePlay.Name}
		});

		builder.AddProduct (s_ch_0001_legend, ProductType.NonConsumable, new IDs(){
			{iOS_s_ch_0001_legend, AppleAppStore.Name},
			{s_ch_0001_legend, GooglePlay.Name}
		});

		builder.AddProduct (c_ch_0001_legend, ProductType.NonConsumable, new IDs(){
			{iOS_c_ch_0001_legend, AppleAppStore.Name},
			{c_ch_0001_legend, GooglePlay.Name}
		});


		// Hands this listener and the finished configuration to Unity Purchasing, which answers
		// through OnInitialized or OnInitializeFailed.
		UnityPurchasing.Initialize (this, builder);
	}

	/// <summary>
	/// Starts a purchase for an id that the caller has already chosen for the platform. The outcome
	/// reaches the game through ProcessPurchase or OnPurchaseFailed.
	/// </summary>
	public void BuyProductID(string _productId) {
		if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// On iPhone the guide popup appears before any check runs, so it is shown even when
			// the purchase is then refused.
			PopupManager.instance.ShowGuidePopup (_productId);
		}

		try {
			if (IsInitialized ()) {
				// WithID gives null for an id the store does not know, which leads to the FAIL
				// notice below.
				Product p = storeController.products.WithID(_productId);

				if (p != null) {
					// If the product exists but is not available to purchase, no notice is shown
					// and nothing happens.
					if (p.availableToPurchase) {
						if (p.definition.type == ProductType.NonConsumable) {
							// A receipt on a non-consumable means the player already owns it, so
							// the purchase is not started.
							if (p.hasReceipt) {
								PopupManager.instance.ShowNoticeAlreadyPurchased ();
							} else {
								PopupManager.instance.ShowNoticeCustomText ("Purchasing product asychronously", true);
								storeController.InitiatePurchase (p);
							}
						} else {
							PopupManager.instance.ShowNoticeCustomText ("Purchasing product asychronously", true);
							// Consumables skip the receipt check and can always be bought again.
							storeController.InitiatePurchase (p);
						}
					}
				} else {
					PopupManager.instance.ShowNoticeCustomText (_productId + " BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
				}
			} else {
				PopupManager.instance.ShowNoticeCustomText ("BuyProductID FAIL. Not initialized.");
			}
		} catch (Exception) {
			// Any exception thrown while looking up or starting the purchase ends in this one
			// generic notice. The exception details are not kept.
			PopupManager.instance.ShowNoticeCustomText ("BuyProductID: FAIL. Exception during purchase");
		}
	}


	// Restore purchases previously made by this customer. Some platforms automatically restore purchases, like Google
	//	Play, Windows, tvOS, and Mac AppStore.Apple use transaction logs to validate purchases and require a "restore"
	//	button to recover or validate transactions.
	public void RestorePurchase() {
		// Returns right away with a notice when the store references are not set yet.
		if (!IsInitialized ()) {
			PopupManager.instance.ShowNoticeCustomText ("RestorePurchases FAIL. Not initialized.");
			return;
		}

		// Only iPhone and macOS players take the restore path. On any other platform a notice
		// names the current platform instead.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
			PopupManager.instance.ShowNoticeCustomText ("RestorePurchases started ...", true);
			var apple = extensionProvider.GetExtension<IAppleExtensions>();

			// The callback ignores its result. Unity IAP delivers each restored transaction
			// through ProcessPurchase, which grants the item again.
			apple.RestoreTransactions ((bool result) => {
			});
		} else {
			PopupManager.instance.ShowNoticeCustomText ("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
		}
	}

	/// <summary>
	/// Called by Unity Purchasing once the products are fetched. The references must be stored
	/// before SetProductsList reads storeController.products, and isReady is raised only after the
	/// cache exists.
	/// </summary>
	public void OnInitialized (IStoreController _sc, IExtensionProvider _ep) {
		// Purchasing has succeeded initializing. Collect our Purchasing references.

		storeController = _sc;
		extensionProvider = _ep;

		SetProductsList ();
		isReady = true;
	}

	/// <summary>
	/// Rebuilds the cache from scratch. Clearing it first keeps entries from doubling when this
	/// runs again after a purchase or a restore.
	/// </summary>
	private void SetProductsList() {
		purchaserDataList.Clear ();

		foreach (Product item_	in	storeController.products.all) {
			// Products the store reports as unavailable are left out, so the getters return empty
			// text or false for them.
			if (item_.availableToPurchase) {
				PurchaserData _d = new PurchaserData ();
				_d.id = item_.definition.id;
				_d.storeSpecificId = item_.definition.storeSpecificId;
				_d.type = item_.definition.type.ToString ();
				_d.localizedTitle = item_.metadata.localizedTitle;
				_d.localizedDescription = item_.metadata.localizedDescription;
				_d.isoCurrencyCode = item_.metadata.isoCurrencyCode;
				// The decimal price is turned into text with ToString, which follows the current
				// culture's number format.
				_d.localizedPrice = item_.metadata.localizedPrice.ToString ();
				_d.localizedPriceString = item_.metadata.localizedPriceString;

				_d.transactionID = item_.transactionID;
				_d.receipt = item_.receipt;
				_d.hasReceipt = item_.hasReceipt;


				// Coins and keys show the base amount plus a red bonus. For example, key3 shows 6
				// plus 2, which matches the 8 keys ProcessPurchase grants for that tier.
				switch (item_.definition.id) {
				case coin1:
				case iOScoin1:
					_d.customDescription = "2000";
					break;
				case coin2:
				case iOScoin2:
					_d.customDescription = "4000<color=#FF0000> +1000</color>";
					break;
				case coin3:
				case iOScoin3:
					_d.customDescription = "6000<color=#FF0000> +2000</color>";
					break;
				case coin4:
				case iOScoin4:
					_d.customDescription = "8000<color=#FF0000> +3000</color>";
					break;

				case key1:
				case iOSkey1:
					_d.customDescription = "2";
					break;
				case key2:
				case iOSkey2:
					_d.customDescription = "4<color=#FF0000> +1</color>";
					break;
				case key3:
				case iOSkey3:
					_d.customDescription = "6<color=#FF0000> +2</color>";
					break;
				case key4:
				case iOSkey4:
					_d.customDescription = "8<color=#FF0000> +3</color>";
					break;

				default:
					// Characters and ad removal get no custom text.
					_d.customDescription = string.Empty;
					break;
				}

				purchaserDataList.Add (_d);
			}
		}
	}

	/// <summary>
	/// Nothing is stored here, so isReady stays false and both references stay null. Later buy and
	/// restore calls then show their not-initialized notices.
	/// </summary>
	public void OnInitializeFailed (InitializationFailureReason reason) {
		//Purchasing set-up has not succeeded. Check error for reason. Consider sharing this reason with the user.
	}

	/// <summary>
	/// Called by Unity Purchasing for each completed purchase, including transactions restored on
	/// Apple platforms. It grants the reward by matching the purchased product's id.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs args) {
		switch (args.purchasedProduct.definition.id) {
		case removeAds:
		case iOSremoveAds:
			DataManager.instance.SetRemoveAds ();
			break;

		// The coin tiers grant 2000, 5000, 8000 and 11000. Each gift animation receives the same
		// number as the credit, so what the player sees matches what is added.
		case coin1:
		case iOScoin1:
			DataManager.instance.AddCoin (2000);

			UIGiftManager.instance.SetGiftCoinAnimation (2000);
			break;

		case coin2:
		case iOScoin2:
			DataManager.instance.AddCoin (5000);

			UIGiftManager.instance.SetGiftCoinAnimation (5000);
			break;

		case coin3:
		case iOScoin3:
			DataManager.instance.AddCoin (8000);

			UIGiftManager.instance.SetGiftCoinAnimation (8000);
			break;

		case coin4:
		case iOScoin4:
			DataManager.instance.AddCoin (11000);

			UIGiftManager.instance.SetGiftCoinAnimation (11000);
			break;

		// The key tiers grant 2, 5, 8 and 11 gold keys. The animation uses the same count.
		case key1:
		case iOSkey1:
			DataManager.instance.AddGoldKey (2);

			UIGiftManager.instance.SetGiftGoldKeyAnimation (2);
			break;

		case key2:
		case iOSkey2:
			DataManager.instance.AddGoldKey (5);

			UIGiftManager.instance.SetGiftGoldKeyAnimation (5);
			break;

		case key3:
		case iOSkey3:
			DataManager.instance.AddGoldKey (8);

			UIGiftManager.instance.SetGiftGoldKeyAnimation (8);
			break;

		case key4:
		case iOSkey4:
			DataManager.instance.AddGoldKey (11);

			UIGiftManager.instance.SetGiftGoldKeyAnimation (11);
			break;


		default:
			// Any other id is treated as a character. The id is split on dots and the last piece
			// is used as the name, so a prefixed iOS id and a plain id both reduce to something
			// like a_ch_0003_normal. An id with no dots stays whole.
			string[] _temp = args.purchasedProduct.definition.id.Split (new char[]{ '.' });
			string _productName = _temp [_temp.Length - 1];
			DataManager.instance.UnlockToCharacter (_productName);
			break;
		}

		// Refreshes the cache so that hasReceipt and receipt reflect the new purchase.
		SetProductsList ();

		// Complete tells the store the transaction is finished. Consumables can then be bought
		// again, and the transaction is not delivered a second time.
		return PurchaseProcessingResult.Complete;
	}


	/// <summary>
	/// Every failure reason, including a player cancelling, shows the same notice. The product and
	/// the reason are not used.
	/// </summary>
	public void OnPurchaseFailed (Product product, PurchaseFailureReason failureReason) {
		PopupManager.instance.ShowNoticePurchaseFailed ();
	}


	// 광고제거 결제
	public void BuyRemoveAds() {
		// Platforms other than Android and iPhone, the editor among them, show the failure notice
		// and never reach the store.
		if (Application.platform == RuntimePlatform.Android) {
			BuyProductID (removeAds);
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			BuyProductID (iOSremoveAds);
		} else {
			PopupManager.instance.ShowNoticePurchaseFailed ();
		}
	}


	// 코인 결제
	public void BuyCoinTier(int _tierNum) {
		// Tiers 1 to 3 select their own ids. Tier 4 and any other number, such as 0 or 9, fall
		// through to the fourth coin product.
		switch (_tierNum) {
		case 1:
			if (Application.platform == RuntimePlatform.Android) {
				BuyProductID (coin1);
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				BuyProductID (iOScoin1);
			} else {
				PopupManager.instance.ShowNoticePurchaseFailed ();
			}
			break;

		case 2:
			if (Application.platform == RuntimePlatform.Android) {
				BuyProductID (coin2);
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				BuyProductID (iOScoin2);
			} else {
				PopupManager.instance.ShowNoticePurchaseFailed ();
			}
			break;

		case 3:
			if (Application.platform == RuntimePlatform.Android) {
				BuyProductID (coin3);
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				BuyProductID (iOScoin3);
			} else {
				PopupManager.instance.ShowNoticePurchaseFailed ();
			}
			break;

		case 4:
		default:
			if (Application.platform == RuntimePlatform.Android) {
				BuyProductID (coin4);
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				BuyProductID (iOScoin4);
			} else {
				PopupManager.instance.ShowNoticePurchaseFailed ();
			}
			break;
		}
	}


	// 골드키 결제
	public void BuyKeyTier(int _tierNum) {
		// Same tier mapping as BuyCoinTier: any number outside 1 to 3 buys the fourth key product.
		switch (_tierNum) {
		case 1:
			if (Application.platform == RuntimePlatform.Android) {
				BuyProductID (key1);
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				BuyProductID (iOSkey1);
			} else {
				PopupManager.instance.ShowNoticePurchaseFailed ();
			}
			break;

		case 2:
			if (Application.platform == RuntimePlatform.Android) {
				BuyProductID (key2);
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				BuyProductID (iOSkey2);
			} else {
				PopupManager.instance.ShowNoticePurchaseFailed ();
			}
			break;

		case 3:
			if (Application.platform == RuntimePlatform.Android) {
				BuyProductID (key3);
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				BuyProductID (iOSkey3);
			} else {
				PopupManager.instance.ShowNoticePurchaseFailed ();
			}
			break;

		case 4:
		default:
			if (Application.platform == RuntimePlatform.Android) {
				BuyProductID (key4);
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				BuyProductID (iOSkey4);
			} else {
				PopupManager.instance.ShowNoticePurchaseFailed ();
			}
			break;
		}
	}


	// 캐릭터 결제
	public void BuyCharacter() {
		// The index name of the currently selected character is used directly as the product id.
		// It must equal a registered id, such as a_ch_0003_normal, for the WithID lookup in
		// BuyProductID to succeed.
		string _name = GameManager.instance.GetCharacterInListAsIndexNumber (GameManager.instance.GetCharacterIndexNum ()).GetIndexName ();

		if (Application.platform == RuntimePlatform.Android) {
			BuyProductID (_name);
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			// The iOS id is the same name behind the fixed prefix.
			BuyProductID ("com.myapp.welvavia.defenoid." + _name);
		} else {
			PopupManager.instance.ShowNoticePurchaseFailed ();
		}
	}


	// 구매 복원
	public void NonConsumableRestorePurchase() {
		// Reapplies owned items from receipts the store controller already holds. It makes no call
		// to the store.
		if (IsInitialized ()) {
			foreach (Product item_ in storeController.products.all) {
				if (item_.availableToPurchase) {
					switch (item_.definition.type) {
					// Consumables are skipped because they leave nothing to restore.
					case ProductType.Consumable:
						break;
					case ProductType.NonConsumable:
						if (item_.hasReceipt) {
							switch (item_.definition.id) {
							case removeAds:
							case iOSremoveAds:
								DataManager.instance.SetRemoveAds ();
								break;

							default:
								// The id is passed whole here. definition.id is the id given to
								// AddProduct, which is already the bare character name.
								DataManager.instance.UnlockToCharacter (item_.definition.id);
								break;
							}
						}
						break;
					}
				}
			}

			SetProductsList ();

			// Success is shown whenever the store is initialized, even if no receipt was found.
			PopupManager.instance.ShowNoticeRestorePurchaseSuccess ();
		} else {
			PopupManager.instance.ShowNoticeRestorePurchaseFail ();
		}
	}


	// Get Methods ==================================================================================

	public string GetType(string _id) {
		// Each getter scans the cache in order and returns the first entry with a matching id. An
		// unknown id, an unavailable product or a call before initialization gives an empty
		// string.
		for (int i = 0; i < purchaserDataList.Count; i++) {
			if (_id == purchaserDataList [i].id) {
				return purchaserDataList [i].type;
			}
		}
		return string.Empty;
	}

	public string GetLocalizedTitle(string _id) {
		for (int i = 0; i < purchaserDataList.Count; i++) {
			if (_id == purchaserDataList [i].id) {
				return purchaserDataList [i].localizedTitle;
			}
		}
		return string.Empty;
	}

	public string GetLocalizedDescription(string _id) {
		for (int i = 0; i < purchaserDataList.Count; i++) {
			if (_id == purchaserDataList [i].id) {
				return purchaserDataList [i].localizedDescription;
			}
		}
		return string.Empty;
	}

	public string GetIsoCurrencyCode(string _id) {
		for (int i = 0; i < purchaserDataList.Count; i++) {
			if (_id == purchaserDataList [i].id) {
				return purchaserDataList [i].isoCurrencyCode;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// Returns the culture-formatted decimal, while GetLocalizedPriceString returns the store's own
	/// formatted price text.
	/// </summary>
	public string GetLocalizedPrice(string _id) {
		for (int i = 0; i < purchaserDataList.Count; i++) {
			if (_id == purchaserDataList [i].id) {
				return purchaserDataList [i].localizedPrice;
			}
		}
		return string.Empty;
	}

	public string GetLocalizedPriceString(string _id) {
		for (int i = 0; i < purchaserDataList.Count; i++) {
			if (_id == purchaserDataList [i].id) {
				return purchaserDataList [i].localizedPriceString;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// The value comes from the last cache rebuild, so it changes only after OnInitialized,
	/// ProcessPurchase or NonConsumableRestorePurchase.
	/// </summary>
	public string GetTransactionID(string _id) {
		for (int i = 0; i < purchaserDataList.Count; i++) {
			if (_id == purchaserDataList [i].id) {
				return purchaserDataList [i].transactionID;
			}
		}
		return string.Empty;
	}

	/// <summary>
	/// This is the receipt snapshot taken at the last SetProductsList run, not a fresh read from
	/// the store.
	/// </summary>
	public string GetReceipt(string _id) {
		for (int i = 0; i < purchaserDataList.Count; i++) {
			if (_id == purchaserDataList [i].id) {
				return purchaserDataList [i].receipt;
			}
		}
		return string.Empty;
	}

	public bool HasReceipt(string _id) {
		// Returns false both when the item is not owned and when the id is not in the cache, so a
		// caller cannot tell these cases apart.
		for (int i = 0; i < purchaserDataList.Count; i++) {
			if (_id == purchaserDataList [i].id) {
				return purchaserDataList [i].hasReceipt;
			}
		}
		return false;
	}

	public string GetCustomDescription(string _id) {
		for (int i = 0; i < purchaserDataList.Count; i++) {
			if (_id == purchaserDataList [i].id) {
				// SetProductsList sets this field for every cached product, so a listed product
				// returns its coin or key text, or an empty string for anything else.
				return purchaserDataList [i].customDescription;
			}
		}
		return string.Empty;
	}

}
