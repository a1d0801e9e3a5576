/*
 * Drives the menu, the mode page, the garage and the coin shop through the Game helpers. It checks
 * what purchases do to coins, unlock strings and selections in PlayerPrefs, and what each prompt
 * shows. BuyAndSelect and BillingReports bundle repeated taps. Billing is simulated by writing
 * ProductID and stepping a frame, after which the shop is expected to credit the pack and delete
 * the key.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class ModesGarageShopTests
{
	[Fact]
	public void modes_are_chosen_prompted_bought_and_cancelled()
	{
		Menu("int Total_Coins = 999\n");
		Tap("UI Root", "play");
		Find("UI Root").SendMessage("mode1", null);
		// mode1 is sent twice here, and only one garage scene load may follow.
		Find("UI Root").SendMessage("mode1", null);
		Frame();
		Assert.Equal(1, Vehicle2D.gameMode);
		Assert.Equal(1, Reports.Count(r => r == "scene: Scene_Garage"));

		Menu("int Total_Coins = 999\n");
		Tap("UI Root", "play");
		Tap("UI Root", "mode2");
		// 999 coins is one short of the 1000 that mode 2 costs, so buying fails, the balance is
		// added to the text and the coins are untouched. Mode 3 shows no prompt at all.
		Assert.Equal("You need 1000 coins to open this mode.", Text("mode2Prompt"));
		Tap("UI Root", "mode3");
		Assert.False(Shown("mode3Prompt"));
		Tap("UI Root", "buyMode2");
		Assert.Equal("You need 1000 coins to open this mode. \n You Have 999 Coins.", Text("mode2Prompt"));
		Assert.Equal(999, Int("Total_Coins"));
		Tap("UI Root", "back");
		Assert.True(Shown("modePage"));
		Tap("UI Root", "cancel");
		Assert.False(Shown("mode2Prompt"));

		PlayerPrefs.SetInt("Total_Coins", 1500);
		Tap("UI Root", "mode2");
		Tap("UI Root", "buyMode2");
		// With 1500 coins the purchase leaves 500, marks the second entry of ModeArray unlocked
		// and opens the garage.
		Assert.Equal(500, Int("Total_Coins"));
		Assert.Equal("1,1,0,0", PlayerPrefs.GetString("ModeArray"));
		Assert.Equal("Scene_Garage", Application.loadedLevelName);

		Key(KeyCode.Escape);
		Tap("UI Root", "play");
		// Back on the mode page, the bought mode shows its unlocked sprite and animates, while
		// mode 3 stays still.
		Assert.Equal("Unlock_Mode2", Sprite("mode_2"));
		Assert.True(Script<TweenHeight>("mode_2").enabled);
		Assert.False(Script<TweenHeight>("mode_3").enabled);
		Tap("UI Root", "mode2");
		Assert.Equal("Scene_Garage", Application.loadedLevelName);
	}

	/// <summary>
	/// Coins are set first so the buy can succeed. The slot is then picked, bought and tapped again
	/// to select it before confirming.
	/// </summary>
	static void BuyAndSelect(int coins, string options, int slot)
	{
		PlayerPrefs.SetInt("Total_Coins", coins);
		Tap("UI Root", "Clicked_Get" + options + "Options");
		Tap("UI Root", "Clicked_" + options + "_" + slot);
		Tap("UI Root", "Clicked_Buy");
		Tap("UI Root", "Clicked_" + options + "_" + slot);
		Tap("UI Root", "Clicked_Ok_" + options);
	}

	[Fact]
	public void garage_buys_selects_and_keeps_upgrades()
	{
		Menu("int Total_Coins = 5000\n");
		Tap("UI Root", "mode1");
		Tap("UI Root", "Clicked_GetSpeedOptions");
		Assert.True(Find("Options_TopSpeed").animation.IsPlaying("Options_In"));
		Assert.False(Script<Collider>("Background/Button_Exit").enabled);
		// Slots count from 0 while buttons are named from 1, so slot 1 is Button_Option_2. It
		// costs 3000, leaving 2000 of the 5000.
		Tap("UI Root", "Clicked_Speed_1");
		Assert.Equal("3000", Text("Prompt_Buy/itemCost/Label"));
		Assert.Equal("5000", Text("Prompt_Buy/inAccount/Label"));
		Tap("UI Root", "Clicked_Buy");
		Assert.Equal(2000, Int("Total_Coins"));
		Assert.False(Shown("Options_TopSpeed/Button_Option_2/IsLocked"));
		Assert.False(Shown("Prompt_Buy"));
		Tap("UI Root", "Clicked_Speed_1");
		Assert.True(Shown("Options_TopSpeed/Button_Option_2/IsSelected"));
		Assert.False(Shown("Options_TopSpeed/Button_Option_1/IsSelected"));
		Assert.Equal(0.5f, Fill("Button_HandleTopSpeed/CurrentValue/Meter"));
		Assert.Equal(1, Int("currentSpeed"));
		Tap("UI Root", "Clicked_Ok_TopSpeed");
		Assert.True(Find("Options_TopSpeed").animation.IsPlaying("Options_Out"));
		Assert.True(Script<Collider>("Background/Button_Exit").enabled);

		BuyAndSelect(6000, "Texture", 2);
		Assert.Equal(2, Int("currentTexture"));
		// Texture slot 2 maps to the Mode3 body texture and tyre slot 1 to the Mode2 tyres, the
		// same offset of one as the buttons.
		Assert.Equal("carBody_Mode3", Script<Renderer>("BigFoot/Graphics/body/bug").sharedMaterial.textures["_MainTex"].name);
		BuyAndSelect(1000, "Tyre", 1);
		Assert.Equal(1, Int("currentTire"));
		Assert.Equal("carTyres_Mode2", Script<Renderer>("wh1").sharedMaterial.textures["_MainTex"].name);
		BuyAndSelect(2000, "Steer", 1);
		Assert.Equal(1, Int("currentBoostValue"));

		// Reloading the menu from the saved prefs file must keep every selection made above.
		Menu(System.IO.File.ReadAllText(Prefs));
		Tap("UI Root", "mode1");
		Assert.True(Shown("Options_TopSpeed/Button_Option_2/IsSelected"));
		Assert.True(Shown("Options_Textures/Button_Option_3/IsSelected"));
		Tap("UI Root", "Clicked_MoreCoins");
		Assert.Equal("StoreScene", Application.loadedLevelName);

		Menu(System.IO.File.ReadAllText(Prefs));
		Tap("UI Root", "mode1");
		Key(KeyCode.Escape);
		Assert.Equal("menuScene", Application.loadedLevelName);
		// Returning to the menu must leave a single collectingCoins object, not one per visit.
		Assert.Single(Engine.objects, o => o.name == "collectingCoins");
	}

	[Fact]
	public void a_locked_item_without_enough_coins_is_not_bought_and_cancel_closes_the_prompt()
	{
		Menu("int Total_Coins = 2999\n");
		Tap("UI Root", "mode1");
		Tap("UI Root", "Clicked_GetSpeedOptions");
		Tap("UI Root", "Clicked_Speed_1");
		Tap("UI Root", "Clicked_Buy");
		// 2999 coins is one short of the 3000 price. Nothing is bought, the prompt stays open, and
		// the option's collider stays off until Cancel.
		Assert.Equal(2999, Int("Total_Coins"));
		Assert.True(Shown("Prompt_Buy"));
		Assert.True(Shown("Options_TopSpeed/Button_Option_2/IsLocked"));
		Assert.False(Script<Collider>("Options_TopSpeed/Button_Option_2").enabled);
		Tap("UI Root", "Clicked_Cancel");
		Assert.False(Shown("Prompt_Buy"));
		Assert.True(Script<Collider>("Options_TopSpeed/Button_Option_2").enabled);
		// Only the first speed option remains unlocked.
		Assert.Equal("1,0,0,0", PlayerPrefs.GetString("speed_TotalUnlocked"));
	}

	[Fact]
	public void coin_packs_show_default_and_store_prices_and_close_to_the_menu()
	{
		Menu();
		Tap("UI Root", "moreCoins");
		// Pack amounts and default prices are shown when no price was stored for them.
		Assert.Equal(new[] { "1k", "2k", "5k", "10k", "20k", "50k" }, Enumerable.Range(1, 6).Select(i => Text("CoinsAmount_" + i)));
		Assert.Equal(new[] { "$ 0.99", "$ 1.99", "$ 2.99", "$ 3.99", "$ 4.99", "$ 5.99" }, Enumerable.Range(1, 6).Select(i => Text("CoinsPrice_" + i)));
		Assert.Equal("VAULT OF COINS", Text("PackageText_6"));
		Assert.DoesNotContain(Enumerable.Range(1, 6), i => Shown("BestDeal_" + i));
		Tap("UI Root", "OnCoinsCloseButtonClick");
		Assert.Equal("menuScene", Application.loadedLevelName);

		PlayerPrefs.SetString("PRICE_2", "$ 2.49 //// com.veldeno.games.hillclimbracing2000coins");
		Tap("UI Root", "moreCoins");
		// Only the text before the four slashes of a stored price is shown. Packs without a stored
		// price keep their default.
		Assert.Equal("$ 2.49", Text("CoinsPrice_2"));
		Assert.Equal("$ 0.99", Text("CoinsPrice_1"));
	}

	[Fact]
	public void cart_plus_minus_and_buy_in_the_shop_scene()
	{
		Menu("int Total_Coins = 500\nint totalBoost = 5\nint Total_Hearts = 4\n");
		Tap("UI Root", "moreCoins");
		Tap("UI Root", "moreCoinsClick");
		Assert.Equal(new[] { "Booster", "Heart" }, new[] { Text("Title_0"), Text("Title_1") });
		Tap("UI Root", "PlusButtonClick", "Plus_0");
		// A booster costs 100 and a heart 200. The balance shows coins minus the cart, 500 − 100 =
		// 400, and a second Minus at zero keeps the count at 0.
		Assert.Equal("100 x 1 = 100", Text("CoinsTextPrice_0"));
		Assert.Equal("400", Text("TotalCoinStatusPrice"));
		Tap("UI Root", "NegativeButtonClick", "Minus_0");
		Tap("UI Root", "NegativeButtonClick", "Minus_0");
		Assert.Equal("100 x 0 = 0", Text("CoinsTextPrice_0"));
		Assert.Equal("500", Text("TotalCoinStatusPrice"));

		Tap("UI Root", "BuyButtonClick", "Buy_1");
		// Buying with an empty cart only shows a notice.
		Assert.Equal("Add item to your\ncart first.", Text("Transactiontext"));
		Tap("UI Root", "OnOkbuttonClick");

		Tap("UI Root", "PlusButtonClick", "Plus_0");
		Tap("UI Root", "PlusButtonClick", "Plus_1");
		Tap("UI Root", "BuyButtonClick", "Buy_0");
		Assert.Equal("Items Bought\nsuccessfully.", Text("Transactiontext"));
		// The cart holds one booster and one heart, 300 coins in all: 500 − 300 = 200, boosters 5
		// → 6 and hearts 4 → 5. Buy_0 pays for the whole cart.
		Assert.Equal(new[] { 6, 5, 200 }, new[] { Int("totalBoost"), Int("Total_Hearts"), Int("Total_Coins") });
		Assert.Equal("0", Text("TotalPrice_0"));
	}

	[Fact]
	public void not_enough_coins_opens_the_prompt_where_no_restores_and_yes_opens_the_packs()
	{
		Menu("int Total_Coins = 150\n");
		Tap("UI Root", "moreCoins");
		Tap("UI Root", "OnCoinsCloseButtonClick");
		Tap("UI Root", "moreCoins");
		Tap("UI Root", "moreCoinsClick");
		Tap("UI Root", "PlusButtonClick", "Plus_1");
		Tap("UI Root", "BuyButtonClick", "Buy_1");
		// 150 coins cannot pay for a 200-coin heart, so the prompt opens. No empties the cart
		// again.
		Assert.True(Shown("Panel_StorePromptScreen"));
		Tap("UI Root", "OnNobuttonClick");
		Assert.Equal("150", Text("TotalCoinStatusPrice"));
		Assert.Equal("200 x 0 = 0", Text("CoinsTextPrice_1"));
		Assert.Equal(150, Int("Total_Coins"));

		Tap("UI Root", "PlusButtonClick", "Plus_1");
		Tap("UI Root", "BuyButtonClick", "Buy_1");
		Tap("UI Root", "OnYesbuttonClick");
		Assert.False(Shown("Panel_StorePromptScreen"));
		Assert.True(Shown("Panel_CoinsPackageScreen"));
		PlayerPrefs.SetString("ProductID", "com.veldeno.games.hillclimbracing1000coins");
		Frame();
		// The 1000-coin pack arrives: 150 + 1000 = 1150, less the 200 still in the cart, shows
		// 950. Buying then leaves 950 coins and one heart.
		Assert.Equal("950", Text("TotalCoinStatusPrice"));
		Tap("UI Root", "BuyButtonClick", "Buy_1");
		Assert.Equal(new[] { 950, 1 }, new[] { Int("Total_Coins"), Int("Total_Hearts") });
	}

	/// <summary>With the shop open on 10 coins, the billing side reports a purchase.</summary>
	static void BillingReports(string productId)
	{
		Menu("int Total_Coins = 10\n");
		Tap("UI Root", "moreCoins");
		Tap("UI Root", "moreCoinsClick");
		PlayerPrefs.SetString("ProductID", productId);
		// This single frame is where the shop is expected to read ProductID.
		Frame();
	}

	[Fact]
	public void a_paid_purchase_is_credited_once()
	{
		BillingReports("com.veldeno.games.hillclimbracing5000coins");
		// 10 + 5000 = 5010. The key is deleted, so the extra frame credits nothing more.
		Assert.Equal(5010, Int("Total_Coins"));
		Assert.Equal(5000, Int("TotalCoinStatusValue"));
		Assert.Equal(5000, Int("5K"));
		Assert.False(PlayerPrefs.HasKey("ProductID"));
		Assert.Equal("5010", Text("TotalCoinStatusPrice"));
		Frame();
		Assert.Equal(5010, Int("Total_Coins"));
	}

	[Fact]
	public void a_purchase_id_of_no_pack_credits_nothing()
	{
		BillingReports("com.example.other");
		// An id that matches no pack leaves the coins and the status value unchanged.
		Assert.Equal(10, Int("Total_Coins"));
		Assert.Equal(0, Int("TotalCoinStatusValue"));
		Assert.Equal("10", Text("TotalCoinStatusPrice"));
	}
}
