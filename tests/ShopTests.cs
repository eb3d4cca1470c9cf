/*
 * Builds a shop scene in code and drives it the way a player would, with fake touches, physics
 * messages and store replies, then reads the coin balance under the "Cpu_Serial" key and other
 * saved values from PlayerPrefs. Shop lays out the display, its rows and buttons, and the store
 * listener with four coin-pack slots. Cell adds a row entry, Open waits for the slide-in, Focus
 * brings a cell into the display's trigger and Tap presses whatever lies under the screen point
 * Centre. Every test calls Shop first, because it resets the scene and the saved balance.
 */
using System;
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>Issue 9: the shop (StatDisplaySc with its cells, TouchControllerSc's shop mode, the store's listeners and InApp).</summary>
public class ShopTests
{
	/// <summary>
	/// Every Tap lands on this screen point. Button puts each button straight ahead of the camera,
	/// and Cell puts each cell behind it, so taps can reach only buttons.
	/// </summary>
	static readonly Vector2 Centre = new Vector2(320, 480);

	static Transform Go (string name, Transform parent, params Type[] types)
	{
		Transform t = new GameObject(name, types).transform;
		// Passing false keeps the local position at the origin under the parent. A null parent
		// leaves the object at the scene root.
		t.SetParent(parent, false);
		return t;
	}

	static Transform Text (string name, Transform parent) { return Go(name, parent, typeof(TextMesh), typeof(MeshRenderer)); }

	// The buy, add, use and big-buy buttons share one spot straight ahead of the camera: the shop enables the one it shows.
	static Transform Button (string name, Transform parent)
	{
		Transform t = Go(name, parent, typeof(BoxCollider), typeof(MeshRenderer), typeof(BottonSc));
		t.position = new Vector3(0, 0, 5);
		t.tag = "Botton";
		// All four shop buttons share type 7. The Back button in BackLeavesTheShop changes its
		// copy to 6.
		t.GetComponent<BottonSc>().Type = 7;
		return t;
	}

	// A character model of the Resources folder, which the characters' holder indexes by its leading number.
	static void Model (int id)
	{
		Transform m = Resources.AddPrefab(id + "_Char").transform;
		m.gameObject.AddComponent<Animation>();
		Go("Render", m, typeof(MeshRenderer));
	}

	static Transform Prefab (string name) { return Resources.Load<Transform>(name); }

	/// <summary>The shop scene: the display on its holder with every part its inspector sets, the three rows, the input
	/// hub, the fades, the shop's sounds, the store's listener with four coin-pack slots, and the services.</summary>
	static StatDisplaySc Shop (int coins)
	{
		TestScene.Reset();
		PlayerPrefs.SetInt("Cpu_Serial", coins);
		// These are the only character models the holder can find. The character tests expect
		// previews named "0_Char" and "2_Char" and an active character of 17.
		foreach (int id in new[] { 0, 2, 16, 17, 23 })
			Model(id);
		Go("Services", null, typeof(CharactersHolder), typeof(Notification), typeof(InApp));
		// The tag lets Camera.main find this camera.
		Go("Main Camera", null, typeof(Camera), typeof(AudioSource), typeof(ShopSoundControlSc)).tag = "MainCamera";
		Go("BlackBody", null, typeof(GUITexture), typeof(WhiteBodySc));
		Go("TouchControl", null, typeof(TouchControllerSc));
		Go("MainMenu", null);
		Transform holder = Go("NewShopHolder", null);
		foreach (string part in new[] { "ShopBackGround", "CharactersButton", "bottons", "bottons2" })
			Go(part, holder, typeof(MeshRenderer));
		// The display sits at z −10 like the cells, behind the camera, so taps pass it by and
		// reach the buttons.
		Transform d = Go("StatsDisplay", holder, typeof(MeshRenderer), typeof(BoxCollider), typeof(StatDisplaySc));
		d.position = new Vector3(0, 0, -10);
		Go("LevelCell", d, typeof(MeshRenderer));
		StatDisplaySc s = d.GetComponent<StatDisplaySc>();
		s.My_LevelBar = Go("LevelBar", holder, typeof(MeshRenderer));
		s.My_TextBar = Text("Name", holder);
		s.My_DiscrBar = Text("Description", holder);
		s.Price = Text("Price", holder);
		s.MoneyCount = Text("Money", holder);
		s.BuyBottn = Button("Buy", holder);
		s.BigBuyBottn = Button("BigBuy", holder);
		s.AddBottn = Button("Add", holder);
		s.UseBottn = Button("Use", holder);
		s.outOfStock = Go("OutOfStock", holder, typeof(MeshRenderer));
		s.CurrencyPot = Go("Pot", holder, typeof(MeshRenderer));
		s.CurrencyDoll = Go("Doll", holder, typeof(MeshRenderer));
		s.CharacterHolder = Go("CharacterHolder", holder);
		s.AbilityCellMassive = Go("AbilityStatsMassive", holder);
		s.CharactersCellMassive = Go("CharactersMassive", holder);
		s.ShopCellMassive = Go("InAppShopMassive", holder);
		// Both fields hold one Shader object, so the Assert.Same checks on either field compare
		// against that same instance.
		s.MenuShader = s.normShader = new Shader();
		// The preview check reads this shader by its name, "black", to tell a locked character's
		// preview apart.
		s.blackShader = new Shader { name = "black" };
		// Each of the four pack prefabs gets a "mesh" child carrying the mask script the shop
		// drives.
		s.InAppMeshArray = Enumerable.Range(1, 4).Select(i =>
		{
			Transform pack = Prefab("Pack" + i);
			Go("mesh", pack, typeof(InAppShopMaskControlSc));
			return pack;
		}).ToArray();
		myStoreKitGuiSc store = Go("StoreKitEventListener", null, typeof(myStoreKitGuiSc)).GetComponent<myStoreKitGuiSc>();
		// The listener fills these four slots, keyed InApp_1 to InApp_4, from IAP.products in
		// order.
		store.AppSlots = Enumerable.Range(1, 4).Select(i => Cell(s.ShopCellMassive, CellType.InAppShopItem, "InApp_" + i).transform).ToArray();
		return s;
	}

