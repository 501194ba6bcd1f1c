/*
 * Drives the shop through the test host. With a connection, touching the shop cube shows the shop
 * canvas and sets timeScale to 0, and any gun already marked in PlayerPrefs has its buy button
 * disabled. Closing the shop restores timeScale and removes the cube. Without a connection, the
 * cube is removed and play goes on. A store purchase ends as cancelled, while a direct
 * ProcessPurchase call activates the gun, stores its flag and shows a message.
 */
using System.IO;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The shop and buying guns. The store answers unpaid; only this test's own call
// to ProcessPurchase stands for a paid purchase.
public class ShopTests : GameTest
{
    static void OpenShop()
    {
        PlayLevel();
        // Reachability is set before the touch, because with NotReachable, as in the next test,
        // the canvas does not open.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Assert.True(Host.Touch("ShopCube"));
    }

    [Fact]
    public void TouchingTheShopCubeOpensTheShopWithBoughtGunsDisabled()
    {
        PlayerPrefs.SetInt("gun2", 1);
        OpenShop();
        Assert.True(Shown("ShopCanvas"));
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Get<Button>("BuyGun1").interactable);
        Assert.False(Get<Button>("BuyGun2").interactable);

        Host.Click("CloseShop");
        // One step is taken before the checks, so the effects of the close click can settle.
        Host.Step();
        Assert.False(Shown("ShopCanvas"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("ShopCube"));
    }

    [Fact]
    public void WithoutAConnectionTheShopCubeGoesAndPlayGoesOn()
    {
        PlayLevel();
        Application.internetReachability = NetworkReachability.NotReachable;

        Host.Touch("ShopCube");
        Host.Step();
        Assert.False(Shown("ShopCanvas"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Null(GameObject.Find("ShopCube"));
    }

    [Fact]
    public void AGunIsAddedOnlyWhenItsPurchaseIsProcessed()
    {
        OpenShop();
        Purchaser purchaser = Get<Purchaser>("Purchaser");
        Text message = Get<Text>("MessageText");

        Host.Click("BuyGun1");
        Assert.Equal("Purchasing Cancelled", message.text);
        Assert.False(purchaser.gun1.activeSelf);
        // These two waits show the message stays enabled for more than 4.9 and less than 5.1
        // seconds after the cancel.
        Host.Wait(4.9f);
        Assert.True(message.enabled);
        Host.Wait(0.2f);
        Assert.False(message.enabled);

        purchaser.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(Purchaser.kGun1, ProductType.NonConsumable))));
        Assert.True(purchaser.gun1.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("gun1"));
        Assert.Equal("Bullet Gun Added!", message.text);

        // Log capture starts before the click, so the warning written by the restore attempt can
        // be found in its output.
        StringWriter log = Log();
        Host.Click("RestorePurchases");
        Assert.Contains("Not supported on this platform", log.ToString());
    }
}
