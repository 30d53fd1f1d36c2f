/*
 * Builds the three scenes in code: Register maps each name to a builder, and Engine.Load runs that
 * builder when the scene loads. Each builder creates objects with Make and its helpers, adds
 * components and writes their private serialized fields through Set, which searches the type and
 * its base types by reflection. Within a builder the order matters: an object a field refers to is
 * made before the component holding it, and back references, such as the choosers' action buttons
 * and the game-over screen's manager, are set once both ends exist.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Spine.Unity;
using UI.Root;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Upgrades;

/// <summary>
/// What the editor's scene files would hold: the objects of MainMenu, Game and Shop, their
/// components, the fields the inspector sets and the buttons' listeners.
/// </summary>
public static class Scenes
{
    /// <summary>The PlayerPrefs name of the lives a run starts with, upgraded by the Kennel.</summary>
    public const string LifeCountPrefs = "LIFE_COUNT";

    public static void Register()
    {
        // AddScene keys by name, so registering again replaces a builder rather than adding a
        // second one.
        Engine.AddScene("MainMenu", BuildMainMenu);
        Engine.AddScene("Game", BuildGame);
        Engine.AddScene("Shop", BuildShop);
    }

    private static void BuildMainMenu()
    {
        MakeCamera();
        Make("Start").AddComponent<GameInitializer>();
        MakeCounter();

        // A Filled image at fillAmount 0 starts empty; LoadLevel passes it on to
        // Functions.LoadSceneAsync as its loading image.
        var loading = MakeImage("Loading", null);
        loading.type = Image.Type.Filled;
        loading.fillAmount = 0f;
        // No button calls this directly; ChosenPlayer holds it as _loadLevelScript.
        var loadLevel = Make("LoadLevel").AddComponent<LoadLevel>()
            .Set("_levelName", "Game").Set("_loadingImage", loading);

        // An inactive root: Engine.Load wakes only active roots, so the Border template under it
        // is never woken and never counted by Engine.Active.
        var prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        var border = MakeImage("Border", prefabs.transform);
        border.color = new Color(1f, 1f, 1f, 0f);

        // The numbers match list positions, and only the first skin of each list starts unlocked;
        // each Special-currency skin carries the name of its special currency as specialName.
        var backgrounds = MakeChooser("Backgrounds", border, new List<Skin>
        {
            MakeSkin(0, "BACKGROUND_MEADOW", CurrencyType.Money, 0, unlocked: true),
            MakeSkin(1, "BACKGROUND_BEACH", CurrencyType.Money, 10),
            MakeSkin(2, "BACKGROUND_SPACE", CurrencyType.Special, 3, "BACKGROUND1"),
        });
        var players = MakeChooser("Players", border, new List<Skin>
        {
            MakeSkin(0, "PLAYER_DOG", CurrencyType.Money, 0, unlocked: true),
            MakeSkin(1, "PLAYER_CAT", CurrencyType.Money, 20),
            MakeSkin(2, "PLAYER_FOX", CurrencyType.Special, 3, "PLAYER1"),
            MakeSkin(3, "PLAYER_UNICORN", CurrencyType.Money, 0, microTransaction: true),
        });
        // Starts hidden; ChosenBackground names this chooser as its _nextScript, and its Back
        // button calls backgroundChosen.RevertSkin.
        players.gameObject.SetActive(false);

        // The background choice refers on to the player chooser, while the player choice holds
        // loadLevel instead of a next chooser; both chosen images start fully transparent.
        var backgroundChosen = Make("ChosenBackground").AddComponent<ChosenSkin>()
            .Set("_currentScript", backgrounds).Set("_nextScript", players)
            .Set("_image", MakeImage("ChosenBackgroundImage", null, new Color(1f, 1f, 1f, 0f)));
        var playerChosen = Make("ChosenPlayer").AddComponent<ChosenSkin>()
            .Set("_currentScript", players).Set("_loadLevelScript", loadLevel)
            .Set("_image", MakeImage("ChosenPlayerImage", null, new Color(1f, 1f, 1f, 0f)));

        // These are set only now because their listeners capture backgroundChosen and
        // playerChosen, which are made after the choosers; each Choose button passes the key
        // string for its category.
        backgrounds.Set("_actionButtons", new[]
        {
            MakeButton("Choose", backgrounds.transform, () => backgroundChosen.ChooseSkin("BACKGROUND")),
            MakeButton("Shop", backgrounds.transform, Functions.LoadShop),
        });
        players.Set("_actionButtons", new[]
        {
            MakeButton("Choose", players.transform, () => playerChosen.ChooseSkin("PLAYER")),
            MakeButton("Back", players.transform, backgroundChosen.RevertSkin),
        });
    }

    /// <summary>A chooser is its own canvas: its first child holds the three skin images.</summary>
    private static ChooseSkin MakeChooser(string name, Image border, List<Skin> skins)
    {
        var chooser = Make(name);
        var panel = Make(name + "Skins", chooser.transform);
        var images = new List<Image>();
        // Three slots at x = 300 × (a − 1), giving −300, 0 and 300, with the middle one (a = 1)
        // scaled to 1.5.
        for (int a = 0; a < 3; a++)
        {
            var image = MakeImage(name + "Skin" + a, panel.transform);
            image.transform.position = new Vector3(300f * (a - 1), 0f);
            image.transform.localScale = a == 1 ? Vector3.one * 1.5f : Vector3.one;
            images.Add(image);
        }
        var chooseSkin = chooser.AddComponent<ChooseSkin>();
        // Scroll gets 0 for Left and 2 for Right, the same indices as the left and right slots in
        // _images.
        return chooseSkin.Set("_images", images)
            .Set("_scrollButtons", new[]
            {
                MakeButton("Left", chooser.transform, () => chooseSkin.Scroll(0)),
                MakeButton("Right", chooser.transform, () => chooseSkin.Scroll(2)),
            })
            .Set("_parentCanvas", chooser.transform)
            .Set("_costText", MakeText("Cost", chooser.transform))
            .Set("_borderSkinPrefab", border)
            .Set("_skinsAvailable", skins);
    }

    private static Skin MakeSkin(int number, string uniqueName, CurrencyType type, float cost,
        string specialName = "", bool unlocked = false, bool microTransaction = false)
    {
        // Each skin's sprite is named after its unique name; Money skins keep the empty
        // specialName default.
        return new Skin().Set("_number", number).Set("_image", new Sprite { name = uniqueName })
            .Set("_uniqueName", uniqueName).Set("_type", type).Set("_specialName", specialName)
            .Set("_isMicroTransaction", microTransaction).Set("_cost", cost).Set("_unlocked", unlocked);
    }

    private static void BuildGame()
    {
        MakeCamera();

        // The runner gets a Collider2D and a 1 × 1 rect, like each pickup's rect.
        var runner = Make("Runner", null, -4f, -2f);
        runner.AddComponent<Collider2D>();
        runner.GetComponent<RectTransform>().sizeDelta = new Vector2(1f, 1f);
        // This shares LifeCountPrefs with the Kennel's ability in BuildShop, and Runner.Awake
        // takes its starting lives from this property.
        var runnerScript = runner.AddComponent<Runner>().Set("_properties", new List<PlayerProperty>
        {
            new PlayerProperty(PlayerAbility.LifeCount, 3, LifeCountPrefs),
        });
        var animal = Make("Animal", runner.transform);
        animal.AddComponent<Animator>();
        animal.AddComponent<SetAnimalAnimation>();

        var chaser = Make("Chaser", null, -8f, -3f).AddComponent<Chaser>();
        var lifeCounter = Make("Lives").AddComponent<LifeCounter>()
            .Set("_imageFeedback", MakeImage("LivesFill", null))
            .Set("_textFeedback", MakeText("LivesText", null));
        var sound = MakeSound("cookie", "special");

        var collectibles = new List<Collectible>();
        // Four Food pickups then one Special, at x = 9 + 3a: 9, 12, 15 and 18, then 21 for
        // Special1. GameManager records these as start positions and puts each pickup back there
        // once it goes inactive.
        for (int a = 0; a < 5; a++)
        {
            var type = a < 4 ? CollectibleItem.Food : CollectibleItem.Special;
            var pickup = Make(type == CollectibleItem.Food ? "Food" + (a + 1) : "Special1", null, 9f + 3f * a, -2f);
            pickup.GetComponent<RectTransform>().sizeDelta = new Vector2(1f, 1f);
            collectibles.Add(pickup.AddComponent<Collectible>().Set("_type", type)
                .Set("_collectibleRectTrans", pickup.GetComponent<RectTransform>()));
        }

        // An inactive holder for the collect-effect template, which GameManager copies at each
        // catch position.
        var prefabs = Make("Prefabs");
        prefabs.SetActive(false);
        var effect = Make("CollectEffect", prefabs.transform).AddComponent<CollectibleEffect>();

        var obstacle = Make("Obstacle", null, 6f, -2f);
        // The SkeletonGraphic and the randomizer both sit on the obstacle itself; the two looks
        // are a rock shifted 0.5 up and a log shifted 0.2 up and turned 90 degrees.
        obstacle.AddComponent<ObstacleSpineRandom>()
            .Set("_skeletonScript", obstacle.AddComponent<SkeletonGraphic>())
            .Set("_obstacleTypes", new List<ObstacleSpineAnimator>
            {
                MakeLook("rock", new Vector3(0f, 0.5f), 0f),
                MakeLook("log", new Vector3(0f, 0.2f), 90f),
            });

        var gameOver = Make("GameOver");
        var gameOverScreen = gameOver.AddComponent<GameOverScreen>()
            .Set("_cookieText", MakeText("GameOverCookies", gameOver.transform))
            .Set("_distanceText", MakeText("GameOverDistance", gameOver.transform))
            .Set("_runner", runnerScript);
        MakeButton("Menu", gameOver.transform, Functions.LoadMenu);
        MakeButton("Shop", gameOver.transform, Functions.LoadShop);
        // The screen is hidden after its buttons are added, so it waits for GameManager.GameOver
        // to activate it.
        gameOver.SetActive(false);

        var manager = Make("GameManager").AddComponent<GameManager>()
            .Set("_runner", runnerScript).Set("_chaser", chaser).Set("_lifeCounter", lifeCounter)
            .Set("_soundManager", sound).Set("_collectEffectPrefab", effect)
            .Set("_gameOverScreen", gameOverScreen).Set("_collectibles", collectibles);
        // This is set last because the manager is made after the screen, and each refers to the
        // other.
        gameOverScreen.Set("_manager", manager);
    }

    private static ObstacleSpineAnimator MakeLook(string skeleton, Vector3 shift, float rotation)
    {
        return new ObstacleSpineAnimator().Set("_skeletonData", new SkeletonDataAsset { name = skeleton })
            .Set("_positionShift", shift).Set("_rotation", rotation);
    }

    private static void BuildShop()
    {
        MakeCamera();
        MakeCounter();
        // The clip order is the index that OneShotSound.PlaySoundOfIndex takes: 0 is "open", 1 to
        // 4 are the buy clips and 5 is "refused".
        var sound = MakeSound("open", "buy1", "buy2", "buy3", "buy4", "refused");

        // This window is index 0 in the popup list, so ActivateWindowOfIndex(0) shows it; it
        // starts hidden below.
        var window = Make("Window0");
        // Passing null leaves this button without a listener; the Kennel's Building holds it as
        // _upgradeButton.
        var upgrade = MakeButton("Upgrade", window.transform, null);
        var description = new BuildingDescription().Set("_nameText", MakeText("WindowName", window.transform))
            .Set("_levelText", MakeText("WindowLevel", window.transform))
            .Set("_descriptionText", MakeText("WindowDescription", window.transform))
            .Set("_valueText", MakeText("WindowValue", window.transform))
            .Set("_nextValueText", MakeText("WindowNextValue", window.transform))
            .Set("_costText", MakeText("WindowCost", window.transform))
            .Set("_buildingImage", MakeImage("WindowBuilding", window.transform))
            .Set("_animalImage", MakeImage("WindowAnimal", window.transform))
            .Set("_animalSprite", new Sprite { name = "dog" })
            .Set("_name", "Kennel").Set("_description", "Lives at the start of a run");
        window.SetActive(false);
        var windowManager = Make("Popups").AddComponent<PopupWindowManager>()
            .Set("_windows", new List<GameObject> { window });

        var kennel = Make("Kennel", null, -3f, 0f);
        var building = kennel.AddComponent<Building>();
        // Holds the cost settings and the ability the Kennel upgrades: LifeCount at 3 under the
        // same PlayerPrefs name that Runner reads in the Game scene.
        var info = new BuildingInfo().Set("_connectedBuilding", building).Set("_currentCost", 10)
            .Set("_costDifference", 5).Set("_ability", new PlayerProperty(PlayerAbility.LifeCount, 3, LifeCountPrefs));
        // The curve runs from 3 at time 1 to 27 at time 25.
        building.Set("_uniqueName", "Kennel").Set("_buildingInfo", info)
            .Set("_valuesCurve", new AnimationCurve(new Keyframe(1f, 3f), new Keyframe(25f, 27f)))
            .Set("_upgradeButton", upgrade).Set("_buildingRenderer", kennel.AddComponent<Image>())
            .Set("_levelDisplay", MakeText("KennelLevel", kennel.transform)).Set("_description", description)
            .Set("_windowManager", windowManager).Set("_soundToPlay", sound);
        // Clicking the kennel itself calls BuildingClicked; this is a second Button, separate from
        // the Upgrade one.
        kennel.AddComponent<Button>().onClick.AddListener(building.BuildingClicked);

        MakeButton("Menu", null, Functions.LoadMenu);
    }

    private static void MakeCamera()
    {
        Make("Main Camera").AddComponent<Camera>().orthographicSize = 5f;
    }

    private static void MakeCounter()
    {
        Make("Counter").AddComponent<CurrencyCounter>().Set("_counterText", MakeText("Cookies", null))
            .Set("_currencyType", CurrencyType.Money);
    }

    private static OneShotSound MakeSound(params string[] clips)
    {
        var sound = Make("Sound");
        var list = new List<AudioClip>();
        foreach (var clip in clips) list.Add(new AudioClip { name = clip });
        return sound.AddComponent<OneShotSound>().Set("_source", sound.AddComponent<AudioSource>()).Set("_clips", list);
    }

    /// <summary>
    /// Only x and y are taken, so z is always 0, and the position is set after parenting.
    /// </summary>
    private static GameObject Make(string name, Transform parent = null, float x = 0f, float y = 0f)
    {
        var gameObject = new GameObject(name);
        if (parent != null) gameObject.transform.SetParent(parent);
        gameObject.transform.position = new Vector3(x, y);
        return gameObject;
    }

    private static Text MakeText(string name, Transform parent)
    {
        return Make(name, parent).AddComponent<Text>();
    }

    private static Image MakeImage(string name, Transform parent, Color? color = null)
    {
        var image = Make(name, parent).AddComponent<Image>();
        // A missing color gives white.
        image.color = color ?? Color.white;
        return image;
    }

    private static Button MakeButton(string name, Transform parent, UnityAction onClick)
    {
        var button = Make(name, parent).AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>Sets a serialized field, private ones too, as the inspector does.</summary>
    private static T Set<T>(this T target, string field, object value)
    {
        // The loop walks up the base types because GetField with NonPublic does not return private
        // fields declared on a base class.
        for (var type = target.GetType(); type != null; type = type.BaseType)
        {
            var info = type.GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            if (info != null)
            {
                // The value's type must fit the field, or SetValue throws ArgumentException.
                // Setting fields after AddComponent works because the engine holds each Awake back
                // while a builder runs.
                info.SetValue(target, value);
                return target;
            }
        }
        // A misspelled field name stops the scene build with this exception, which Program.Main
        // catches and prints.
        throw new MissingFieldException(target.GetType().Name, field);
    }
}
