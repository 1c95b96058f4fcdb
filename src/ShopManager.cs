/*
 * Keeps the last shop to wake as instance and shows its panel.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
	public static ShopManager instance;
	public GameObject shopPanel;

	void Awake()
	{
		instance = this;
	}

	public void OpenShopPanel()
	{
		shopPanel.SetActive(true);
	}
}