	/// <summary>A cell of a row, behind the camera so that taps don't reach it.</summary>
	static StatCellSc Cell (Transform row, CellType type, string key)
	{
		Transform t = Go("StatsCell", row, typeof(BoxCollider), typeof(MeshRenderer), typeof(StatCellSc));
		t.position = new Vector3(0, 0, -10);
		Go("LevelCell", t, typeof(MeshRenderer));
		StatCellSc c = t.GetComponent<StatCellSc>();
		c.cellType = type;
		c.MyKey = key;
		c.Name = key;
		c.My_LevelCell = Go("Level", t, typeof(MeshRenderer));
		c.My_LevelBar = Go("Bar", t, typeof(MeshRenderer));
		c.UsaBilityCount = Text("Count", t);
		// The tests read these two names back from the cell material's "_Main" texture to see
		// whether it is shown as owned.
		c.TexBought = new Texture2D { name = "bought" };
		c.TexNotBought = new Texture2D { name = "not bought" };
		return c;
	}

	/// <summary>The physics engine's part: the cell slides into the display's trigger and stays there.</summary>
	static void Focus (StatDisplaySc shop, StatCellSc cell)
	{
		// One enter and then thirty stays give the display time to settle on the cell. The two
		// frames after them let it update the price and buttons.
		shop.SendMessage("OnTriggerEnter", cell.collider);
		for (int i = 0; i < 30; i++)
			shop.SendMessage("OnTriggerStay", cell.collider);
		PlayerLoop.Run(2);
	}

	static void Tap ()
	{
		// Each phase gets its own frame. The last frame clears the touches, so a later frame
		// cannot see the same tap again.
		Input.touches = new[] { new Touch { phase = TouchPhase.Began, position = Centre } };
		PlayerLoop.Frame();
		Input.touches = new[] { new Touch { phase = TouchPhase.Ended, position = Centre } };
		PlayerLoop.Frame();
		Input.touches = new Touch[0];
		PlayerLoop.Frame();
	}

	static int Coins () { return PlayerPrefs.GetInt("Cpu_Serial"); }

	static string Shown (StatDisplaySc shop) { return shop.MoneyCount.GetComponent<TextMesh>().text; }

	// Opens the shop and waits for its one-second slide-in.
	static StatDisplaySc Open (StatDisplaySc shop)
	{
		// Seventy frames is a little over a second at the loop's step of about sixty frames a
		// second.
		PlayerLoop.Run(70);
		Assert.True(shop.ControlActive);
		return shop;
	}

