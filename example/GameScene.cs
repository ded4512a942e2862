/*
 * Build creates every object in one pass when the host loads the scene it is registered under.
 * BuildManager runs first. It fills the static prefabs holder that Prefab, Tower and Map parent
 * their objects under, wires up the TowerDefenseManager, and returns the tower assets that Build
 * turns into store buttons. Text and Button both go through Rect, and Window uses Rect and Button
 * to add a bar whose minimize and close buttons call the window's own methods. Asset creates
 * ScriptableObjects in memory and fills them through a callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PathCreation;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using UnityEngine.Video;

// Builds the game's scene in code, as Unity's scene and assets would hold it: the desktop with its
// icons, windows and taskbar, and the TowerDefenseManager with its prefabs and data. Pictures, clips
// and shaders are blank placeholders.
public static class GameScene
{
    // The scene that SceneSwitcherUtil.targetScene names.
    public const string Name = "TestMap1";

    /// <summary>
    /// The inactive parent of every prefab. It is set at the start of BuildManager, so Prefab,
    /// Tower and Map must not be called before that.
    /// </summary>
    static Transform prefabs;

    public static void Build()
    {
        // Its VideoPlayer draws into a 1920 by 1080 render texture, the same size as the desktop
        // canvas built below.
        GameObject video = new GameObject("BackgroundVideoPlayer", typeof(VideoPlayer), typeof(BackgroundVideoPlayer));
        video.GetComponent<VideoPlayer>().targetTexture = new RenderTexture(1920, 1080, 0);
        BackgroundVideoPlayer videoPlayer = video.GetComponent<BackgroundVideoPlayer>();
        // The clips are empty placeholders; their names are what Show prints for the current clip.
        videoPlayer.videoClips = new[] { new VideoClip { name = "CircuitLoop" }, new VideoClip { name = "DataRain" } };
        videoPlayer.playOnAwake = true;

        new GameObject("SceneSwitcherUtil", typeof(SceneSwitcherUtil));
        // Runs before any UI is made, because the store buttons below need the tower assets it
        // returns.
        TowerStatsSO[] towers = BuildManager();

        // The root of the UI has no parent; the icons, windows and taskbar are all its children,
        // which is the tree that Program searches and prints.
        GameObject desktop = Rect("Desktop", null, 0, 0, 1920, 1080, typeof(Canvas), typeof(DesktopManager));
        string[] icons = { "SoftwareSiegeIcon", "DarkTowerMarketIcon", "ByteCoinBankIcon", "TowerAnalysisIcon", "SettingsIcon" };
        for (int i = 0; i < icons.Length; i++)
        {
            // Icons stack down the left edge 100 units apart: y is 980 for the first and 580 for
            // the fifth. Each button starts its own Application, and only the settings icon is
            // given a window in this method.
            GameObject icon = Rect(icons[i], desktop, 10, 980 - i * 100, 80, 80, typeof(Button), typeof(Application));
            icon.GetComponent<Button>().onClick.AddListener(icon.GetComponent<Application>().StartApplication);
        }

        GameObject game = Window<TowerDefenseWindow>("SoftwareSiegeApplication", desktop, 380, 420, 1160, 652.5f);
        // The screen area is 30 units shorter than the window (622.5 against 652.5), leaving room
        // for the 30-unit bar that Window puts along the top.
        Rect("GameViewPort", Rect("Screen", game, 0, 0, 1160, 622.5f), 0, 0, 1160, 622.5f, typeof(GameViewPort));

        GameObject store = Window<StoreWindow>("DarkTowerMarketApplication", desktop, 1340, 50, 565, 333.75f);
        // TempText sits above the tower list and is handed to the StoreWindow.
        store.GetComponent<StoreWindow>().tempText = Text("TempText", store, 10, 270, 300, 30, "Tower Name: ");
        GameObject list = Rect("TowerList", store, 10, 10, 545, 250, typeof(CustomScrollRect));
        GameObject content = Rect("Content", list, 0, 0, 545, 250);
        list.GetComponent<CustomScrollRect>().content = (RectTransform)content.transform;
        for (int i = 0; i < towers.Length; i++)
        {
            // Buttons sit side by side, 125 wide and 135 apart. With four towers, the last one
            // starts at 405 and ends at 530, inside the 545-wide content.
            GameObject towerButton = Rect("StoreTowerButton" + i, content, i * 135, 0, 125, 250, typeof(Button), typeof(StoreTowerButton));
            // The button keeps its tower asset. Its image and cost text children are created blank
            // here.
            towerButton.GetComponent<StoreTowerButton>().storedTower = towers[i];
            Rect("TowerImage", towerButton, 10, 60, 105, 105, typeof(Image));
            Text("CostText", towerButton, 10, 10, 105, 40, "");
        }

        GameObject bank = Window<BankWindow>("ByteCoinBankApplication", desktop, 20, 50, 565, 333.75f);
        BankWindow bankWindow = bank.GetComponent<BankWindow>();
        // Both bank panels cover the same 565 by 300 area below the bar, and the BankWindow holds
        // a reference to each.
        bankWindow.miningSettings = Rect("MiningSettings", bank, 0, 0, 565, 300);
        bankWindow.tempText = Text("LevelText", bankWindow.miningSettings, 160, 220, 245, 40, "Select Algorithm: 0");
        // A null action adds no listener, so of these bank buttons only Start is wired, to
        // BankWindow.StartGame.
        Button(bankWindow.miningSettings, "TraverseLeft", "<", 20, 220, null);
        Button(bankWindow.miningSettings, "TraverseRight", ">", 425, 220, null);
        Button(bankWindow.miningSettings, "EasyButton", "Easy", 20, 130, null);
        Button(bankWindow.miningSettings, "MediumButton", "Medium", 200, 130, null);
        Button(bankWindow.miningSettings, "HardButton", "Hard", 380, 130, null);
        Button(bankWindow.miningSettings, "StartButton", "Start", 200, 30, bankWindow.StartGame);
        bankWindow.miningInformation = Rect("MiningInformation", bank, 0, 0, 565, 300);
        Text("PlayerCashText", bankWindow.miningInformation, 20, 220, 400, 40, "");
        Text("PlayerHealthText", bankWindow.miningInformation, 20, 170, 400, 40, "");
        Button(bankWindow.miningInformation, "DefaultSpeed", "1x", 20, 30, null);
        Button(bankWindow.miningInformation, "SpeedFast", "2x", 200, 30, null);
        Button(bankWindow.miningInformation, "StartNextWaveButton", "Next Wave", 380, 30, null);

        // The analysis window takes its first Image and first Button, so the panel comes before the bar.
        GameObject analysis = Window<AnalysisWindow>("TowerAnalysisApplication", desktop, 1550, 420, 350, 520);
        GameObject panel = Rect("InformationPanel", analysis, 0, 0, 350, 490);
        // Window made the bar the first child, so moving it to index 1 leaves the panel at index
        // 0.
        analysis.transform.Find("WindowBar").SetSiblingIndex(1);
        analysis.GetComponent<AnalysisWindow>().informationPanel = panel;
        Rect("TowerImage", panel, 100, 300, 150, 150, typeof(Image));
        Button(panel, "SellButton", "Sell", 95, 20, null);
        Text("TowerName", panel, 20, 250, 310, 40, "");
        Text("VirusEliminatedText", panel, 20, 190, 310, 40, "");
        Text("MoneyEarnedText", panel, 20, 130, 310, 40, "");

        GameObject settings = Window<SettingsWindow>("SettingsApplication", desktop, 560, 200, 800, 485);
        settings.AddComponent<SettingsManager>();
        Rect("ResolutionDropdown", settings, 20, 380, 300, 40, typeof(TMP_Dropdown));
        Rect("GraphicsQualityDropdown", settings, 20, 320, 300, 40, typeof(TMP_Dropdown));
        Rect("MasterVolumeSlider", settings, 20, 240, 300, 30, typeof(Slider));
        Rect("SFXVolumeSlider", settings, 20, 190, 300, 30, typeof(Slider));
        Rect("MusicVolumeSlider", settings, 20, 140, 300, 30, typeof(Slider));
        // No other icon is given a window in this method.
        desktop.transform.Find("SettingsIcon").GetComponent<Application>().window = settings;

        GameObject mail = Window<MailWindow>("MailApplication", desktop, 700, 250, 470, 400);
        Text("MailText", mail, 20, 200, 430, 150, "Welcome aboard. Keep the viruses out of the network.");

        GameObject taskBar = Rect("TaskBar", desktop, 0, 0, 1920, 40, typeof(TaskBar));
        // The task button template is a child of the container with the horizontal layout group,
        // which lays out the container's children in a row.
        GameObject template = Rect("TaskButtonTemp", Rect("TaskContainer", taskBar, 100, 0, 1270, 40, typeof(HorizontalLayoutGroup)), 0, 0, 160, 40, typeof(Button));
        Text("TaskName", template, 0, 0, 160, 40, "");
        // Deactivated so that the template is never drawn, and so that Program's Visible walk,
        // which skips inactive objects and their children, never finds it.
        template.SetActive(false);
        // The three taskbar buttons start at x 1380, 1560 and 1740 and are 160 wide each, so they
        // do not overlap and end at 1900, within the 1920-wide bar.
        Button(taskBar, "SettingsButton", "Settings", 1560, 0, taskBar.GetComponent<TaskBar>().OpenSettings);
        Button(taskBar, "MailButton", "Mail", 1740, 0, taskBar.GetComponent<TaskBar>().OpenMail);
        Button(taskBar, "VideoButton", "Video", 1380, 0, videoPlayer.PlayPause);

        // Last on the canvas, under a group that blocks no raycasts, so the picture never takes a click.
        GameObject dragLayer = Rect("DragLayer", desktop, 0, 0, 1920, 1080, typeof(CanvasGroup));
        dragLayer.GetComponent<CanvasGroup>().blocksRaycasts = false;
        // The 64 by 64 picture that TowerImageDrag moves. Show reports it only while its Image is
        // enabled.
        Rect("TowerImageDrag", dragLayer, 0, 0, 64, 64, typeof(Image), typeof(TowerImageDrag));
    }

    // Builds the manager with its prefabs and data, and returns the tower types that the store sells.
    static TowerStatsSO[] BuildManager()
    {
        prefabs = new GameObject("Prefabs").transform;
        // Every prefab hangs under this inactive object, so none of them is active in the scene.
        // Copies made by Instantiate keep the prefab's own active flag, so a copy placed outside
        // the holder is active.
        prefabs.gameObject.SetActive(false);

        // Enemies get a collider on the Enemy layer, which is the layer AttackTower's overlap test
        // filters by, and they stop at the end of their path.
        GameObject enemy = Prefab("Enemy", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(EnemyPathFollower), typeof(Enemy));
        enemy.layer = LayerMask.NameToLayer("Enemy");
        enemy.GetComponent<CircleCollider2D>().radius = 0.25f;
        enemy.GetComponent<EnemyPathFollower>().endOfPathInstruction = EndOfPathInstruction.Stop;

        // The projectile collider is 0.1 in radius, smaller than the enemy's 0.25.
        GameObject projectile = Prefab("Projectile", typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(Projectile));
        projectile.GetComponent<CircleCollider2D>().radius = 0.1f;

        GameObject camera = Prefab("TowerDefenseCamera", typeof(Camera), typeof(BWEffect), typeof(ShaderEffect_BleedingColors), typeof(DiyEffect__FullOnly), typeof(ShaderToTexture));
        // The camera sits at z -10, in front of sprites placed at z 0. The compute shader is an
        // empty placeholder.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.GetComponent<ShaderToTexture>().shader = new ComputeShader { name = "NoiseCompute" };

        GameObject manager = new GameObject("TowerDefenseManager", typeof(TowerDefenseManager));
        TowerDefenseManager tdm = manager.GetComponent<TowerDefenseManager>();
        tdm.enemyPrefab = enemy;
        // The tower prefabs are in the order attack, cash, support, and only the attack tower at
        // index 0 is given the projectile prefab.
        tdm.towerPrefabs = new[] { Tower<AttackTower>("AttackTower"), Tower<CashGenerationTower>("CashGenerationTower"), Tower<SupportTower>("SupportTower") };
        tdm.towerPrefabs[0].GetComponent<AttackTower>().projectilePrefab = projectile;
        tdm.towerDefenseCameraPrefab = camera;
        tdm.towerDefensePostProcessVolumePrefab = Prefab("PostProcessVolume", typeof(PostProcessVolume));
        tdm.mapData = new List<GameObject>
        {
            Map("Map0", new Vector3(-9, 2), new Vector3(-4, 3.5f), new Vector3(0, -2), new Vector3(4, 2), new Vector3(8.5f, -1)),
            Map("Map1", new Vector3(-9, -4), new Vector3(-3, 4), new Vector3(3, -4), new Vector3(8.5f, 4))
        };
        // A circle of radius 1 at (6, 3.5), on Map0 only, marked Invalid for tower placement.
        GameObject zone = new GameObject("NoBuildZone", typeof(CircleCollider2D), typeof(TowerPlacementZone));
        zone.transform.parent = tdm.mapData[0].transform;
        zone.transform.position = new Vector3(6, 3.5f);
        zone.layer = LayerMask.NameToLayer("TowerPlacementZone");
        zone.GetComponent<CircleCollider2D>().radius = 1;
        zone.GetComponent<TowerPlacementZone>().towerPlaceMentZoneType = TowerPlacementZone.TPZType.Invalid;
        // A scene's UnityEvent fields are never null.
        foreach (FieldInfo field in typeof(TowerDefenseManager).GetFields())
        {
            // Only fields whose type is exactly UnityEvent are replaced. Generic UnityEvent fields
            // have a different FieldType and are left as they are.
            if (field.FieldType == typeof(UnityEvent)) field.SetValue(tdm, new UnityEvent());
        }

        // Bullet deals 1 Physical damage at a flight speed of 12. FirewallBurst deals 1 Fire
        // damage and keeps the asset's other defaults.
        ProjectileStatsSO bullet = Asset<ProjectileStatsSO>("Bullet", p => { p.damage = 1; p.projectileAttributes = Attributes(DamageAttribute.Physical); p.flightSpeed = 12; p.projectileColor = new Color(1, 1, 0); });
        ProjectileStatsSO burst = Asset<ProjectileStatsSO>("FirewallBurst", p => { p.damage = 1; p.projectileAttributes = Attributes(DamageAttribute.Fire); });
        // This order is the store's button order. The Firewall uses the Flash attack type, so
        // FirewallBurst supplies the damage its flash deals.
        TowerStatsSO[] towers =
        {
            Asset<AttackTowerStatsSO>("Antivirus Turret", t => { t.towerCost = 200; t.actionDelay = 0.5f; t.towerRange = 2.5f; t.sizeFootprint = 0.4f; t.projectileType = bullet; t.towerColor = new Color(0.2f, 0.6f, 1); }),
            Asset<AttackTowerStatsSO>("Firewall", t => { t.towerCost = 350; t.actionDelay = 1.5f; t.towerRange = 1.8f; t.projectileType = burst; t.attackType = AttackTowerStatsSO.AttackType.Flash; t.towerColor = new Color(1, 0.4f, 0); }),
            Asset<CashGenerationTowerStatsSO>("Crypto Miner", t => { t.towerCost = 300; t.actionDelay = 2; t.cashAmount = 25; t.towerColor = new Color(1, 0.85f, 0); }),
            Asset<SupportTowerStatsSO>("Overclock Node", t => { t.towerCost = 1500; t.towerRange = 2; t.actionDelayMod = 0.5f; t.towerRangeMod = 0.5f; t.cashAmountMod = 10; t.damageMod = 1; t.projectileAttributesMod = Attributes(DamageAttribute.Fire); t.towerAttributesMod = Attributes(); t.towerColor = new Color(0.6f, 0.2f, 1); })
        };
        // The debug keys Ctrl + numpad 1-9 and Alt + numpad 1-5 pick entries 0 to 13: the four types repeat.
        tdm.tempTowerPrefabs = Enumerable.Range(0, 14).Select(i => towers[i % towers.Length]).ToArray();

        EnemyStatsSO worm = Enemy("Worm", 2, 1.5f, new Color(0.2f, 1, 0.2f));
        // A Trojan lists the worm asset twice as its children.
        EnemyStatsSO trojan = Enemy("Trojan", 8, 1, new Color(1, 0.2f, 0.2f), worm, worm);
        EnemyStatsSO rootkit = Enemy("Rootkit", 20, 0.8f, new Color(0.5f, 0.5f, 0.5f));
        rootkit.enemyAttributes = Attributes(DamageAttribute.Fire);
        // Group takes the enemy, its quantity, the spawn duration and the delay after the group.
        // The first wave spawns 8 worms over 8 seconds with no delay afterwards.
        tdm.waveData = new List<EnemyWaveSO>
        {
            Wave(Group(worm, 8, 8, 0)),
            Wave(Group(trojan, 5, 6, 1), Group(worm, 6, 3, 0)),
            Wave(Group(rootkit, 4, 6, 1), Group(trojan, 5, 4, 0), Group(worm, 10, 4, 0))
        };
        return towers;
    }

    static GameObject Rect(string name, GameObject parent, float x, float y, float width, float height, params Type[] components)
    {
        // RectTransform is added to the requested components, so the new object starts with a
        // RectTransform in place of a plain Transform and the cast below holds.
        List<Type> types = new List<Type>(components) { typeof(RectTransform) };
        GameObject go = new GameObject(name, types.ToArray());
        RectTransform rect = (RectTransform)go.transform;
        // A null parent leaves the object at the scene root, as happens for the desktop.
        if (parent != null)
        {
            rect.parent = parent.transform;
        }
        // Position and size are set after parenting, so they are relative to the parent's anchors.
        rect.anchoredPosition = new Vector2(x, y);
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
        rect.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
        return go;
    }

    static TextMeshProUGUI Text(string name, GameObject parent, float x, float y, float width, float height, string text)
    {
        // Returns the text component rather than the GameObject, so callers can assign it straight
        // to a window field.
        TextMeshProUGUI label = Rect(name, parent, x, y, width, height, typeof(TextMeshProUGUI)).GetComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static GameObject Button(GameObject parent, string name, string label, float x, float y, UnityAction onClick)
    {
        // Every button is 160 by 40 and has a text child named Label. Show prints each button with
        // that child's text and skips the Label entries themselves.
        GameObject button = Rect(name, parent, x, y, 160, 40, typeof(Button));
        // The label has zero size, so Program's Find, which requires a positive width, never picks
        // the label over its button.
        Text("Label", button, 0, 0, 0, 0, label);
        if (onClick != null)
        {
            button.GetComponent<Button>().onClick.AddListener(onClick);
        }
        return button;
    }

    // A window with its bar; the window sets its own size in Awake, the bar sits along its top.
    static GameObject Window<T>(string name, GameObject desktop, float x, float y, float width, float height) where T : Window
    {
        // The window is created with zero size. This also keeps Program's Find from matching a
        // window by its name.
        GameObject window = Rect(name, desktop, x, y, 0, 0, typeof(CanvasGroup), typeof(T));
        // The bar's y is the height minus 30; for example, 622.5 in the 652.5-tall game window.
        GameObject bar = Rect("WindowBar", window, 0, height - 30, width, 30, typeof(DragWindow));
        T script = window.GetComponent<T>();
        // Minimize and close sit at the right end of the bar and are narrowed to 30 units each.
        // For a 565-wide window they start at 505 and 535.
        Button(bar, "MinimizeButton", "_", width - 60, 0, script.MinimizeWindow).GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 30);
        Button(bar, "CloseButton", "X", width - 30, 0, script.CloseWindow).GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 30);
        return window;
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject prefab = new GameObject(name, components);
        // Parenting under the inactive holder keeps the prefab out of play.
        prefab.transform.parent = prefabs;
        return prefab;
    }

    static GameObject Tower<T>(string name) where T : Tower
    {
        GameObject tower = Prefab(name, typeof(SpriteRenderer), typeof(CircleCollider2D), typeof(T));
        GameObject indicator = new GameObject("RangeIndicator", typeof(SpriteRenderer));
        indicator.transform.parent = tower.transform;
        // Each tower prefab gets a RangeIndicator sprite child, which the tower component
        // references.
        tower.GetComponent<T>().rangeIndicator = indicator;
        return tower;
    }

    // A map: the track through the points, a start point, and an end point with a collider.
    static GameObject Map(string name, params Vector3[] points)
    {
        GameObject map = Prefab(name, typeof(PathCreator), typeof(EnemyTrack));
        EnemyTrack track = map.GetComponent<EnemyTrack>();
        track.enemyPath = map.GetComponent<PathCreator>();
        // The Bezier path runs through the given points, is not closed, and lies in the xy plane
        // used by the 2D colliders.
        track.enemyPath.bezierPath = new BezierPath(points, false, PathSpace.xy);
        GameObject start = new GameObject("TrackStart");
        start.transform.parent = map.transform;
        start.transform.position = points[0];
        // Only the end point carries a collider, and it is put on the EnemyTrack layer.
        GameObject end = new GameObject("TrackEnd", typeof(CircleCollider2D));
        end.transform.parent = map.transform;
        end.transform.position = points[points.Length - 1];
        end.layer = LayerMask.NameToLayer("EnemyTrack");
        // Each map has exactly one start point and one end point, each wrapped in a one-element
        // array.
        track.trackStartpoints = new[] { start.transform };
        track.trackEndpoints = new[] { end.transform };
        return map;
    }

    static T Asset<T>(string name, Action<T> set) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        // Tower assets get their display name and a placeholder sprite before set runs, so the
        // callback can still override either one.
        if (asset is TowerStatsSO tower)
        {
            tower.towerName = name;
            tower.towerSprite = new Sprite { name = name };
        }
        set(asset);
        return asset;
    }

    static EnemyStatsSO Enemy(string name, int health, float speed, Color color, params EnemyStatsSO[] children)
    {
        return Asset<EnemyStatsSO>(name, e =>
        {
            e.enemyName = name;
            e.enemySprite = new Sprite { name = name };
            e.enemyColor = color;
            e.health = health;
            e.speed = speed;
            // Attributes start empty, and a caller can replace them later, as BuildManager does to
            // give the rootkit its Fire attribute.
            e.enemyAttributes = Attributes();
            // The list copies the params array, so for a Trojan it holds two entries that refer to
            // the same worm asset.
            e.childEnemies = new List<EnemyStatsSO>(children);
        });
    }

    static EnemyWaveSO.EnemySpawnGroup Group(EnemyStatsSO enemy, int quantity, float duration, float delay)
    {
        // The group is named after the enemy, and Enemy sets that name to the asset name.
        return new EnemyWaveSO.EnemySpawnGroup { enemySpawnGroupName = enemy.enemyName, enemyType = enemy, enemyQuantity = quantity, spawnDuration = duration, postSpawnDelay = delay };
    }

    static EnemyWaveSO Wave(params EnemyWaveSO.EnemySpawnGroup[] groups)
    {
        // Every wave asset gets the same name, Wave, so waves are told apart only by their
        // position in waveData.
        return Asset<EnemyWaveSO>("Wave", w => w.waveEnemyContents = new List<EnemyWaveSO.EnemySpawnGroup>(groups));
    }

    static List<DamageAttribute> Attributes(params DamageAttribute[] attributes)
    {
        // With no arguments this returns an empty list rather than null.
        return new List<DamageAttribute>(attributes);
    }
}
