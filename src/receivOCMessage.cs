/*
 * Holds Inspector-assigned references to the IAPStore component and its Transform, four labels,
 * four Transforms and two buttons, plus an isFirst flag that starts true.
 */
using UnityEngine;

public class receivOCMessage : MonoBehaviour {
	
	public IAPStore IAPStore;
	public Transform IAPStoreObj;

	public UILabel uiLabelBase;
	public UILabel uiLabelPro;
	public UILabel uiLabelPrice1;
	public UILabel uiLabelPrice2;

	public Transform originalPriceCh1;
	public Transform originalPriceCh2;
	public Transform originalPriceEn1;
	public Transform originalPriceEn2;

	public UIButton uiButton1;
    public UIButton uiButton2;

	bool isFirst = true;
}
