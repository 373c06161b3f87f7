/*
 * Gift offer panel: the get button starts the purchase for iapname, passing Geted, which closes
 * the panel, as cancel also does.
 */
using UnityEngine;
using UnityEngine.UI;

public class BigGiftPanel : MonoBehaviour {

    public string iapname;
    public Button btnCanel;
    public Button btnGetGift;

    private void Awake() {
        btnGetGift.onClick.AddListener(() => {
            GameContext.gameContext.DoIapPurchase(iapname, Geted);
        });
        btnCanel.onClick.AddListener(() => {
			Destroy(gameObject);
		});
    }

    void Geted() {
        Destroy(gameObject);
    }
}