	[Fact]
	public void AbilityUpgradeCostsItsLevelsPriceUntilLevelFive ()
	{
		StatDisplaySc shop = Shop(16300);
		StatCellSc magnet = Cell(shop.AbilityCellMassive, CellType.Ability, "Sk_3");
		Open(shop);
		Focus(shop, magnet);
		Assert.Equal("250", shop.Price.GetComponent<TextMesh>().text);
		// The prices total 16250, so 16300 coins buy exactly five levels and leave 50.
		foreach (int price in new[] { 250, 1000, 2500, 5000, 7500 })
		{
			int before = Coins(), level = magnet.Level;
			Tap();
			Assert.Equal((level + 1, before - price), (PlayerPrefs.GetInt("Sk_3"), Coins()));
			Assert.Equal(Coins().ToString(), Shown(shop));
		}
		Assert.Equal(5, magnet.Level);
		Assert.True(shop.outOfStock.renderer.enabled);
		// At level 5 a further tap buys nothing, and the 50 coins stay.
		Tap();
		Assert.Equal((5, 50), (PlayerPrefs.GetInt("Sk_3"), Coins()));

		PlayerPrefs.SetInt("Sk_2", 2);
		StatCellSc shield = Cell(shop.AbilityCellMassive, CellType.Ability, "Sk_2");
		// One frame lets the new cell start before it is focused. With only 50 coins left, the
		// level-2 shield cannot be raised.
		PlayerLoop.Frame();
		Focus(shop, shield);
		Tap();
		Assert.Equal((2, 50), (PlayerPrefs.GetInt("Sk_2"), Coins()));
	}
	/// <summary>
	/// Returns the first child of the preview holder, or null when no model is shown.
	/// </summary>
	static Transform Preview (StatDisplaySc shop) { return shop.CharacterHolder.childCount == 0 ? null : shop.CharacterHolder.GetChild(0); }

	static StatDisplaySc Characters (StatDisplaySc shop)
	{
		Open(shop);
		// Setting this value moves the shop to the character row. Another seventy frames let that
		// slide finish.
		shop.TempCallingControl = 1;
		PlayerLoop.Run(70);
		Assert.True(shop.isCharacterMenu && shop.ControlActive);
		return shop;
	}

	[Fact]
	public void BuyingACharacterTakesItsPriceAndChoosingAnOwnedOneBuildsItsPreview ()
	{
		StatDisplaySc shop = Shop(30000);
		PlayerPrefs.SetInt("Ch_3", 1);
		StatCellSc owned = Cell(shop.CharactersCellMassive, CellType.Character, "Ch_3");
		StatCellSc priced = Cell(shop.CharactersCellMassive, CellType.Character, "Ch_5");
		Characters(shop);
		Assert.Equal("0_Char(Clone)", Preview(shop).name);

		Focus(shop, priced);
		PlayerLoop.Run(30);
		Assert.Equal("2_Char(Clone)", Preview(shop).name);
		Assert.Equal("black", Preview(shop).Find("Render").renderer.material.shader.name);
		Assert.Equal("25000", shop.Price.GetComponent<TextMesh>().text);
		Tap();
		// 30000 − 25000 = 5000, and the purchase also makes the bought character the active one.
		Assert.Equal((5000, 1, 2), (Coins(), PlayerPrefs.GetInt("Ch_5"), PlayerPrefs.GetInt("ActiveChar")));
		Assert.Same(shop.normShader, Preview(shop).Find("Render").renderer.material.shader);
		Assert.Equal("bought", priced.renderer.material.GetTexture("_Main").name);

		Focus(shop, owned);
		Assert.True(shop.UseBottn.collider.enabled);
		Tap();
		PlayerLoop.Run(40);
		Assert.Equal((0, 5000), (PlayerPrefs.GetInt("ActiveChar"), Coins()));
		Assert.Equal("0_Char(Clone)", Preview(shop).name);
		Assert.Same(shop.MenuShader, Preview(shop).Find("Render").renderer.material.shader);

		PlayerPrefs.SetInt("ActiveChar", 2);
		Cell(shop.CharactersCellMassive, CellType.Character, "Ch_24");
		PlayerLoop.Frame();
		// The third cell, keyed Ch_24, is not owned and 5000 coins do not pay for it, so the tap
		// changes neither the balance nor the active character.
		Focus(shop, shop.CharactersCellMassive.GetChild(2).GetComponent<StatCellSc>());
		Tap();
		Assert.Equal((5000, 0, 2), (Coins(), PlayerPrefs.GetInt("Ch_24"), PlayerPrefs.GetInt("ActiveChar")));
	}

