/*
 * Runs a shop panel. At startup it fills price labels from InAppPurchaseController, and it greys
 * out crystal-priced buttons the player cannot afford. Item packs and gold are bought with
 * crystals from Constants.lastCrystal: this class checks the balance, deducts the cost and saves
 * the result. Crystal, energy, combo and ad-removal buys are handed straight to
 * InAppPurchaseController. A successful crystal purchase clears Constants.isReduce10Percent and
 * resets the prices and button sprites, so the discount is spent on one purchase.
 */
using UnityEngine;
using UnityEngine.UI;

using com.miralio.sdkminigame;

public class UIListItem : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so it points at the most recently awakened panel.
	/// </summary>
	public static UIListItem instance;
	/// <summary>
	/// CheckEnableButton swaps between these two sprites to show whether a button is affordable.
	/// </summary>
	public Sprite enableBtn;
	public Sprite disableBtn;
	public Image buyShield;
	public Image buySupport;
	public Image buyRocket;
	public Image buy40;
	public Image buy70;
	public Image buy100;

	public Text totalShield;
	public Text totalSupport;
	public Text totalRocket;

	public GameObject popupSuccess;
	public GameObject popupSuccess10;
	public Text txtSuccessContent;
	public Text txtSuccessContent10;
	public Button okSuccess;
	public Button okSuccess10;
	public Button okNotEnough;
	public GameObject popupNotEnough;
	public Text buyCrystal1;
	public Text buyCrystal2;
	public Text buyCrystal3;
	public Text buyEnergy1;
	public Text buyEnergy2;
	public Text buyEnergy3;
	public Text buyGold1;
	public Text buyGold2;
	public Text buyGold3;
	public Text buyItemRocket;
	public Text buyItemSupport;
	public Text buyItemShield;
	public Text buyCombo1;
	public Text buyCombo2;
	public Text buyCombo3;
	public Text buyCombo4;
	public Text buyCombo5;
	public Text buyCombo6;
	public RectTransform contentCrystal;
	public GameObject reduce10Percent;
	public GameObject bgBlack1;
	public GameObject bgBlack2;
	public GameObject bgBlack3;

	/// <summary>
	/// These start at the non-discounted prices that SetCost also uses, and stay in effect until
	/// SetCost first runs.
	/// </summary>
	private int costItemRocket = 15;
	private int costItemSupport = 25;
	private int costItemShield = 15;

	private int costGold1 = 40;
	private int costGold2 = 70;
	private int costGold3 = 100;
	/// <summary>
	/// Reads InAppPurchaseController.instance, so that controller must already exist when this
	/// panel wakes.
	/// </summary>
	void Awake()
	{
		instance = this;

		okNotEnough.onClick.AddListener(() => {
			OkNotEnough();
		});

		okSuccess.onClick.AddListener(() =>{
			OkSuccess();
		});

		// Both success popups share one OK handler, which hides both popups.
		okSuccess10.onClick.AddListener(()=>{
			OkSuccess();
		});

		Debug.Log(InAppPurchaseController.instance.textCrystal1);

		buyCrystal1.text = InAppPurchaseController.instance.textCrystal1;
		buyCrystal2.text = InAppPurchaseController.instance.textCrystal2;
		buyCrystal3.text = InAppPurchaseController.instance.textCrystal3;

		buyEnergy1.text = InAppPurchaseController.instance.textEnergy1;
		buyEnergy2.text = InAppPurchaseController.instance.textEnergy2;
		buyEnergy3.text = InAppPurchaseController.instance.textEnergy3;

		buyCombo1.text = InAppPurchaseController.instance.textCombo1;
		buyCombo2.text = InAppPurchaseController.instance.textCombo2;
		buyCombo3.text = InAppPurchaseController.instance.textCombo3;
		buyCombo4.text = InAppPurchaseController.instance.textCombo4;
		buyCombo5.text = InAppPurchaseController.instance.textCombo5;
		buyCombo6.text = InAppPurchaseController.instance.textCombo6;
		
	}


	/// <summary>
	/// A flag value of 1 shows the matching overlay. Nothing here hides an overlay again, so once
	/// shown it stays active.
	/// </summary>
	public void CheckWasBuyCombo() {
		if(Constants.GetBuyComboDW() == 1) {
			bgBlack1.SetActive(true);
		}
		if(Constants.GetBuyComboSharp() == 1) {
			bgBlack2.SetActive(true);
		}
		if(Constants.GetBuyComboAll() == 1) {
			bgBlack3.SetActive(true);
		}
	}


	/// <summary>
	/// Refreshes button sprites and combo overlays each time the panel is shown. Cost labels keep
	/// whatever the last SetCost call wrote.
	/// </summary>
	void OnEnable()
	{
		CheckEnableButton();
		CheckWasBuyCombo();
	}

	/// <summary>
	/// Only toggles the discount badge; the prices are changed only by SetCost.
	/// </summary>
	public void ShowReduce10() {
		if(Constants.isReduce10Percent) {
			reduce10Percent.SetActive(true);
		}
		else {
			reduce10Percent.SetActive(false);
		}
	}

	public void CheckEnableButton()
	{
		// Shield and rocket share the rocket price as their threshold; SetCost always gives both
		// the same price (15 or 13).
		if(Constants.lastCrystal < costItemRocket) {
			buyShield.sprite = disableBtn;
			buyRocket.sprite = disableBtn;
			buySupport.sprite = disableBtn;
		}
		if(Constants.lastCrystal >= costItemRocket && Constants.lastCrystal < costItemSupport) {
			buyShield.sprite = enableBtn;
			buySupport.sprite = disableBtn;
			buyRocket.sprite = enableBtn;
		}
		// Example with default prices and 30 crystals: 30 is at least 25, so all three item
		// buttons are enabled.
		if(Constants.lastCrystal >= costItemSupport)
		{
			buyShield.sprite = enableBtn;
			buySupport.sprite = enableBtn;
			buyRocket.sprite = enableBtn;
		}

		// The gold tiers use non-overlapping ranges. With 50 crystals and default prices, only
		// buy40 is enabled, because 50 is below 70.
		if(Constants.lastCrystal < costGold1) {
			buy40.sprite = disableBtn;
			buy70.sprite = disableBtn;
			buy100.sprite = disableBtn;
		}
		if(Constants.lastCrystal >= costGold1 && Constants.lastCrystal < costGold2) {
			buy40.sprite = enableBtn;
			buy70.sprite = disableBtn;
			buy100.sprite = disableBtn;
		}
		if(Constants.lastCrystal >= costGold2 && Constants.lastCrystal < costGold3) {
			buy40.sprite = enableBtn;
			buy70.sprite = enableBtn;
			buy100.sprite = disableBtn;
		}
		if(Constants.lastCrystal >= costGold3) {
			buy40.sprite = enableBtn;
			buy70.sprite = enableBtn;
			buy100.sprite = enableBtn;
		}

		// The item totals are refreshed along with the sprites.
		totalShield.text = "Total " + Constants.totalShieldClick;
		totalRocket.text = "Total " + Constants.totalRocketClick;
		totalSupport.text = "Total " + Constants.totalSupportClick;
	}

	/// <summary>
	/// The discounted prices are fixed values, roughly 90% rounded down: 15 becomes 13, 25 becomes
	/// 22, 40 becomes 36, 70 becomes 63 and 100 becomes 90.
	/// </summary>
	public void SetCost() {
		if(!Constants.isReduce10Percent) {
			reduce10Percent.SetActive(false);
			costItemRocket = 15;
			costItemSupport = 25;
			costItemShield = 15;
			costGold1 = 40;
			costGold2 = 70;
			costGold3 = 100;
		}
		else {
			reduce10Percent.SetActive(true);
			costItemRocket = 13;
			costItemSupport = 22;
			costItemShield = 13;
			costGold1 = 36;
			costGold2 = 63;
			costGold3 = 90;
		}

		// Adding an empty string turns each int into its label text.
		buyGold1.text = costGold1 + "";
		buyGold2.text = costGold2 + "";
		buyGold3.text = costGold3 + "";

		buyItemRocket.text = costItemRocket + "";
		buyItemSupport.text = costItemSupport + "";
		buyItemShield.text = costItemShield + "";


	}

	/// <summary>
	/// Id 1 buys 10 rockets, 2 buys 10 supports and 3 buys 10 shields; any other id does nothing.
	/// If the player cannot afford the pack, the not-enough popup opens and nothing is deducted.
	/// </summary>
	public void BuyItemClick(int id)
	{
		if (id == 1) {
			if(Constants.lastCrystal >= costItemRocket) {
				SDKManager.instance.LogScreenGoogleAnalytics("Buy 10 Missiles pack");
				// The crystals are deducted before SaveCrystal, so the saved balance already
				// reflects the purchase.
				Constants.lastCrystal.Value -= costItemRocket;
				Constants.totalRocketClick.Value += 10;
				// The new rocket total is stored through SetRocket; the crystal balance is saved
				// separately.
				Constants.SetRocket(Constants.totalRocketClick);
				Constants.SaveCrystal();
				MenuEventListener.instance.UpdateText();
				DialogSocial.instance.ShowDialog("10 MISSILES SUCCESSFULLY RECEIVED !");
				// Any successful crystal purchase uses up the discount, and SetCost then restores
				// the full prices and labels.
				Constants.isReduce10Percent = false;
				SetCost();
				CheckEnableButton();
			}
			else {
				popupNotEnough.SetActive(true);
			}
		}

		if(id == 2) {
			if(Constants.lastCrystal >= costItemSupport) {
				SDKManager.instance.LogScreenGoogleAnalytics("Buy 10 Supports pack");
				Constants.lastCrystal.Value -= costItemSupport;
				Constants.totalSupportClick.Value += 10;
				Constants.SetSupport(Constants.totalSupportClick);
				Constants.SaveCrystal();
				MenuEventListener.instance.UpdateText();
				CheckEnableButton();
				Constants.isReduce10Percent = false;
				SetCost();
				DialogSocial.instance.ShowDialog("10 GALACTIC CREWS SUCCESSFULLY RECEIVED !");
			}
			else {
				popupNotEnough.SetActive(true);
			}
		}

		if(id == 3) {
			if(Constants.lastCrystal >= costItemShield) {
				SDKManager.instance.LogScreenGoogleAnalytics("Buy 10 Shields pack");
				Constants.lastCrystal.Value -= costItemShield;
				Constants.totalShieldClick.Value += 10;
				Constants.SetShield(Constants.totalShieldClick);
				Constants.SaveCrystal();
				MenuEventListener.instance.UpdateText();
				CheckEnableButton();
				Constants.isReduce10Percent = false;
				SetCost();
				DialogSocial.instance.ShowDialog("10 SHIELDS SUCCESSFULLY RECEIVED !");
			}
			else {
				popupNotEnough.SetActive(true);
			}
		}

	}

	/// <summary>
	/// Only the plain success popup is hidden when the panel closes; popupSuccess10 and
	/// popupNotEnough stay as they were.
	/// </summary>
	void OnDisable()
	{
		popupSuccess.SetActive(false);
	}

	void OkSuccess()
	{
		popupSuccess.SetActive(false);
		popupSuccess10.SetActive(false);
		// The same OK button also closes the online gift panel if it is currently visible.
		if (MenuEventListener.instance.panelOnlineGift.activeInHierarchy) {
			MenuEventListener.instance.panelOnlineGift.SetActive(false);
		}
	}

	void OkNotEnough()
	{
		popupNotEnough.SetActive(false);
	}

	/// <summary>
	/// No crystal check happens here; ids 1 to 3 go straight to InAppPurchaseController, and any
	/// other id only logs.
	/// </summary>
	public void BuyEnergyClick(int id)
	{
		Debug.Log(id);
		if (id == 1) {
			InAppPurchaseController.instance.BuyEnergy1();
		}
		if (id == 2) {
			InAppPurchaseController.instance.BuyEnergy2();
		}
		if (id == 3) {
			InAppPurchaseController.instance.BuyEnergy3();
		}
	}

	public void BuyCrystalClick(int id)
	{
		if (id == 1) {
			InAppPurchaseController.instance.BuyCrystal1();
		}
		if (id == 2) {
			InAppPurchaseController.instance.BuyCrystal2();
		}
		if (id == 3) {
			InAppPurchaseController.instance.BuyCrystal3();
		}
	}

	/// <summary>
	/// Id 1 gives 5000 gold for costGold1, 2 gives 10000 for costGold2 and 3 gives 15000 for
	/// costGold3, each only when the balance covers the price.
	/// </summary>
	public void BuyGoldClick(int id)
	{
		if (id == 1) {
			if(Constants.lastCrystal >= costGold1) {
				SDKManager.instance.LogScreenGoogleAnalytics("Buy 5000 Gold pack");
				Constants.lastCrystal.Value -= costGold1;
				Constants.AddCoin(5000);
				// Coins and crystals are saved separately, so both are written after each gold
				// purchase.
				Constants.SaveCoin();
				Constants.SaveCrystal();
				MenuEventListener.instance.UpdateText();
				CheckEnableButton();
				Constants.isReduce10Percent = false;
				SetCost();
				DialogSocial.instance.ShowDialog("5000 GOLD SUCCESSFULLY RECEIVED !");
			}
			else {
				popupNotEnough.SetActive(true);
			}
		}

		if(id == 2) {
			if(Constants.lastCrystal >= costGold2) {
				SDKManager.instance.LogScreenGoogleAnalytics("Buy 10000 Gold pack");
				Constants.lastCrystal.Value -= costGold2;
				Constants.AddCoin(10000);
				Constants.SaveCoin();
				Constants.SaveCrystal();
				MenuEventListener.instance.UpdateText();
				CheckEnableButton();
				Constants.isReduce10Percent = false;
				SetCost();
				DialogSocial.instance.ShowDialog("10000 GOLD SUCCESSFULLY RECEIVED !");
			}
			else {
				popupNotEnough.SetActive(true);
			}
		}

		if(id == 3) {
			if(Constants.lastCrystal >= costGold3) {
				SDKManager.instance.LogScreenGoogleAnalytics("Buy 15000 Gold pack");
				Constants.lastCrystal.Value -= costGold3;
				Constants.AddCoin(15000);
				Constants.SaveCoin();
				Constants.SaveCrystal();
				MenuEventListener.instance.UpdateText();
				CheckEnableButton();
				Constants.isReduce10Percent = false;
				SetCost();
				DialogSocial.instance.ShowDialog("15000 GOLD SUCCESSFULLY RECEIVED !");
			}
			else {
				popupNotEnough.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Ids 1 to 6 map to the controller's six combo purchases; the overlays that mark a bought
	/// combo are set by CheckWasBuyCombo when the panel is shown.
	/// </summary>
	public void BuyComboClick(int id)
	{
		if (id == 1) {
			InAppPurchaseController.instance.BuyCombo1();
		}
		if (id == 2) {
			InAppPurchaseController.instance.BuyCombo2();
		}
		if (id == 3) {
			InAppPurchaseController.instance.BuyCombo3();
		}
		if (id == 4) {
			InAppPurchaseController.instance.BuyCombo4();
		}
		if (id == 5) {
			InAppPurchaseController.instance.BuyCombo5();
		}
		if (id == 6) {
			InAppPurchaseController.instance.BuyCombo6();
		}
	}

	/// <summary>
	/// Ad removal is handled entirely by InAppPurchaseController.
	/// </summary>
	public void RemoveAdsClick()
	{
		InAppPurchaseController.instance.BuyRemoveAds();
	}
}
