/*
 * Drives the menu's shop screens through real taps on a hand-built menu scene, one fresh scene per
 * test. The constructor resets the game, builds each panel under the exact child paths the menu
 * components look up, and then runs one frame so the scene's start code runs. Tests add the
 * buttons and items they need with the helpers below and tap them with OnMouseUpAsButton. Each
 * test then checks PlayerProgression, GameInfo and the visible texts. Each test ends by asserting
 * that the engine host recorded no exception.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// The menu's shop jobs (J6 fuel for gems, J7 garage, J8 tuning, J9 freak shop, J10 currency), each
/// through a tapped Button whose tag picks the MenuEvents handler. The menu holds only what those
/// handlers and the menu's start look up.
/// </summary>
public class MenuShopTests : GameHost
{
    readonly UIManagerMenu ui;
    readonly GameObject shopButton;

    /// <summary>
    /// xUnit builds a new instance for every test, so each test starts from a freshly initialised
    /// game and a new scene.
    /// </summary>
    public MenuShopTests()
    {
        // Runs first. The progression and window settings below come after it, so they hold for
        // the scene that is built next.
        BellariaUtils.InitGame();
        BillingService.Instance.CheckIfReady(); // MenuInit's billing ready check
        PlayerProgression.ShopTutorialCompleted = true; // the shop tutorial has its own tests
        GameInfo.CurrentWindow = Enums.Window.Start;
        GameInfo.PreviousWindow = Enums.Window.Start;

        // The MainCamera tag lets Camera.main find this camera, which the tuning-spot test moves.
        GameObject camera = Node(null, "Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        EngineHost.Spawn<MenuEvents>();
        EngineHost.Spawn<MenuSoundManager>();

        GameObject root = Node(null, "UI");
        ui = root.AddComponent<UIManagerMenu>();
        ui.ExtraIcons = new Sprite[6];
        // Assigns EpisodePanel and creates its Map Holder child in one expression.
        Node(ui.EpisodePanel = Node(root, "Episode Panel"), "Map Holder");
        ui.TopBar = Node(root, "Top Bar");
        ui.FuelContainer = Node(ui.TopBar, "Fuel");
        Add<TextMesh>(ui.FuelContainer, "Fuel Text");
        Add<FuelNotification>(ui.FuelContainer, "Fuel Icon");
        Node(ui.FuelContainer, "Fuel Progress Bar");
        ui.StatsContainer = Node(ui.TopBar, "Stats");
        Node(ui.StatsContainer, "Progress Bar");
        Add<TextMesh>(ui.StatsContainer, "Level Text");
        // Kept as a field because the gem-purchase and front-most tests both tap it.
        shopButton = Tagged(ui.TopBar, "Shop Button", "shop_button");
        Add<TextMesh>(ui.LoadingMask = Node(root, "Loading Mask"), "Text");
        ui.BottomBar = Node(root, "Bottom Bar");
        // Only the icon and text children are created here. Tests that need a working Previous
        // Button tag it themselves through Tagged on the same path.
        foreach (string b in new[] { "Previous", "Next" })
        {
            Add<SpriteRenderer>(ui.BottomBar, b + " Button/" + b + " Icon Sprite");
            Add<TextMesh>(ui.BottomBar, b + " Button/" + b + " Text");
        }
        ui.TabContainer = Node(root, "Tabs");
        // Tabs 1 to 3 each get a renderer and a sibling "Tab n Content". Upgrade items go into Tab
        // 1 Content, and the freak shop uses Tab 3 and Tab 3 Content.
        for (int i = 1; i <= 3; i++)
        {
            Add<SpriteRenderer>(ui.TabContainer, "Tab " + i);
            Node(ui.TabContainer, "Tab " + i + " Content");
        }

        ui.TuningPanel = Node(root, "Tuning Panel");
        // Built inactive, like the shop panel, so the menu starts on the start window and tuning
        // only shows when it is opened.
        ui.TuningPanel.SetActive(false);
        TuningPanel tuning = ui.TuningPanel.AddComponent<TuningPanel>();
        EngineHost.FillReferences(tuning);
        tuning.BrireRoCans = new Sprite[5];
        // The "Item" child is the spot the tuning test finds and watches for scale and depth.
        Add<RepositionGUI>(ui.TuningPanel, "Item");
        Add<ParticleSystem>(ui.TuningPanel, "Sparkles");

        ui.GaragePanel = Node(root, "Garage Panel");
        EngineHost.FillReferences(ui.GaragePanel.AddComponent<GaragePanel>());
        // The scroll's container is the same Car Holder that Car(n) fills, so the carousel walks
        // those slots.
        Add<CarScroll>(ui.GaragePanel, "Scroll").ScrollContainer = Node(ui.GaragePanel, "Car Holder");
        // Slots Car 1 and Car 2 map to vehicle codes 0 and 1.
        Car(1);
        Car(2);

        // The gem shop: one store row under the IAPItems list, and the shop's secret button.
        ui.ShopPanel = Node(root, "Shop Panel");
        ui.ShopPanel.SetActive(false);
        // Nested from the inside out: IAPItems on "Gem Items", a premium_credits_button at
        // Row/Gems 100 Button under it, and a Credit Price Text under that button.
        Add<TextMesh>(Tagged(Add<IAPItems>(ui.ShopPanel, "Gem Items").gameObject, "Row/Gems 100 Button", "premium_credits_button"), "Credit Price Text");
        Tagged(ui.ShopPanel, "Secret Buy Gems Button", "premium_credits_button");

        // Comes after every panel field on ui is assigned.
        EngineHost.FillReferences(ui);
        EngineHost.Spawn<TutorialShopManager>();
        // The menu's start code needs the whole hierarchy above, so this frame runs last.
        EngineHost.Frame(); // the menu scene starts
    }

    // A menu Button: its tag picks the MenuEvents handler.
    static GameObject Tag(GameObject go, string tag)
    {
        // Sets the tag and adds the Button. Returning the object lets callers chain Tag inside Tap
        // or Tagged.
        go.tag = tag;
        go.AddComponent<Button>();
        return go;
    }

    static GameObject Tagged(GameObject parent, string path, string tag)
    {
        return Tag(Node(parent, path), tag);
    }

    // A finger lifted on the button: the engine sends it OnMouseUpAsButton.
    static void Tap(GameObject button)
    {
        // Delivers the message straight to the button's components, so a test needs no input or
        // raycast.
        EngineHost.SendMessage(button, "OnMouseUpAsButton");
    }

    // A garage slot "Car n" with its snap point and menu car, as the garage prefab holds it.
    CarItem Car(int n)
    {
        GameObject slot = Node(ui.GaragePanel, "Car Holder/Car " + n);
        // The slot stays inactive while its children are added and only switches on at the end.
        // Its components' Awake/OnEnable therefore find the price tag, texts, snap point and menu
        // car.
        slot.SetActive(false);
        Tag(slot, "car_button");
        CarItem item = slot.AddComponent<CarItem>();
        // Slot n takes vehicle n-1: Car 2 becomes index 1, which is why the garage tests compare
        // against PlayerProgression.Vehicles[1].
        item.CarCode = (Enums.Vehicle)(n - 1);
        Add<TextMesh>(slot, "Price Tag/Price Text");
        Add<SpriteRenderer>(slot, "Panel");
        Add<TextMesh>(slot, "Car Name Text");
        Add<TextMesh>(slot, "Car Description Text");
        Node(slot, "Snap Point").tag = "snap_point";
        UpgradeGraphics car = Add<UpgradeGraphics>(slot, "Menu Car");
        EngineHost.FillReferences(car);
        // Set after FillReferences so the menu car shows the same vehicle as its slot.
        car.CarCode = item.CarCode;
        foreach (string part in new[] { "Wheel Front/Power Grip Sprite", "Wheel Back/Power Grip Sprite", "Boost Motors", "Dude Point" })
            Node(car.gameObject, part);
        slot.SetActive(true);
        return item;
    }

    CarItem Slot(int n)
    {
        // Looks the slot up by its path again, so a test gets the CarItem that lives in the
        // hierarchy.
        return ui.GaragePanel.transform.FindChild("Car Holder/Car " + n).GetComponent<CarItem>();
    }

    // An item built inactive and switched on, so its Awake/OnEnable see what the scene gives it.
    static T Item<T>(GameObject parent, string path, string tag, System.Action<T> set) where T : Component
    {
        GameObject go = Node(parent, path);
        go.SetActive(false);
        Tag(go, tag);
        T item = go.AddComponent<T>();
        set(item);
        go.SetActive(true);
        return item;
    }

    UpgradeItem Upgrade(Enums.CarUpgrade type)
    {
        // The item's name is the enum value's text, so TopSpeed lands at "Tab 1 Content/TopSpeed".
        return Item<UpgradeItem>(ui.TabContainer, "Tab 1 Content/" + type, "upgrade_button", u =>
        {
            u.UpgradeType = type;
            u.PriceTag = Node(u.gameObject, "Price Tag");
            Add<TextMesh>(u.gameObject, "Price Tag/Price Text");
            Node(u.gameObject, "Price Tag/Credit Icon");
            Node(u.gameObject, "Price Tag/Premium Credit Icon");
            // Seven level sprites, one for each of the seven levels the tire tests reach.
            Add<SpriteRenderer>(u.gameObject, "Level Indicator").gameObject.AddComponent<LevelBar>().LevelSprites = new Sprite[7];
        });
    }

    [Fact]
    public void CarButtonBrowsesRefusesWithoutGemsBuysForGemsAndChoosesTheActiveCar()
    {
        // The new player's active car is Car 1, so the first tap on Car 2 only moves the carousel.
        CarItem lowRider = Slot(2);
        Tap(lowRider.gameObject); // browsing: the carousel stops at car 2
        Assert.Same(PlayerProgression.Vehicles[1], GameInfo.CurrentVehicle);

        // The car costs 125 gems and the player has 100, so the tap opens the shop and charges
        // nothing.
        Tap(lowRider.gameObject); // 125 gems, the new player has 100
        Assert.False(lowRider.Vehicle.Bought);
        Assert.Equal(100, PlayerProgression.PremiumCredits);
        Assert.Equal(Enums.Window.Shop, GameInfo.CurrentWindow);

        PlayerProgression.PremiumCredits = 200;
        // With 200 gems, 200 - 125 = 75 remain, and the bought car's price tag is hidden.
        Tap(lowRider.gameObject);
        Assert.True(lowRider.Vehicle.Bought);
        Assert.Equal(75, PlayerProgression.PremiumCredits);
        Assert.False(lowRider.transform.FindChild("Price Tag").gameObject.activeSelf);

        // A bought car under the carousel becomes the active car (index 1). Tuning opens with the
        // car prefab moved under the tuning panel.
        Tap(lowRider.gameObject); // a bought car is chosen and tuned
        Assert.Equal(1, PlayerProgression.LastActiveVehicle);
        Assert.Equal(Enums.Window.Tuning, GameInfo.CurrentWindow);
        Assert.Same(ui.TuningPanel.transform, GameInfo.CarPrefab.transform.parent);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheTuningSpotThatFollowsTheScreenKeepsItsScaleAndItsDepth()
    {
        // The camera sits 10 units in front of the scene, so a screen-following position could
        // pick up a z that is not 0.
        Camera.main.transform.position = new Vector3(0, 0, -10); // as the menu scene holds it
        RepositionGUI spot = ui.TuningPanel.transform.FindChild("Item").GetComponent<RepositionGUI>();
        spot.Scale = 0.5f;
        spot.Run = true;

        // Tapping the active car goes straight to tuning.
        Tap(Slot(1).gameObject); // the active car: tuning, with the car on the spot
        // Two frames let the spot follow the screen after tuning opens. The spot's scale must come
        // out as 0.5 on every axis, and both the spot and the car must stay at z 0.
        EngineHost.Frame();
        EngineHost.Frame();
        Assert.Equal(new Vector3(0.5f, 0.5f, 0.5f), spot.transform.localScale);
        Assert.Equal(0, spot.transform.position.z);
        Assert.Equal(0, GameInfo.CarPrefab.transform.position.z);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheGaragesPreviousButtonMakesTheMapTheCurrentWindow()
    {
        // Opens the garage directly, without taps.
        ui.LoadGarage();
        // Previous from the garage shows the episode panel again and records the episode selector
        // as the current window.
        Tap(Tagged(ui.BottomBar, "Previous Button", "previous_button"));
        Assert.True(ui.EpisodePanel.activeSelf);
        Assert.Equal(Enums.Window.EpisodeSelector, GameInfo.CurrentWindow);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void UpgradeButtonChargesThePriceListAndRaisesTheLevelOrAsksForTheMissingCoins()
    {
        ui.LoadTuning();
        UpgradeItem speed = Upgrade(Enums.CarUpgrade.TopSpeed);
        FreakData.Vehicle hillbilly = GameInfo.CurrentVehicle;
        // At level 1 the price is Prices[0]. After one upgrade it is Prices[1], so the price index
        // is the current level minus one.
        Assert.Equal((int)hillbilly.Prices[0], speed.Price);
        // 10000 coins pay for the first upgrade. The second tap relies on 10000 - Prices[0] being
        // less than Prices[1].
        PlayerProgression.Credits = 10000;

        Tap(speed.gameObject);
        Assert.Equal(2, hillbilly.TopSpeedUpgrades);
        Assert.Equal(10000 - (int)hillbilly.Prices[0], PlayerProgression.Credits);
        Assert.Equal((int)hillbilly.Prices[1], speed.Price);
        Assert.Equal(speed.Price.ToString(), speed.transform.FindChild("Price Tag/Price Text").GetComponent<TextMesh>().text);

        int credits = PlayerProgression.Credits;
        // When coins fall short, the use-gems window opens, and neither the level nor the coins
        // change.
        Tap(speed.gameObject); // not enough coins: the use-gems dialog, nothing charged
        Assert.Equal(2, hillbilly.TopSpeedUpgrades);
        Assert.Equal(credits, PlayerProgression.Credits);
        Assert.Equal(Enums.Window.UseGems, GameInfo.CurrentWindow);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheSixthUpgradeCostsGemsAndTheSeventhLocksTheItem()
    {
        // Level 6 takes the price at index 5, which is charged in gems rather than coins.
        GameInfo.CurrentVehicle.TireUpgrades = 6;
        ui.LoadTuning();
        UpgradeItem tires = Upgrade(Enums.CarUpgrade.Tires);
        Assert.Equal(Enums.CreditType.PremiumCredits, tires.CreditType);
        int credits = PlayerProgression.Credits;

        Tap(tires.gameObject);
        Assert.Equal(7, GameInfo.CurrentVehicle.TireUpgrades);
        // The player starts with 100 gems, so only Prices[5] leaves them and the coin balance is
        // untouched.
        Assert.Equal(100 - (int)GameInfo.CurrentVehicle.Prices[5], PlayerProgression.PremiumCredits);
        Assert.Equal(credits, PlayerProgression.Credits);
        Assert.True(tires.MaxLevel);
        // At level 7 the item is at its top level and its collider is switched off, so it cannot
        // be tapped again.
        Assert.False(tires.collider2D.enabled);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AnUpgradeAtTheTopForOneCarIsForSaleAgainWhenACarBelowItIsTuned()
    {
        // Car 1's tires start at the top level, and car 2 is marked as bought so that a second tap
        // on it goes to tuning and not to the shop.
        GameInfo.CurrentVehicle.TireUpgrades = 7;
        PlayerProgression.Vehicles[1].Bought = true;
        Node(Slot(1).gameObject, "Garage Slot");
        Tap(Slot(1).gameObject); // tuning the active car
        UpgradeItem tires = Upgrade(Enums.CarUpgrade.Tires);
        tires.transform.FindChild("Price Tag/Price Text").gameObject.AddComponent<Translatable>();
        Assert.True(tires.MaxLevel);

        // Leaves the car tab for the freak tab before going back, so the car tab has to show again
        // when car 2 is tuned.
        Tap(Tag(ui.TabContainer.transform.FindChild("Tab 3").gameObject, "freak_tab"));
        Tap(Tagged(ui.BottomBar, "Previous Button", "previous_button")); // back to the garage
        Tap(Slot(2).gameObject); // browsing to car 2
        Tap(Slot(2).gameObject); // tuning it: the car tab shows again
        // Against car 2 the same item is unlocked again and priced at car 2's level-1 tire price.
        Assert.False(tires.MaxLevel);
        Assert.True(tires.collider2D.enabled);
        Assert.Equal((int)PlayerProgression.Vehicles[1].Prices[0], tires.Price);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FreakShopSellsTheBoostThenShotsGripsAndSpringsForGems()
    {
        // 200 gems pay for the boost and one shot of each kind: 200 - 100 - 15 - 20 - 5 = 60.
        PlayerProgression.PremiumCredits = 200;
        ui.LoadTuning();
        GameObject freakTab = Tag(ui.TabContainer.transform.FindChild("Tab 3").gameObject, "freak_tab");
        GameObject content = ui.TabContainer.transform.FindChild("Tab 3 Content").gameObject;
        BoostItem boost = null;
        // The item keeps two prices. The item's 100 buys the boost itself, and the BoostItem's 15
        // buys one more shot.
        FreakShopItem boostItem = Item<FreakShopItem>(content, "Boost", "freakstuff_button", f =>
        {
            f.FreakItemCode = Enums.FreakItem.Boost;
            f.CreditType = Enums.CreditType.PremiumCredits;
            f.Price = 100;
            Add<TextMesh>(f.PriceTag = Node(f.gameObject, "Price Tag"), "Price Text");
            boost = f.gameObject.AddComponent<BoostItem>();
            boost.Price = 15;
            boost.BuyShotButton = Tagged(f.gameObject, "Buy Shot", "buy_shot_button");
            boost.ShotCount = Add<TextMesh>(f.gameObject, "Shot Count").gameObject;
            boost.ShotText = Node(f.gameObject, "Shot Text");
        });
        // Grip and spring are not freak items themselves. Only their Buy buttons are tagged, so
        // only the shot purchase is tapped.
        GripItem grip = Item<GripItem>(content, "Grip", "Untagged", g =>
        {
            g.Price = 20;
            g.BuyShotButton = Tagged(g.gameObject, "Buy Grip", "buy_grip_button");
            g.ShotCount = Add<TextMesh>(g.gameObject, "Grip Count").gameObject;
            g.ShotText = Node(g.gameObject, "Grip Text");
        });
        SpringItem spring = Item<SpringItem>(content, "Spring", "Untagged", s =>
        {
            s.Price = 5;
            s.BuyShotButton = Tagged(s.gameObject, "Buy Spring", "buy_spring_button");
            s.ShotCount = Add<TextMesh>(s.gameObject, "Spring Count").gameObject;
            s.ShotText = Node(s.gameObject, "Spring Text");
        });

        Tap(freakTab);
        Assert.True(content.activeSelf);
        // Buying the boost switches it on with 3 shots and hides its price tag. One bought shot
        // then makes the count 4, and the shot text shows "4".
        Tap(boostItem.gameObject);
        Assert.True(GameInfo.BoostEnabled);
        Assert.Equal(3, GameInfo.BoostCount);
        Assert.False(boostItem.PriceTag.activeSelf);

        Tap(boost.BuyShotButton);
        Assert.Equal(4, BellariaUtils.GetFreakItem<FreakData.Boost>().Count);
        Assert.Equal("4", boost.ShotCount.GetComponent<TextMesh>().text);
        // The first grip or spring shot also switches that item on.
        Tap(grip.BuyShotButton);
        Assert.Equal(1, BellariaUtils.GetFreakItem<FreakData.PowerGrip>().Count);
        Assert.True(GameInfo.PowerGripEnabled);
        Tap(spring.BuyShotButton);
        Assert.Equal(1, GameInfo.SpringCount);
        Assert.True(GameInfo.SpringEnabled);
        Assert.Equal(200 - 100 - 15 - 20 - 5, PlayerProgression.PremiumCredits);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FreakShopGivesTheGhostCarForItsPriceAndASecondTapOnlySwitchesItOff()
    {
        // 460 gems less the 450 price leaves 10. The second tap must not charge again.
        PlayerProgression.PremiumCredits = 460;
        ui.LoadTuning();
        Tap(Tag(ui.TabContainer.transform.FindChild("Tab 3").gameObject, "freak_tab"));
        FreakShopItem ghost = Item<FreakShopItem>(ui.TabContainer, "Tab 3 Content/Ghost Car", "freakstuff_button", f =>
        {
            f.FreakItemCode = Enums.FreakItem.GhostCar;
            f.CreditType = Enums.CreditType.PremiumCredits;
            f.Price = 450;
            Add<TextMesh>(f.PriceTag = Node(f.gameObject, "Price Tag"), "Price Text");
        });

        Tap(ghost.gameObject);
        Assert.True(BellariaUtils.GetFreakItem<FreakData.GhostCar>().Bought);
        Assert.True(GameInfo.GhostEnabled);
        Assert.False(ghost.PriceTag.activeSelf);
        // A bought ghost car is only toggled. The second tap switches it off and leaves the
        // balance at 10.
        Tap(ghost.gameObject);
        Assert.False(GameInfo.GhostEnabled);
        Assert.Equal(10, PlayerProgression.PremiumCredits);
        Assert.Empty(EngineHost.Exceptions);
    }

    // The fuel window, closed, with its content as the prefab holds it.
    FuelDialog FuelWindow()
    {
        // The fuel timer text lives on the top bar, beside the fuel panel.
        Add<FuelGod>(ui.TopBar, "Fuel God").TimerText = Add<TextMesh>(ui.TopBar, "Fuel Timer");
        ui.FuelPanel = Node(ui.gameObject, "Fuel Panel");
        // Built inactive, so the fuel window starts closed and opens only through the fuel button.
        ui.FuelPanel.SetActive(false);
        FuelDialog dialog = ui.FuelPanel.AddComponent<FuelDialog>();
        EngineHost.FillReferences(dialog);
        dialog.WatchADButton = Tagged(ui.FuelPanel, "Watch Ad", "watch_ad_button");
        Add<TextMesh>(dialog.NormalFuelContent, "ReFuel Time");
        Add<TextMesh>(dialog.NormalFuelContent, "ReFuel Time Description");
        dialog.RefillFuelButton = Tagged(ui.FuelPanel, "Refill", "fuel_refill_button");
        // Refill costs 10 gems and unlimited fuel costs 50. The fuel test traces 100 → 90 → 40.
        dialog.RefillFuelButton.AddComponent<ShopItem>().Price = 10;
        dialog.UnlimitedFuelButton = Tagged(ui.FuelPanel, "Unlimited", "unlimited_fuel_button");
        dialog.UnlimitedFuelButton.AddComponent<ShopItem>().Price = 50;
        return dialog;
    }

    [Fact]
    public void FuelWindowRefillsTheTankForGemsAndSellsUnlimitedFuel()
    {
        FuelDialog dialog = FuelWindow();
        // A full tank is 10, so using 7 leaves 3. The refill brings it back to 10, and the top bar
        // shows "10/10".
        BellariaUtils.UseFuel(7);

        Tap(Tagged(ui.TopBar, "Fuel Button", "fuel_button"));
        Assert.Equal(Enums.Window.Fuel, GameInfo.CurrentWindow);
        // A frame passes after the window opens, before its buttons are tapped.
        EngineHost.Frame();
        Tap(dialog.RefillFuelButton);
        Assert.Equal(10, PlayerProgression.Fuel);
        Assert.Equal(90, PlayerProgression.PremiumCredits);
        Assert.Equal("10/10", ui.FuelContainer.transform.FindChild("Fuel Text").GetComponent<TextMesh>().text);

        Tap(dialog.UnlimitedFuelButton);
        Assert.True(PlayerProgression.UnlimitedFuel);
        Assert.Equal(40, PlayerProgression.PremiumCredits);
        // Once fuel is unlimited, the dialog swaps its normal fuel content for the unlimited one.
        Assert.True(dialog.UnlimitedFuelContent.activeSelf);
        Assert.False(dialog.NormalFuelContent.activeSelf);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void FuelWindowsTimerIsLabelledAsTheTimeToAFullTank()
    {
        FuelDialog dialog = FuelWindow();
        // With fuel below full, the window's description reads as the time until the tank is full.
        BellariaUtils.UseFuel(2);

        Tap(Tagged(ui.TopBar, "Fuel Button", "fuel_button"));
        EngineHost.Frame();
        Assert.Equal("Full tank in", dialog.NormalFuelContent.transform.FindChild("ReFuel Time Description").GetComponent<TextMesh>().text);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void CreditsButtonTurnsGemsIntoCoinsOnlyWhenTheGemsAreThere()
    {
        GameObject coins = Tagged(ui.ShopPanel, "Coins 5000", "credits_button");
        // The button's Parameter is the number of coins to buy. This tap asks for 5000.
        coins.GetComponent<Button>().Parameter = 5000;

        // The new player has 5000 coins and 100 gems. After the exchange, 10000 coins and 98 gems
        // mean 5000 coins cost 2 gems.
        Tap(coins);
        Assert.Equal(10000, PlayerProgression.Credits);
        Assert.Equal(98, PlayerProgression.PremiumCredits);
        Assert.Equal("10000", ui.CreditsText.text);

        // With one gem, too few for the price, a second tap changes neither balance.
        PlayerProgression.PremiumCredits = 1;
        Tap(coins);
        Assert.Equal(10000, PlayerProgression.Credits);
        Assert.Equal(1, PlayerProgression.PremiumCredits);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void TheRewardAdsPayCoinsAndFuelOnlyForAnAdThatFinishes()
    {
        GameObject coinsAd = Tagged(ui.ShopPanel, "Reward Ad", "watch_store_reward_ad");
        GameObject fuelAd = Tagged(ui.TopBar, "Watch Ad", "watch_ad_button");
        // Starts from 10 fuel, so 7 are left.
        BellariaUtils.UseFuel(3);

        // With the ad result set to Failed, neither ad pays: coins stay at the starting 5000 and
        // fuel stays at 7.
        Advertisement.Result = ShowResult.Failed;
        Tap(coinsAd);
        Tap(fuelAd);
        // Switched to Finished only after the failed taps. The checks that follow confirm the
        // failed ads paid nothing.
        Advertisement.Result = ShowResult.Finished;
        Assert.Equal(5000, PlayerProgression.Credits);
        Assert.Equal(7, PlayerProgression.Fuel);

        // The same buttons, tapped again at once, now pay: 5000 more coins and a tank back to 10.
        Tap(coinsAd); // no wait after a failed ad
        Tap(fuelAd);
        Assert.Equal(10000, PlayerProgression.Credits);
        Assert.Equal(10, PlayerProgression.Fuel);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AGemPurchaseRefusedByTheStoreAddsNothingAndAPaidOneAddsTheGems()
    {
        // The top bar's shop button opens the shop window.
        Tap(shopButton);
        Assert.Equal(Enums.Window.Shop, GameInfo.CurrentWindow);
        GameObject gems100 = ui.ShopPanel.transform.FindChild("Gem Items/Row/Gems 100 Button").gameObject;
        Assert.Equal(100, gems100.GetComponent<Button>().Parameter);

        // The refused purchase leaves the gems at 100 and nothing pending, and the loading mask is
        // hidden again.
        Tap(gems100);
        Assert.Equal(100, PlayerProgression.PremiumCredits);
        Assert.Equal(0, PlayerProgression.AmountOfPurchasedCurrency);
        Assert.False(ui.LoadingMask.activeSelf);

        // The stand-in refuses every purchase the game starts, so the store's later payment is
        // played with the amount a started purchase keeps pending.
        PlayerProgression.AmountOfPurchasedCurrency = 100;
        // Completes the store purchase of the 100-gem product. The pending 100 is added to the 100
        // already held, making 200, and the player is then marked as paid.
        Unibiller.CompletePurchaseForTest("com.talvino.gems.100");
        Assert.Equal(200, PlayerProgression.PremiumCredits);
        Assert.True(PlayerProgression.Paid);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void ThePartOfTheShopButtonRaisedInFrontWhileTheShopIsOpenGoesBackWhenItCloses()
    {
        // A child at the button's origin. ZValue -2 is the depth it should take while the shop is
        // open.
        FrontMostHack icon = Add<FrontMostHack>(shopButton, "Icon"); // at the button's origin
        icon.ZValue = -2;
        // The shop panel is tagged as the shop window, and its close_button is a child of it.
        ui.ShopPanel.tag = "shop_window";
        GameObject close = Tagged(ui.ShopPanel, "Close Button", "close_button");

        Tap(shopButton);
        // Opening the shop moves the icon to z -2, and closing it returns the icon to z 0.
        Assert.Equal(-2, icon.transform.localPosition.z);
        Tap(close);
        Assert.Equal(0, icon.transform.localPosition.z);
        Assert.Empty(EngineHost.Exceptions);
    }
}