	[Fact]
	public void SkullsAndHeadStartsCostTheirPriceAndAddOne ()
	{
		StatDisplaySc shop = Shop(12000);
		PlayerPrefs.SetInt("Sk_7", 1);
		StatCellSc skull = Cell(shop.AbilityCellMassive, CellType.UseAbility, "Sk_7");
		StatCellSc head = Cell(shop.AbilityCellMassive, CellType.UseAbility, "Sk_8");
		StatCellSc mega = Cell(shop.AbilityCellMassive, CellType.UseAbility, "Sk_9");
		Open(shop);
		Focus(shop, skull);
		Tap();
		Tap();
		// Two taps cost 1500 and then 2000, leaving 8500 coins. Sk_7 goes from 1 to 3.
		Assert.Equal((3, 12000 - 1500 - 2000), (PlayerPrefs.GetInt("Sk_7"), Coins()));
		Assert.Equal("3", skull.UsaBilityCount.GetComponent<TextMesh>().text);
		Focus(shop, head);
		Tap();
		Focus(shop, mega);
		Tap();
		// The head start and the other item cost 7500 together, 8500 − 1000. Another tap at 1000
		// coins buys nothing.
		Assert.Equal((1, 1, 1000), (PlayerPrefs.GetInt("Sk_8"), PlayerPrefs.GetInt("Sk_9"), Coins()));
		Tap();
		Assert.Equal((1, 1000), (PlayerPrefs.GetInt("Sk_9"), Coins()));
	}
	[Fact]
	public void CoinPacksFillTheSlotsFromTheStoreAndAreCreditedOnlyWhenPaid ()
	{
		IAP.products = Enumerable.Range(1, 4).Select(i => new IAPProduct { productId = "doz_" + i, title = "Pack " + i, description = "Coins", price = i + ".99", currencyCode = "USD" }).ToList();
		// The paid list is cleared here so that the first purchase below goes unpaid and must
		// credit nothing.
		IAP.paidProductIds.Clear();
		StatDisplaySc shop = Shop(0);
		// This value opens the shop on the coin-pack row. The 150 frames cover the slide-in and
		// the store's product reply.
		PlayerPrefs.SetInt("ShoptoInapp", 1);
		PlayerLoop.Run(150);
		myStoreKitGuiSc store = GameObject.Find("StoreKitEventListener").GetComponent<myStoreKitGuiSc>();
		StatCellSc[] packs = store.AppSlots.Select(t => t.GetComponent<StatCellSc>()).ToArray();
		Assert.True(shop.DataRecived && shop.ControlActive);
		Assert.Equal(new[] { "doz_1", "doz_2", "doz_3", "doz_4" }, packs.Select(p => p.MyId));
		Assert.Equal(("Pack 2", "2.99"), (packs[1].Name, packs[1].Price.Trim()));

		Focus(shop, packs[0]);
		Assert.Equal("1.99", shop.Price.GetComponent<TextMesh>().text.Trim());
		Tap();
		// An unpaid pack leaves the balance at 0 and still hands the controls back.
		Assert.Equal((0, "0"), (Coins(), Shown(shop)));
		Assert.True(shop.ControlActive);

		IAP.paidProductIds.AddRange(packs.Select(p => p.MyId));
		int[] credited = packs.Select(p =>
		{
			int before = Coins();
			Focus(shop, p);
			Tap();
			return Coins() - before;
		}).ToArray();
		// Four paid packs add 10000, 40000, 90000 and 200000, for 340000 in all.
		Assert.Equal(new[] { 10000, 40000, 90000, 200000 }, credited);
		Assert.Equal("340000", Shown(shop));
		Assert.True(shop.ControlActive);
	}

	[Fact]
	public void OtherBillingReceiversGiveTheControlsBackAndGetJarCreditsItsCells ()
	{
		StatDisplaySc shop = Open(Shop(0));
		Transform billing = Go("AndroidInApp", null, typeof(GUIText), typeof(MyAndroidInApp), typeof(GetJarControlSc));
		billing.GetComponent<MyAndroidInApp>().GuiText = billing.GetComponent<GUIText>();
		PlayerLoop.Frame();
		// Each failure reply, whatever its text, must make the shop's controls usable again.
		foreach (string failure in new[] { "purchaseFailedEventJs", "consumePurchaseFailedEventJs", "ReleaseControlBlock" })
		{
			shop.ControlActive = false;
			billing.SendMessage(failure, "declined");
			Assert.True(shop.ControlActive);
		}
		Assert.Equal(0, Coins());
		int[] credited = Enumerable.Range(1, 4).Select(cell =>
		{
			int before = Coins();
			billing.SendMessage("purchaseSucceededJs", cell);
			return Coins() - before;
		}).ToArray();
		// This receiver credits cells 1 to 4 with 2500, 25000, 75000 and 200000. These amounts
		// differ from the store path above.
		Assert.Equal(new[] { 2500, 25000, 75000, 200000 }, credited);
		Assert.Equal(Coins().ToString(), Shown(shop));
	}

