/*
 * Holds one merchant-screen product: a name, its category and an index, with placeholder defaults.
 */
using UnityEngine;

[System.Serializable]
public class MerchantScreenItems {
	public string name;
	public MERCHANT_TYPE typeOfProduct;
	public int dbIndex;

	public MerchantScreenItems () {
		this.name = "Name Of Product";
		this.typeOfProduct = MERCHANT_TYPE.MELEE;
	}
}
