/*
 * Initializes the exchange and purchase panels in Awake, then Start, and converts M cubes to G
 * cubes at exchangeRate.
 */
using UnityEngine;

public class ShopManager : MonoBehaviour
{
	public ExchangePanel exchangePanel;
	public PurchasePanel purchasePanel;
	public int exchangeRate = 500;
	
	void Awake()
	{
		exchangePanel.InitAwake();
		purchasePanel.InitAwake();
	}

	void Start()
	{
		exchangePanel.InitStart();
		purchasePanel.InitStart();
	}

	public int exchangeMtoG(int mCube)
	{
		if (mCube < exchangeRate)
		{
			return 0;
		}

		// Integer division drops the remainder: 1250 at a rate of 500 gives 2.
		return mCube / exchangeRate;
	}
}
