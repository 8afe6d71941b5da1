/*
 * Builds the menu and the stage in code, filling every field before the engine sends Awake, so
 * scripts find their references already set. Menu creates the persistent managers, the menu
 * manager with its hidden panels and placed buttons, and a loading panel. Stage creates the same
 * managers plus audio, the cinematic camera, the vehicle with its excavator arm, the camera rig,
 * two jobs for each of six stages, the HUD panels and a loading panel. Make creates and parents an
 * object with a component, Hidden deactivates it and Button places a UI button.
 */
using System.Collections.Generic;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// The two scenes built in code, as the engine would load them: 0 is the menu, 1 the stage.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Index i of the showroom cars, prices and materials describes the same vehicle, so the three
    /// colours must match the three prices.
    /// </summary>
    static readonly string[] colours = { "yellow", "red", "blue" };

    public static void Menu()
    {
        Managers();
        var menu = Make<MenuManager>("menu");

        // Passing true makes a UI root with a RectTransform, and Make then gives every child of it
        // a RectTransform as well.
        var publisher = Make<PublisherPanel>("publisher splash", null, true);
        publisher.loadingImage = Make<Image>("spinner", publisher);

        // Hidden returns its argument, so the panel is hidden and stored in one step.
        menu.menuPanel = Hidden(Make<MenuPanel>("main menu", null, true));
        menu.menuPanel.buttonsTransform = new[] { Button("Start", menu.menuPanel, 0, 40), Button("Quit", menu.menuPanel, 0, -40) }
            .Select(b => (RectTransform)b.transform).ToArray();

        var car = menu.carPanel = Hidden(Make<CarPanel>("car selection", null, true));
        car.coinText = Make<TextMeshProUGUI>("coins", car);
        car.buyButton = Hidden(Button("Buy", car, 0, -40).gameObject);
        // The price label is a child of the buy button, so it is hidden and shown together with
        // it.
        car.priceText = Make<TextMeshProUGUI>("price", car.buyButton.transform);
        var popup = Hidden(Make<TextMeshProUGUI>("no money popup", car));
        popup.text = "Not enough coins";
        car.popupNoMoney = popup.gameObject;
        car.prevRect = (RectTransform)Button("Previous", car, 80, 0).transform;
        car.nextRect = (RectTransform)Button("Next", car, -80, 0).transform;
        car.okayRect = (RectTransform)Button("OK", car, 0, 90).transform;

        var stages = menu.levelPanel = Hidden(Make<StagePanel>("stage selection", null, true));
        // The x position is 100 × i − 350, so the six buttons run from −250 to 250, spaced 100
        // apart.
        stages.buttons = Enumerable.Range(1, 6).Select(i => Button("Stage " + i, stages, 100 * i - 350, 0)).ToArray();
        // This array is built from the buttons array, so both list the stages in the same order.
        stages.rectTransform = stages.buttons.Select(b => (RectTransform)b.transform).ToArray();

        Loading();
    }

    public static void Stage()
    {
        // The managers are built here as well, so a run loaded straight into the stage still has
        // them.
        Managers();
        Make<TimeManager>("time");

        var audio = Make<AudioManager>("audio");
        audio.effectSource = audio.gameObject.AddComponent<AudioSource>();
        // There are two sources because the motor loop needs its own clip, while the one-shot
        // clips are passed in when they are played.
        audio.moveSource = audio.gameObject.AddComponent<AudioSource>();
        audio.moveSource.clip = new AudioClip { name = "arm motor" };
        audio.pickSandClip = new AudioClip { name = "pick sand" };
        audio.dropSandClip = new AudioClip { name = "drop sand" };

        var cinematic = Make<CinematicManager>("cinematics");
        cinematic.cinematicCamera = Hidden(Make<Camera>("cinematic camera", cinematic));

        var car = Make<CarController>("vehicle");
        car.gameObject.tag = Constants.PlayerTag;
        car.playerTransform = car.transform;
        car.meshRenderers = new[] { Make<MeshRenderer>("vehicle body", car) };
        // The excavator is added to this same object, so trigger messages for this radius-1.5
        // collider also reach ExcavatorController.
        car.gameObject.AddComponent<CapsuleCollider>().radius = 1.5f;
        car.gameObject.AddComponent<CarUserControl>();
        var excavator = car.gameObject.AddComponent<ExcavatorController>();
        excavator.arm = Make<MeshRenderer>("arm", car).transform;
        // The bucket dirt is a child of the arm, so it follows the arm's rotation.
        excavator.bucketDirt = Hidden(Make<MeshRenderer>("bucket dirt", excavator.arm)).gameObject;

        var rig = Make<AutoCam>("camera rig");
        rig.mainCamera = Make<Camera>("main camera", rig);

        var dirt = Make<DirtManager>("jobs");
        dirt.objectivePointer = Make<ArrowObject>("arrow");
        dirt.objectivePointer.arrowTransform = Make<MeshRenderer>("arrow mesh", dirt.objectivePointer).transform;
        dirt.indicator = Make<IndicatorObject>("parking marker");
        dirt.indicator.particle = dirt.indicator.gameObject.AddComponent<ParticleSystem>();
        dirt.indicator.gameObject.AddComponent<CapsuleCollider>().radius = 1;
        // Stage s gets jobs "s.1" and "s.2", and levels index 0 holds stage 1, which matches the
        // zero-based stage that Player adds one to.
        dirt.levels = Enumerable.Range(1, 6).Select(s => new Level { dirtObjects = new List<DirtObject> { Job(s, 1), Job(s, 2) } }).ToArray();

        var dirtPanel = Make<DirtPanel>("dirt hud", null, true);
        dirtPanel.dirtFillImage = Make<Image>("dirt fill", dirtPanel);
        dirtPanel.truckCountText = Make<TextMeshProUGUI>("trucks", dirtPanel);
        var controls = Make<ExcavatorPanel>("excavator controls", null, true);
        controls.pickReleaseButton = Button("action", controls, 0, 0).gameObject;
        // The image is on the button's own object, so Screen prints the sprite and the clickable
        // state on one line.
        controls.actionImage = controls.pickReleaseButton.AddComponent<Image>();
        controls.pickSprite = new Sprite { name = "pick" };
        controls.releaseSprite = new Sprite { name = "release" };
        var clock = Make<TimePanel>("clock", null, true);
        clock.timerText = Make<TextMeshProUGUI>("time left", clock);
        var coins = Make<CoinsPanel>("coins", null, true);
        coins.coinText = Make<TextMeshProUGUI>("coin count", coins);
        var cameras = Make<CameraPanel>("camera buttons", null, true);
        cameras.autoCam = rig;
        // i = 0, 1, 2 give positions (0, 3, −6), (0, 5, −8) and (0, 7, −10), tilted by 15, 25 and
        // 35 degrees.
        cameras.positions = new[] { 0, 1, 2 }.Select(i => new CameraPosition { position = new Vector3(0, 3 + 2 * i, -6 - 2 * i), angle = new Vector3(15 + 10 * i, 0, 0) }).ToArray();
        Make<GameOverPanel>("game over", null, true);
        Make<CompletePanel>("stage complete", null, true);
        Make<RatePanel>("rate us", null, true);
        Make<PausePanel>("paused", null, true);
        Loading();
    }

    /// <summary>
    /// The persistent managers; in a scene loaded again their copies destroy themselves.
    /// </summary>
    static void Managers()
    {
        Make<GameManager>("game");
        Make<PlayerManager>("player");
        var cars = Make<CarManager>("cars");
        // The showroom cars start hidden as children of the car manager, which shows one car at a
        // time.
        cars.cars = colours.Select(c => Hidden(Make<CarObject>("showroom " + c, cars))).ToArray();
        foreach (var car in cars.cars)
        {
            // Each car gets a renderer, so Screen lists the car that is shown, with its place.
            car.gameObject.AddComponent<MeshRenderer>();
        }
        cars.prices = new[] { 0, 70, 90 };
        cars.materials = colours.Select(c => new Material { name = c + " paint" }).ToArray();
    }

    static void Loading()
    {
        var loading = Make<LoadingPanel>("loading", null, true);
        loading.image = Make<Image>("loading bar", loading);
    }

    /// <summary>
    /// One job along the road: its marker spot at (0, 0, 20 x number), the pile 2 units to the
    /// left and the truck 2 units to the right, all hidden until the marker reveals them.
    /// </summary>
    static DirtObject Job(int stage, int number)
    {
        var job = Hidden(Make<DirtObject>($"job {stage}.{number}"));
        // Job 1 sits at z 20 and job 2 at z 40 in every stage.
        job.transform.position = new Vector3(0, 0, 20 * number);

        var pile = job.dirtCollider = Make<DirtCollider>("dirt pile", job);
        pile.transform.localPosition = new Vector3(-2, 0, 0);
        pile.dirtObject = job;
        pile.capsuleCollider = pile.gameObject.AddComponent<CapsuleCollider>();
        pile.radius = new[] { 1.5f, 1.2f, 1f };
        pile.dirtTransform = Make<MeshRenderer>("dirt", pile).transform;
        pile.indicatorTransform = Make<Transform>("marker spot", pile);
        // The marker spot is +2 from a pile that is −2 from the job, which puts it back at the
        // job's own x of 0.
        pile.indicatorTransform.localPosition = new Vector3(2, 0, 0);

        var truck = job.truckCollider = Make<TruckCollider>("truck", job);
        truck.transform.localPosition = new Vector3(2, 0, 0);
        truck.dirtObject = job;
        truck.gameObject.AddComponent<CapsuleCollider>().radius = 1;
        truck.dirtTransform = Make<MeshRenderer>("truck load", truck).transform;
        // The truck load starts at scale zero, so an empty truck prints "scale 0.00".
        truck.dirtTransform.localScale = Vector3.zero;

        job.blockCollider = Make<MeshRenderer>("road block", job).gameObject;
        return job;
    }

    static T Make<T>(string name, Component parent = null, bool ui = false) where T : Component, new()
    {
        // The object is a UI object when asked for, or when its parent already has a
        // RectTransform.
        var o = new GameObject(name, ui || parent?.transform is RectTransform);
        o.transform.parent = parent?.transform;
        // The existing component is looked up first, so Make<Transform> returns the object's own
        // transform rather than adding a second one.
        return o.GetComponent<T>() ?? o.AddComponent<T>();
    }

    static Button Button(string name, Component parent, float x, float y)
    {
        // The parent must be a UI object, or the RectTransform cast below fails.
        var button = Make<Button>(name, parent);
        ((RectTransform)button.transform).anchoredPosition = new Vector2(x, y);
        return button;
    }

    /// <summary>
    /// Load sends Awake only to objects that are active when building ends, so objects hidden here
    /// get no Awake at that point.
    /// </summary>
    static T Hidden<T>(T o) where T : Object
    {
        ((o as Component)?.gameObject ?? o as GameObject).SetActive(false);
        return o;
    }
}
