/*
 * Walks the menus through TestScene's text commands, as a user would, and checks the resulting UI,
 * camera position and settings. Run fails any step whose command output contains "error". Name
 * reads the player name back through a command call rather than from the field, so it sees the
 * value the menu would use. Each fact rebuilds the scene first. Customize also starts an
 * in-process game server, disconnects, and stops the server in finally whatever happened.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    static GameCanvas Canvas => LevelSingleton.instance.GameCanvas;
    static MainMenu Menu => Canvas.m_MainMenu;
    static Transform Cam => LevelSingleton.instance.m_GameCamera.transform;

    static string Run(params string[] lines)
    {
        string output = TestScene.Run(lines);
        // The check is case-sensitive, so only a lowercase "error" in the output fails a step.
        Assert.DoesNotContain("error", output);
        return output;
    }

    static string Name()
    {
        // Trimmed so that whitespace around the printed result does not count.
        return Run("call MainMenu GetPlayerName").Trim();
    }

    // Job 1: start to the main menu
    [Fact]
    public void StartShowsMainMenu()
    {
        // The console is captured during Build only, to check what start-up prints, and restored
        // in finally even if Build throws.
        TextWriter stdout = System.Console.Out;
        StringWriter page = new StringWriter();
        System.Console.SetOut(page);
        try
        {
            TestScene.Build();
        }
        finally
        {
            System.Console.SetOut(stdout);
        }
        Assert.True(Menu.gameObject.activeInHierarchy);
        // The watermark reads Build plus the revision, and start-up prints GameInitializedExternal
        // with the same revision.
        Assert.Equal("Build " + AppVersion.GetRevisionString(), Object.FindObjectOfType<BuildWaterMark>().m_BuildStampTextWidget.text);
        Assert.Contains("GameInitializedExternal(" + AppVersion.GetRevisionString(), page.ToString());
        Assert.DoesNotContain("Error", page.ToString());
        GenericEntityPlacement[] markers = Object.FindObjectOfType<PersistentEntitiesContainer>().GetComponentsInChildren<GenericEntityPlacement>();
        Assert.True(markers.Length > 1);
        // Of the persistent placement markers, only the power-up spawn keeps its first child
        // active.
        Assert.Equal(new[] { Protocol.eEntityType.PuSpawn }, markers.Where(m => m.transform.GetChild(0).gameObject.activeSelf).Select(m => m.m_EntityType));
    }

    // Job 2: player name
    [Fact]
    public void PlayerName()
    {
        TestScene.Build();
        Assert.Equal("", Name());
        Run("type MainMenu m_PlayerName Bob");
        Assert.Equal("Bob", Name());
        // Set directly on the field: the surrounding spaces are trimmed when the name is read.
        Menu.m_PlayerName.text = "  Ann  ";
        Assert.Equal("Ann", Name());
        // Through the command line, the argument ABCDEFGHIJKLMNO QRS is expected to leave just the
        // 15 letters A to O, both in the name and in the input field.
        Run("call GameCanvas SetPlayerNameExternal ABCDEFGHIJKLMNO QRS");
        Assert.Equal("ABCDEFGHIJKLMNO", Name());
        Assert.Equal("ABCDEFGHIJKLMNO", Menu.m_PlayerName.GetComponent<InputField>().text);
        // All-space input is ignored and the previous name stays, while a name with spaces around
        // it is trimmed.
        Canvas.SetPlayerNameExternal("   ");
        Assert.Equal("ABCDEFGHIJKLMNO", Name());
        Canvas.SetPlayerNameExternal(" Zed ");
        Assert.Equal("Zed", Name());
        // Typing Enter Name leaves the name empty, so that text counts as no name.
        Run("type MainMenu m_PlayerName Enter Name");
        Assert.Equal("", Name());
    }

    // Job 13: camera
    [Fact]
    public void CameraModesAndZoom()
    {
        TestScene.Build();
        Vector3 start = Cam.position;
        // Before practice the camera ignores zoom, the driving keys and Q.
        Input.SetAxis("Mouse ScrollWheel", 1);
        Run("hold W 30", "press Q");
        Assert.Equal(start, Cam.position);
        Input.SetAxis("Mouse ScrollWheel", 0);
        CameraMode mode = Canvas.m_CameraMode;
        // Practice starts in Drive. Q and the View button each step on to the next mode.
        Run("call MainMenu OnPracticePressed", "frames 1");
        Assert.Equal("Drive", mode.m_ModeLabel.text);
        Run("press Q");
        Assert.Equal("Follow Ball", mode.m_ModeLabel.text);
        Run("button View");
        Assert.Equal("Follow Player", mode.m_ModeLabel.text);
        // 180 frames of scrolling reach the zoom limits: height 12 scrolling one way and 2.25 the
        // other, checked to two decimals.
        Run("axis Mouse ScrollWheel 1", "frames 180");
        Assert.Equal(12f, Cam.position.y, 2);
        // show prints the mode label, the enum name and the position, matched here through
        // Vector3's one-decimal ToString.
        Assert.Contains("camera Follow Player (FOLLOW_PLAYER) at " + Cam.position, Run("show"));
        Run("axis Mouse ScrollWheel -1", "frames 180");
        Assert.Equal(2.25f, Cam.position.y, 2);
        Run("axis Mouse ScrollWheel 0");
        Run("press Q");
        Assert.Equal("Drive", mode.m_ModeLabel.text);
        // After disconnecting, Q no longer changes the mode: the camera is STATIC and back at its
        // start position. NextMode from STATIC then goes to DRIVE and updates the label.
        Run("call GameMenu Disconnect", "press Q");
        Assert.Equal(CameraMode.eCameraModes.STATIC, mode.m_CurrentMode);
        Assert.Equal(start, Cam.position);
        Run("call CameraMode NextMode");
        Assert.Equal(CameraMode.eCameraModes.DRIVE, mode.m_CurrentMode);
        Assert.Equal("Drive", mode.m_ModeLabel.text);
    }

    // Job 16: in-game menu
    [Fact]
    public void InGameMenu()
    {
        TestScene.Build();
        GameMenu menu = Object.FindObjectOfType<GameMenu>();
        // Escape does nothing before play starts; in practice it toggles the menu.
        Run("press Escape");
        Assert.False(menu.m_UI.activeSelf);
        Run("call MainMenu OnPracticePressed", "press Escape");
        Assert.True(menu.m_UI.activeSelf);
        Assert.Contains("text Disconnect: Disconnect", Run("show"));
        Run("press Escape");
        Assert.False(menu.m_UI.activeSelf);
        // Pressing the Options input button leaves the menu open. Only GameMenu's Options call
        // swaps it for the options window.
        Run("button Options");
        Assert.True(menu.m_UI.activeSelf);
        Run("call GameMenu Options");
        Assert.False(menu.m_UI.activeSelf);
        Assert.True(Menu.m_OptionsWindow.gameObject.activeSelf);
        // Disconnect returns to the main menu with the network down and every entity removed.
        Run("press Escape", "call GameMenu Disconnect");
        Assert.False(menu.m_UI.activeSelf);
        Assert.True(Menu.gameObject.activeSelf);
        Assert.False(LevelSingleton.instance.m_Network.m_Connected);
        Assert.Empty(EntityManager.instance.m_Entities);
    }

    // Job 18: customize
    [Fact]
    public void Customize()
    {
        // The server runs in-process on the address StartServer returns, and the scene is built to
        // connect there.
        GameServer.Server server = TestScene.StartServer(out string address);
        try
        {
            TestScene.Build(address);
            Vector3 start = Cam.position;
            CustomizeWindow window = Menu.m_CustomizeWindow;
            Run("call MainMenu Customize", "frames 1");
            // Customizing moves the camera to the window's bookmark, and closing the window brings
            // it back to the start.
            Assert.Equal(window.m_CameraBookmark.position, Cam.position);
            CharacterSkin[] skins = window.m_Outfitter.m_CharacterSkins;
            CustomizeCell[] cells = window.m_FrameLayoutGroup.GetComponentsInChildren<CustomizeCell>();
            // There is one cell per skin, in the same order, and each cell has a preview texture.
            Assert.Equal(skins, cells.Select(c => c.m_CharacterSkin));
            Assert.All(cells, c => Assert.NotNull(c.m_Item.texture));
            // CustomizeCell:2 is expected to pick the cell at index 2, leaving only the third skin
            // shown.
            Run("call CustomizeCell:2 OnClick");
            Assert.Equal(new[] { false, false, true }, skins.Select(s => s.gameObject.activeSelf));
            // A 100-pixel drag with button 0 held, then released. The spinner ends at 310 degrees,
            // that is 50 degrees the negative way if it started at 0.
            Run("mouse 0 0 1", "frames 1", "mouse 100 0 1", "frames 1", "mouse 100 0 0", "frames 1");
            Assert.Equal(310f, window.m_Spinner.transform.localRotation.eulerAngles.y, 1);
            Assert.Contains("car PreviewCar skin Skin2", Run("show"));
            Run("call CustomizeWindow Close");
            Assert.Equal(start, Cam.position);
            Assert.True(Menu.m_StartingUI.activeSelf);
            // Connecting sends the chosen skin: the server's player record has body 2, and the
            // spawned car wears skin 2.
            Run("call MainMenu OnConnectPressed");
            TestScene.FramesUntil(() => LevelSingleton.instance.PlayerCharacter != null);
            Assert.Equal(2, PlayerManager.Get(LevelSingleton.instance.m_Network.LocalPlayerId).Skin.Body);
            Outfitter car = LevelSingleton.instance.PlayerCharacter.m_Outfitter;
            Assert.Same(car.m_CharacterSkins[2], car.m_CurrentSkin);
            // The client disconnects here, before finally stops the server.
            LevelSingleton.instance.m_Network.ExternalDisconnect();
        }
        finally
        {
            server.StopAsync().Wait();
        }
    }

    // Job 19: options and leaderboard windows
    [Fact]
    public void OptionsAndLeaderboard()
    {
        TestScene.Build();
        int level = 0;
        // The same steps run for both windows. level goes 0 then 1, so each window's quality
        // choice is seen to apply.
        foreach ((string call, LeaderboardWindow window) in new[] { ("Options", Menu.m_OptionsWindow), ("OnLeaderboardPressed", Menu.m_LeaderboardWindow) })
        {
            Run("call MainMenu " + call);
            Assert.True(window.gameObject.activeSelf);
            Assert.False(Menu.m_StartingUI.activeSelf);
            // Both windows are LeaderboardWindows: the typed commands reach the open one.
            Run("type LeaderboardWindow m_Quality " + level, "call LeaderboardWindow Close");
            // Closing applies the typed level to QualitySettings and brings back the starting UI.
            Assert.Equal(level++, QualitySettings.GetQualityLevel());
            Assert.False(window.gameObject.activeSelf);
            Assert.True(Menu.m_StartingUI.activeSelf);
        }
    }

    // Job 20: server browser
    [Fact]
    public void ServerBrowser()
    {
        TestScene.Build();
        Run("call MainMenu OnServerBrowserPressed");
        // Opening the server browser hides the starting UI, like the other windows do.
        Assert.True(Menu.m_ServerBrowserWindow.gameObject.activeSelf);
        Assert.False(Menu.m_StartingUI.activeSelf);
    }
}