	[Fact]
	public void PartnerCharactersStayLockedUntilThePartnerGameUnlocksThem ()
	{
		StatDisplaySc shop = Shop(50000);
		shop.spvtns = new[] { Cell(shop.CharactersCellMassive, CellType.Character, "Ch_17"), Cell(shop.CharactersCellMassive, CellType.Character, "Ch_18") };
		Go("Sound", null, typeof(AudioSource), typeof(SoundSc));
		NewGuiPopUp popUp = Go("PopUp", null, typeof(Canvas), typeof(NewGuiPopUp)).GetComponent<NewGuiPopUp>();
		foreach (string field in new[] { "titleText", "descrText" })
			typeof(NewGuiPopUp).GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(popUp, Go(field, null, typeof(UnityEngine.UI.Text)).GetComponent<UnityEngine.UI.Text>());
		Transform tryIt = Go("TryIt", null, typeof(UnityEngine.UI.Image));
		tryIt.GetComponent<UnityEngine.UI.Image>().material = new Material();
		TryItBtn button = tryIt.gameObject.AddComponent<TryItBtn>();
		typeof(TryItBtn).GetField("nGuiPopUp", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(button, popUp);
		Characters(shop);
		PlayerLoop.Run(150);
		Focus(shop, shop.spvtns[0]);
		Tap();
		// Coins cannot unlock these characters: 50000 buys neither of them, and the cell keeps its
		// "not bought" texture.
		Assert.Equal((0, 0, 50000), (PlayerPrefs.GetInt("Ch_17"), PlayerPrefs.GetInt("Ch_18"), Coins()));
		Assert.Equal("not bought", shop.spvtns[0].renderer.material.GetTexture("_Main").name);

		button.OnTryItPress();
		Assert.True(popUp.gameObject.activeSelf);
		popUp.OnOkPress();
		// Pressing OK in the popup opens only the promo address and unlocks nothing.
		Assert.Equal(new[] { CharactersHolder.promoLink }, Application.openedURLs);
		Assert.Equal(0, PlayerPrefs.GetInt("Ch_17"));

		shop.SendMessage("AddSpiritLevel");
		// The "AddSpiritLevel" message is what unlocks both cells and saves its own flag.
		Assert.Equal((1, 1, 1), (PlayerPrefs.GetInt("Ch_17"), PlayerPrefs.GetInt("Ch_18"), PlayerPrefs.GetInt("AddSpiritLevel")));
		Assert.All(shop.spvtns, c => Assert.Equal("bought", c.renderer.material.GetTexture("_Main").name));
		Focus(shop, shop.spvtns[1]);
		Tap();
		Assert.Equal((17, 50000), (PlayerPrefs.GetInt("ActiveChar"), Coins()));
	}
	[Theory]
	[InlineData(0, "mainMenu")]
	[InlineData(1, "StatScene")]
	public void BackLeavesTheShopForWhereItWasOpenedFrom (int cameFrom, string scene)
	{
		StatDisplaySc shop = Shop(0);
		PlayerPrefs.SetInt("CameFromStat", cameFrom);
		Open(shop);
		foreach (Transform b in new[] { shop.BuyBottn, shop.BigBuyBottn, shop.AddBottn, shop.UseBottn })
			b.collider.enabled = false;
		Button("Back", null).GetComponent<BottonSc>().Type = 6;
		Tap();
		Assert.Equal(scene, PlayerLoop.RequestedScene);
	}

	[Fact]
	public void BackKeyLeavesTheShopForTheStatsWhenTheSceneHolderSaysItCameFromThem ()
	{
		Open(Shop(0));
		Go("SceneStatHolder", null, typeof(StatHolderSc)).GetComponent<StatHolderSc>().ComeFromStats = true;
		Go("BackButton", null, typeof(BackButtonStore));
		// These menu flags are static and carry over between tests. Clearing them makes sure no
		// open menu takes the Escape key first.
		NewGuiPopUp.IsMenuActive = 0;
		FreePotionMenu.IsMenuActive = false;
		// The key is held for one frame and released on the next, a single press of Escape.
		Input.SetKey(KeyCode.Escape, true);
		PlayerLoop.Frame();
		Input.SetKey(KeyCode.Escape, false);
		PlayerLoop.Frame();
		Assert.Equal("StatScene", PlayerLoop.RequestedScene);
	}
}
