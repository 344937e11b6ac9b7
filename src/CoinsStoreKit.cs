/*
 * Drives one coin pack slot in the sliding coins store. Initialize hides the description and the
 * buy button and fills both price labels from the billing manager. Select and Deselect show or
 * hide them with grow and shrink animations. The buy button maps the coinpack value to the
 * matching BillingManager purchase call. It does nothing while a purchase popup is open.
 */
using UnityEngine;

public class CoinsStoreKit : MonoBehaviour, INTERFACE_SlidingStoreItem {

	public CoinPack coinpack;
	public string name;
	public Animation animatedPopupObject, animatedGrowObject;
	public GameObject objOfPurchaseButton;
	public Button3D componentOfPurchaseButton;
	public TextMesh priceLabel;
	public TextMesh placeLabelPressed;
	public GameObject animatedDescriptionObject;
	/// <summary>
	/// Set by SetID and not read anywhere else in this class.
	/// </summary>
	int _id;

	public void Select(){
		ShowDescription ();
		Grow ();
		ShowPurchaseButton ();
	}

	void ShowDescription(){
		animatedDescriptionObject.SetActive (true);
	}

	public void Deselect(){
		Shrink ();
		HidePurchaseButton ();
		HideDescription ();
	}

	public void Initialize(){
		HideDescription();
		HidePurchaseButton ();
		AssignPrice();
	}

	void HideDescription(){
		animatedDescriptionObject.SetActive (false);
	}

	void AssignPrice(){
		// With no billing manager the labels keep their scene text.
		if (CylaLin.BillingManager.instance == null)
		    return;

		string _text = string.Empty;

		if (CylaLin.BillingManager.instance.IsConnected ()) {
			switch (coinpack) {
			case CoinPack.Smallest:
				_text = CylaLin.BillingManager.instance.priceOfCoinpackSmallest.ToString ();
			    break;

		    case CoinPack.Small:
	            _text = CylaLin.BillingManager.instance.priceOfCoinpackSmall.ToString ();
		        break;

		    case CoinPack.Middle:
                _text = CylaLin.BillingManager.instance.priceOfCoinpackMiddle.ToString ();
	            break;

            case CoinPack.Big:
                _text = CylaLin.BillingManager.instance.priceOfCoinpackBig.ToString ();
                break;

			case CoinPack.Large:
				_text = CylaLin.BillingManager.instance.priceOfCoinpackLarge.ToString ();
				break;
			}
			
			// Adds the store's currency code after the price, for example the price text, a space,
			// then the code.
			_text = _text + ' ' + CylaLin.BillingManager.instance.currencyCode;
		} else {
			// Shown on both labels whenever billing is not connected.
			_text = "OOPS!";
		}

		priceLabel.text = _text;
		// Both labels are kept the same, because both the normal and the pressed button state show
		// the price.
		placeLabelPressed.text = _text;
	}

	public void SetID(int id){
		_id = id;
	}

	public void OnPurchaseButton(){

		// Guarded so a second purchase cannot start while a popup is open.
		if (PurchasingProcessPopup.instance==null) {
						PlayButtonSound ();
						PurchaseCoinpack ();
		} 
	}

	void PlayButtonSound(){
		AudioController.instance.PlayUIButtonClick ();
	}

	void PurchaseCoinpack(){
		// When billing is not connected, the press plays the click sound and nothing else.
		if (CylaLin.BillingManager.instance.IsConnected ()) {
			switch (coinpack) {
			case CoinPack.Smallest:
				CylaLin.BillingManager.instance.PurchaseCoinpackSmallest ();
				break;

			case CoinPack.Small:
				CylaLin.BillingManager.instance.PurchaseCoinpackSmall ();
				break;

			case CoinPack.Middle:
				CylaLin.BillingManager.instance.PurchaseCoinpackMiddle ();
				break;

			case CoinPack.Big:
				CylaLin.BillingManager.instance.PurhcaseCoinpackBig ();
				break;

			case CoinPack.Large:
				CylaLin.BillingManager.instance.PurchaseCoinPackLarge ();
				break;
			}
		} else {
		}
	}

	/// <summary>
	/// Makes the same calls as PurchaseCoinpack but without the connection check.
	/// </summary>
	void PurchaseInEditor(){
		switch (coinpack) {
		case CoinPack.Smallest:
			CylaLin.BillingManager.instance.PurchaseCoinpackSmallest ();
			break;
			
		case CoinPack.Small:
			CylaLin.BillingManager.instance.PurchaseCoinpackSmall ();
			break;
			
		case CoinPack.Middle:
			CylaLin.BillingManager.instance.PurchaseCoinpackMiddle ();
			break;
			
		case CoinPack.Big:
			CylaLin.BillingManager.instance.PurhcaseCoinpackBig ();
			break;

		case CoinPack.Large:
			CylaLin.BillingManager.instance.PurchaseCoinPackLarge ();
			break;
		}
	}

	void ShowPurchaseButton(){
		objOfPurchaseButton.SetActive (true);
	}

	void HidePurchaseButton(){
		objOfPurchaseButton.SetActive (false);
	}

	void AnimatePopup(){
		animatedPopupObject.Play("popup_long");
	}

	void Grow(){
		animatedGrowObject.Play("120_grow");
	}

	void Shrink(){
		animatedGrowObject.Play("120_shrink");
	}

	void OnDrawGizmos(){
		// Draws a 3-unit editor box sitting on the slot's position, raised by half its height.
		Vector3 _scale=new Vector3(3f, 3f, 3f);
		Gizmos.DrawWireCube(transform.position+Vector3.up*_scale.y/2, _scale);
	}


}
