/*
 * One redeemable code, the coins it grants, and whether it is used.
 */
using UnityEngine;

[System.Serializable]
public class PromoData
{
	public string promoCode;
	public long promoValue;
	public bool isUsed=false;
}
