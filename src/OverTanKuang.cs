/*
 * Car unlock popup. Init must run first and only once: it looks up the car by id, wires both
 * buttons and shows the price only for ad-unlocked cars. Buying starts an ad with UpdateInfoByAds
 * as its callback, which counts the view and, once Price is zero or less, unlocks the car and
 * hides the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class OverTanKuang : MonoBehaviour {

    public Button btnCanel;
    public Button btnBuy;
    public Text carPrice;
    Car car;

    public void Init(int carid) {
        car = CarManager.Instance.cars[carid];
        btnCanel.onClick.AddListener(() => {
            Destroy(gameObject);
        });
        btnBuy.onClick.AddListener(OnBtnBuyClick);
        switch (car.UnLockType) {
            case UnLockType.Ads:
                carPrice.text = "x " + car.Price;
                break;
        }
    }

    void OnBtnBuyClick() {
        switch (car.UnLockType) {
            case UnLockType.Ads:
                GameContext.gameContext.WatchVedio(AdGetType.GetCar, UpdateInfoByAds, null);
                break;
        }
    }

    private void UpdateInfoByAds() {
        car.AdNum++;
        if (car.Price <= 0) {
            car.Locked = false;
            gameObject.SetActive(false);
        } else {
            carPrice.text = "x " + car.Price;
        }
    }
}
