/*
 * A cash pickup. When a collider tagged Player or FighterPlayer enters its trigger, it adds
 * SpecificCarCash to UIManager's pickup total and to the saved cash. It then plays the collect
 * sound and destroys its whole root object.
 */
using System;
using UnityEngine;

public class MoneyPack : MonoBehaviour
{
	private UIManager uiManager;

    public int SpecificCarCash;
	private void Start()
	{
		this.uiManager = FindObjectOfType<UIManager>();
	}

    // Get money when player collides with coin
    private void OnTriggerEnter(Collider coll)
	{
		if (coll.gameObject.tag.Equals("Player") || coll.gameObject.tag.Equals("FighterPlayer"))
		{
			this.uiManager.setPickupMoney(SpecificCarCash);
			// The level-complete screen subtracts TotalCashEarn before saving cash, so the cash
			// saved here is not counted a second time.
			this.uiManager.TotalCashEarn = this.uiManager.TotalCashEarn + SpecificCarCash;
			this.uiManager.UICollectCash();
			Constants.SetTotalCash(SpecificCarCash);
			if (Singleton<GameController>.Instance.soundController != null)
			{
				Singleton<GameController>.Instance.soundController.CashCollectSound();
			}
			UnityEngine.Object.Destroy(base.gameObject.transform.root.gameObject);
			print("Cash Collect");
		}
	}
}
