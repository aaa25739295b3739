/*
 * Builds the playable scene in code. Entity prefabs are registered with Resources under
 * "Entities/" first, and then six roots follow: level, camera, field, menu scene, canvas and
 * persistent markers. Their components are wired to each other through public fields. Every root
 * object is created inactive, so no Awake runs while its fields are still being set. Build turns
 * on the six roots at the end, level first, and lists them in Roots, which the typed commands
 * search. Prefabs and the tank effect also stay inactive roots, but they are kept out of Roots and
 * so never activated or found by those searches.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Builds the scene in code, as Unity would load it; art is blank.
public static class SceneBuilder
{
    /// <summary>
    /// Roots are filled in activation order, and anything not listed here is invisible to the
    /// component lookups in Commands.
    /// </summary>
    public static List<GameObject> Roots = new List<GameObject>();

    static GameObject Go(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // A root is always created inactive, whatever active says, so the components added next
        // stay dormant until Build activates it.
        if (parent == null)
        {
            go.SetActive(false);
        }
        else
        {
            // Passing false keeps the child's local position, rotation and scale instead of its
            // world pose.
            go.transform.SetParent(parent, false);
            go.SetActive(active);
        }
        return go;
    }

    static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Go(name, parent, active).AddComponent<T>();
    }

    static Text Txt(string name, Transform parent, string text = "", bool active = true)
    {
        Text t = Add<Text>(name, parent, active);
        t.text = text;
        return t;
    }

    static AnimationCurve Pop()
    {
        // The curve starts at 1, swells to 1.4 halfway, then settles back to 1; it serves as both
        // the power-up and the boost-collect animation.
        return new AnimationCurve(new Keyframe(0, 1), new Keyframe(0.5f, 1.4f), new Keyframe(1, 1));
    }

    // A car's body: a few skins, each a child with one team-tinted piece; the first one shown.
    static Outfitter Outfit(GameObject go)
    {
        Outfitter o = go.AddComponent<Outfitter>();
        // There are always three skins; only Skin0 is created active, which matches m_CurrentSkin
        // below.
        o.m_CharacterSkins = new CharacterSkin[3];
        for (int i = 0; i < 3; i++)
        {
            CharacterSkin skin = Add<CharacterSkin>("Skin" + i, go.transform, i == 0);
            // The tinted piece is a renderer on the skin's own object, and its material tint is
            // what Commands.Show prints.
            skin.m_TeamPieces = new Renderer[] { skin.gameObject.AddComponent<MeshRenderer>() };
            o.m_CharacterSkins[i] = skin;
        }
        o.m_CurrentSkin = o.m_CharacterSkins[0];
        return o;
    }

    static MessageQueue Queue(string name, Transform parent)
    {
        MessageQueue q = Add<MessageQueue>(name, parent);
        // Each queue gets its own inactive message template as a child.
        q.m_MessageTemplate = Txt("Message", q.transform, "", false).gameObject;
        return q;
    }

    static LeaderboardWindow Window(string name, Transform parent, string title)
    {
        // Windows start hidden, and the dropdown copies the quality level current at build time.
        LeaderboardWindow w = Add<LeaderboardWindow>(name, parent, false);
        Txt("Title", w.transform, title);
        w.m_Quality = Add<Dropdown>("Quality", w.transform);
        w.m_Quality.value = QualitySettings.GetQualityLevel();
        return w;
    }

    // A timed destroy, off until something enables it.
    static void DestroyLater(GameObject go, float time)
    {
        DestroyInTime d = go.AddComponent<DestroyInTime>();
        d.m_Time = time;
        d.enabled = false;
    }

    // Prefabs are inactive roots; CreateEntity and the pool activate their clones.
    static GameObject Prefab(string resource)
    {
        // The registered path matches what LevelSingleton.CreateEntity loads, so "Entities/" plus
        // the resource name finds this object.
        GameObject go = Go(resource, null);
        Resources.Register("Entities/" + resource, go);
        return go;
    }

    static void Prefabs()
    {
        // There is one prefab per definition, named by its resource. A character gets the car
        // parts, a ball gets ball placement and an icon point, and every other type gets a generic
        // placement.
        foreach (Protocol.Definition def in DefinitionManager.registerDefinitions().DefinitionMap.Values)
        {
            GameObject go = Prefab(def.Resource);
            if (def.EntityType == Protocol.eEntityType.Character)
            {
                PlayerCharacter pc = go.AddComponent<PlayerCharacter>();
                pc.m_PowerUpAnimation = Pop();
                // Enabled by OnDisable: a fallen car goes after this time.
                DestroyLater(go, 3);
                pc.m_Outfitter = Outfit(go);
                pc.m_TrailRenderer = Add<TrailRenderer>("Trail", go.transform, false);
                // The trail has its own two-second timed destroy, which is also off at first.
                DestroyLater(pc.m_TrailRenderer.gameObject, 2);
                for (int i = 0; i < 4; i++)
                {
                    AnimatedWheel wheel = Add<AnimatedWheel>("Wheel" + i, go.transform);
                    // The first two wheels steer, and the position follows the index: even is left
                    // (-0.4), odd is right (0.4), and 0 and 1 sit at the front (z 0.5). Wheel 3 is
                    // therefore rear right at (0.4, 0.2, -0.5).
                    wheel.m_Steering = i < 2;
                    wheel.transform.localPosition = new Vector3(i % 2 == 0 ? -0.4f : 0.4f, 0.2f, i < 2 ? 0.5f : -0.5f);
                }
            }
            else if (def.EntityType == Protocol.eEntityType.Ball)
            {
                go.AddComponent<BallEntityPlacement>();
                // The ball's icon is anchored 1.5 units above it.
                go.AddComponent<PointOfInterest>().m_IconHeightOffset = 1.5f;
                Go("Model", go.transform);
            }
            else
            {
                go.AddComponent<GenericEntityPlacement>();
                Go("Model", go.transform);
            }
        }
        // Bullet is not in the definition map, so it is registered by hand as "Entities/Bullet".
        Prefab("Bullet").AddComponent<BulletEntityPlacement>();
    }

    public static GameObject Build(string serverAddress)
    {
        // Emptying Roots means a second Build lists only its own new roots.
        Roots.Clear();
        // Prefabs are registered before any root is activated.
        Prefabs();

        // The level object
        GameObject level = Go("Level", null);
        // The level root carries the singleton together with the entity manager, network, physics,
        // simulation and player components.
        LevelSingleton ls = level.AddComponent<LevelSingleton>();
        level.AddComponent<EntityManager>();
        ls.m_Network = level.AddComponent<NetworkLayer>();
        ls.m_Network.m_ServerAddress = serverAddress;
        ls.m_PhysicsWorld = level.AddComponent<PhysicsWorld>();
        ls.m_Simulation = level.AddComponent<Simulation>();
        level.AddComponent<Player>();
        ls.m_InstanceContainer = Go("Instances", level.transform).transform;
        ls.m_DynamicEntitiesContainer = Go("DynamicEntities", level.transform).transform;
        // The tank effect is an inactive root outside Roots; PlayEffect pools copies of it on
        // first use.
        ls.m_TankEffect = Go("TankEffect", null);

        // Persistent markers: nets, spawns, bounds
        GameObject persistent = Go("PersistentEntities", null);
        persistent.AddComponent<PersistentEntitiesContainer>();
        foreach (Protocol.Definition def in DefinitionManager.registerDefinitions().DefinitionMap.Values)
        {
            // Only persistent definitions get a marker, named by resource and typed by the
            // definition; HideServerSidePersistenEntities later binds an entity to each one.
            if (def.Persistent)
            {
                GenericEntityPlacement placement = Add<GenericEntityPlacement>(def.Resource, persistent.transform);
                placement.m_EntityType = def.EntityType;
                Go("Marker", placement.transform);
            }
        }

        // The main camera, looking down on the arena
        GameObject cam = Go("Main Camera", null);
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        cam.transform.position = new Vector3(7.5f, 30, -20);
        // Placed at (7.5, 30, -20) and aimed at (7.5, 0, 7.5), the camera looks down and forward
        // onto the arena's middle.
        cam.transform.LookAt(new Vector3(7.5f, 0, 7.5f));
        ls.m_GameCamera = cam.AddComponent<GameCamera>();
        ls.m_GameCamera.m_Offset = new Vector3(0, 8, -4);

        // The field
        GameObject field = Go("Field", null);
        FieldRenderer fr = field.AddComponent<FieldRenderer>();
        fr.m_GrassCamera = Add<Camera>("GrassCamera", field.transform, false);
        fr.m_RegrowMaterial = new Material(Shader.Find("Standard"));
        fr.m_FieldSurface = Go("Surface", field.transform);
        fr.m_FieldSurfaceRenderer = fr.m_FieldSurface.AddComponent<MeshRenderer>();
        // The surface bounds are flat (zero height), 46 by 58, centred near (7.4, 0, 7.5).
        fr.m_FieldSurfaceRenderer.bounds = new Bounds(new Vector3(7.4f, 0, 7.5f), new Vector3(46, 0, 58));
        fr.m_FieldSurface.AddComponent<FieldSurface>();
        fr.m_GrassCopies = 2;

        // The menu's 3D scene: the customize preview car and its cameras
        GameObject menuScene = Go("MainMenuScene", null);
        // The preview car sits at the menu scene's origin, which is where the bookmark below
        // points.
        GameObject preview = Go("PreviewCar", menuScene.transform);
        Outfitter previewOutfitter = Outfit(preview);
        ClickDrag spinner = preview.AddComponent<ClickDrag>();
        // The preview's drag spinner starts off.
        spinner.enabled = false;
        CaptureCamera capture = Add<CaptureCamera>("CaptureCamera", menuScene.transform);
        capture.m_Camera = capture.gameObject.AddComponent<Camera>();
        capture.transform.position = new Vector3(0, 1, -3);
        Transform bookmark = Go("CameraBookmark", menuScene.transform).transform;
        // The bookmark sits at (0, 2, -5) and faces the origin, so it looks at the preview car.
        bookmark.position = new Vector3(0, 2, -5);
        bookmark.LookAt(Vector3.zero);

        // The canvas
        GameObject canvas = Go("Canvas", null);
        Transform c = canvas.transform;
        GameCanvas gc = canvas.AddComponent<GameCanvas>();
        ls.m_GameCanvas = gc;
        gc.m_CanvasContainer = canvas.AddComponent<CanvasGroup>();
        gc.m_MainMenuScene = menuScene;
        gc.m_FieldRenderer = fr;
        gc.m_AnnouncementColour = new Color(1, 0.85f, 0.2f, 1);
        gc.m_AnnouncementNameColour = Color.white;
        gc.m_ChatColour = new Color(0.4f, 0.8f, 1, 1);

        // The connecting screen starts hidden.
        gc.m_ConnectingCanvas = Add<ConnectingScreen>("ConnectingScreen", c, false);
        gc.m_ConnectingCanvas.m_Description = Txt("Description", gc.m_ConnectingCanvas.transform);

        ScoreBoard sb = gc.m_ScoreBoard = Add<ScoreBoard>("ScoreBoard", c);
        sb.m_RedScore = Txt("RedScore", sb.transform);
        sb.m_BlueScore = Txt("BlueScore", sb.transform);
        sb.m_Time = Txt("Time", sb.transform);

        // Countdown and Celebration start hidden; Countdown also hides itself once the game leaves
        // the countdown state.
        gc.m_Countdown = Add<Countdown>("Countdown", c, false);
        gc.m_Countdown.m_Display = Txt("Display", gc.m_Countdown.transform);
        gc.m_Celebration = Add<Celebration>("Celebration", c, false);
        gc.m_Celebration.m_Display = Txt("Display", gc.m_Celebration.transform, "GOAL!");

        BoostUI boost = gc.m_BoostUI = Add<BoostUI>("BoostUI", c, false);
        boost.m_BoostBar = Add<Image>("Bar", boost.transform);
        boost.m_Label = Txt("Label", boost.transform);
        boost.m_BoostTouchArea = Go("TouchArea", boost.transform, false);
        boost.m_CollectCurve = Pop();

        ScoreScreen ss = gc.m_ScoreScreen = Add<ScoreScreen>("ScoreScreen", c);
        // The panel starts hidden and holds the rows, while the inactive row template lives
        // outside it.
        ss.m_Panel = Go("Panel", ss.transform, false);
        ss.m_Container = Go("Rows", ss.m_Panel.transform).transform;
        ss.m_Template = Add<PlayerScoreTemplate>("Row", ss.transform, false);
        ss.m_Template.m_PlayerName = Txt("Name", ss.m_Template.transform);
        ss.m_Template.m_Goals = Txt("Goals", ss.m_Template.transform);
        ss.m_Template.m_Assists = Txt("Assists", ss.m_Template.transform);

        // The three result texts sit under one hidden announcement with its own canvas group.
        VictoryAnnouncement va = gc.m_VictoryAnnouncement = Add<VictoryAnnouncement>("VictoryAnnouncement", c, false);
        va.m_CanvasGroup = va.gameObject.AddComponent<CanvasGroup>();
        va.m_RedWins = Txt("RedWins", va.transform, "Red Team Wins!").gameObject;
        va.m_BlueWins = Txt("BlueWins", va.transform, "Blue Team Wins!").gameObject;
        va.m_Draw = Txt("Draw", va.transform, "Draw!").gameObject;

        CameraMode cm = gc.m_CameraMode = Add<CameraMode>("CameraMode", c);
        cm.m_CanvasGroup = cm.gameObject.AddComponent<CanvasGroup>();
        cm.m_ModeLabel = Txt("Mode", cm.transform);
        cm.m_InstructionLabel = Txt("Instruction", cm.transform);

        gc.m_ChatHandler = Add<ChatHandler>("Chat", c);
        gc.m_ChatHandler.m_InputField = Add<InputField>("ChatInput", gc.m_ChatHandler.transform);
        // Chat and announcements are separate queues, each with its own template.
        gc.m_ChatDisplay = Queue("ChatDisplay", c);
        gc.m_AnnouncementDisplay = Queue("Announcements", c);

        // The main menu and its windows (the windows sit beside it, so the game menu can open options)
        MainMenu mm = gc.m_MainMenu = Add<MainMenu>("MainMenu", c);
        mm.m_PlayerName = Txt("PlayerName", mm.transform, "Enter Name");
        // The InputField shares its object with the PlayerName Text, so a "type" command writes
        // both.
        mm.m_PlayerName.gameObject.AddComponent<InputField>();
        mm.m_StartingUI = Go("StartingUI", mm.transform);
        mm.m_DirectConnectWidget = Go("DirectConnect", mm.transform);
        mm.m_DirectConnectIP = Txt("IP", mm.m_DirectConnectWidget.transform);
        mm.m_PlayerDetailsFrame = Go("PlayerDetails", mm.transform, false);
        mm.m_OptionsWindow = Window("OptionsWindow", c, "Options");
        mm.m_LeaderboardWindow = Window("LeaderboardWindow", c, "Leaderboard");
        // The server browser starts hidden, like the other windows.
        mm.m_ServerBrowserWindow = Add<ServerBrowserWindow>("ServerBrowserWindow", c, false);
        Txt("Title", mm.m_ServerBrowserWindow.transform, "Server Browser");

        CustomizeWindow cw = mm.m_CustomizeWindow = Add<CustomizeWindow>("CustomizeWindow", c, false);
        Txt("Title", cw.transform, "Customize");
        cw.m_FrameTabButton = Add<Button>("FrameTab", cw.transform);
        cw.m_WheelTabButton = Add<Button>("WheelTab", cw.transform);
        cw.m_SpecialTabButton = Add<Button>("SpecialTab", cw.transform);
        cw.m_ContainerBackground = Add<Image>("Background", cw.transform);
        cw.m_FrameLayoutGroup = Add<GridLayoutGroup>("Frames", cw.transform);
        cw.m_WheelLayoutGroup = Add<GridLayoutGroup>("Wheels", cw.transform);
        cw.m_SpecialLayoutGroup = Add<GridLayoutGroup>("Specials", cw.transform);
        // The cell template is inactive, knows its window, and shows its item through a RawImage.
        cw.m_CustomizeCellTemplate = Add<CustomizeCell>("Cell", cw.transform, false);
        cw.m_CustomizeCellTemplate.m_ParentWindow = cw;
        cw.m_CustomizeCellTemplate.m_Item = cw.m_CustomizeCellTemplate.gameObject.AddComponent<RawImage>();
        // The customize window is wired to the preview car, bookmark, capture camera and spinner
        // from the menu scene.
        cw.m_CameraBookmark = bookmark;
        cw.m_Outfitter = previewOutfitter;
        cw.m_CaptureCamera = capture;
        cw.m_Spinner = spinner;

        gc.m_ServerName = Txt("ServerName", c, "", false);
        gc.m_TouchPad = Go("TouchPad", c, false);
        gc.m_MobileJoystick = Go("MobileJoystick", c);
        gc.m_InGameOptionsMenuButton = Go("OptionsButton", c, false);
        gc.m_PlayerGUIBookmark = Go("PlayerGUIs", c).transform;
        // The per-player GUI template is inactive, with a canvas group and a title.
        gc.m_PlayerGUITemplate = Add<PlayerGUI>("PlayerGUI", c, false);
        gc.m_PlayerGUITemplate.gameObject.AddComponent<CanvasGroup>();
        gc.m_PlayerGUITemplate.m_Title = Txt("Title", gc.m_PlayerGUITemplate.transform);

        GameMenu menu = Add<GameMenu>("GameMenu", c);
        // The game menu and the main menu share one options window object.
        menu.m_OptionsWindow = mm.m_OptionsWindow;
        menu.m_UI = Go("UI", menu.transform, false);
        // The three menu labels are plain texts inside the menu's hidden UI.
        foreach (string label in new[] { "Options", "Disconnect", "Close" })
        {
            Txt(label, menu.m_UI.transform, label);
        }

        BallIcon icon = Add<BallIcon>("BallIcon", c);
        icon.m_Point = Add<Image>("Point", icon.transform);
        // Commands.Show reads the point's alpha and the direction's angle from these two images.
        icon.m_Direction = Add<Image>("Direction", icon.transform);
        icon.m_AnimationTime = 0.3f;
        // Over 0.3 seconds the icon grows from 0, overshoots to 1.2 at 70 percent, then settles at
        // 1.
        icon.m_AnimationScale = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.7f, 1.2f), new Keyframe(1, 1));

        BuildWaterMark mark = Add<BuildWaterMark>("BuildWaterMark", c);
        // The watermark's visibility is tied to the main menu object.
        mark.m_VisibiltyToggledBy = mm.gameObject;
        mark.m_BuildStampBackground = mark.gameObject.AddComponent<Image>();
        mark.m_BuildStampTextWidget = Txt("Stamp", mark.transform);
        // The stamp prefix is "Build ".
        mark.m_BuildStampPrefix = "Build ";

        GameRestartingSpinner spin = Add<GameRestartingSpinner>("RestartSpinner", c);
        // The restart spinner's text is a child of it.
        spin.m_RestartText = Txt("Text", spin.transform);

        // Activated as a scene load does: the level first, so its Awake sets the singleton.
        Roots.AddRange(new[] { level, cam, field, menuScene, canvas, persistent });
        foreach (GameObject root in Roots)
        {
            // Activating in list order runs the level's components before those of any other root.
            root.SetActive(true);
        }
        // The level root is returned; Program ignores it.
        return level;
    }
}
