/*
 * Plays the game online against an in-process GameServer.Server. xUnit makes a new instance for
 * each fact, so the constructor starts a fresh server and builds the scene pointed at it, and
 * Dispose disconnects the client before stopping that server. Facts act through TestScene commands
 * and input keys, step frames until a condition holds, and steer the server with text commands
 * through Cmd. A second player, Raw, is a WebSocket client that sends and awaits protobuf Packets.
 * In these facts the entity ids follow the join order, 1 for the ball, 2 for the own car and 3 for
 * Bob's car, while the player ids are 1 for Ann and 2 for Bob.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Protocol;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Color = UnityEngine.Color;

// The game online: the example's scene joined to the server stand-in in-process.
public class OnlineTests : IDisposable
{
    /// <summary>
    /// Set to null by a fact that stops the server itself, so Dispose does not stop it again.
    /// </summary>
    GameServer.Server m_Server;
    string m_Address;
    static LevelSingleton L { get { return LevelSingleton.instance; } }
    static GameCanvas C { get { return L.GameCanvas; } }

    public OnlineTests()
    {
        m_Server = TestScene.StartServer(out m_Address);
        TestScene.Build(m_Address);
    }

    public void Dispose()
    {
        // The client disconnects while the server is still up; ?. skips whichever is null.
        L?.m_Network.ExternalDisconnect();
        m_Server?.StopAsync().Wait();
    }

    // Quick play with that name, until the own car is there.
    static void Join(string name = "Ann")
    {
        TestScene.Run("type MainMenu m_PlayerName " + name, "call MainMenu OnConnectPressed");
        // Waits for both conditions, because being connected comes before the own car exists.
        TestScene.FramesUntil(() => L.m_Network.m_Connected && L.PlayerCharacter != null);
    }

    void Cmd(string line)
    {
        // The server's Command is expected to return null for an accepted line, and any reply text
        // fails the fact.
        Assert.Null(m_Server.Command(line));
    }

    static string Log(Action a)
    {
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try { a(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    // The shown lines of a message queue, tags stripped.
    static string[] Lines(MessageQueue q)
    {
        // Without includeInactive, only shown lines are returned. The lazy pattern removes each
        // tag on its own, so <color=#FFD833>Bob has connected</color> becomes Bob has connected.
        return q.GetComponentsInChildren<Text>().Select(t => Regex.Replace(t.text, "<.*?>", "")).ToArray();
    }

    static Entity E(uint id)
    {
        // Null when the id is not, or no longer, in the manager's map.
        return EntityManager.instance.m_Entities.TryGetValue(id, out Entity e) ? e : null;
    }

    // A second player without the game: a raw WebSocket speaking Packets.
    sealed class Raw : IDisposable
    {
        ClientWebSocket m_Socket = new ClientWebSocket();

        public Raw(string address, string name)
        {
            // Blocks until connected, then at once sends Authenticate with the given name and
            // Skin.Body -1.
            m_Socket.ConnectAsync(new Uri("ws://" + address + "/"), default).Wait();
            Send(ePacketID.Authenticate, new PacketAuthenticate { Name = name, Skin = new Skin { Body = -1 } });
        }

        public void Send(ePacketID id, IMessage m)
        {
            // Each send is a Packets batch of one Packet, whose Data is the serialized message,
            // sent as one complete binary WebSocket message.
            Packets p = new Packets();
            p.Packet.Add(new Packet { Id = id, Data = m.ToByteString() });
            m_Socket.SendAsync(p.ToByteArray(), WebSocketMessageType.Binary, true, default).Wait();
        }

        // The next packet of that id.
        public ByteString Wait(ePacketID id)
        {
            // A receive still pending after 10 seconds is cancelled, and the exception surfaces
            // through Result, so the fact fails instead of hanging.
            CancellationTokenSource timeout = new CancellationTokenSource(10000);
            byte[] buffer = new byte[65536];
            MemoryStream message = new MemoryStream();
            while (true)
            {
                WebSocketReceiveResult r = m_Socket.ReceiveAsync(buffer, timeout.Token).Result;
                // Chunks of up to 64 KiB accumulate until EndOfMessage; then the whole message is
                // parsed as one batch.
                message.Write(buffer, 0, r.Count);
                if (!r.EndOfMessage) continue;
                // Only the first packet with that id in a batch is returned. Batches without one
                // are dropped, so later Waits never see their packets.
                Packet p = Packets.Parser.ParseFrom(message.ToArray()).Packet.FirstOrDefault(x => x.Id == id);
                message.SetLength(0);
                if (p != null) return p.Data;
            }
        }

        public void Dispose()
        {
            // Abort drops the connection without a closing handshake.
            m_Socket.Abort();
            m_Socket.Dispose();
        }
    }

    // Job 4: direct connect
    [Fact]
    public void DirectConnectShowsItsScreenThenJoinsAndAnEmptyAddressOnlyLogs()
    {
        // With the address field empty, DirectConnect only logs Invalid Direct IP. The widget and
        // the connecting canvas stay up, and nothing connects within 10 frames.
        string log = Log(() => TestScene.Run("call MainMenu ToggleDirectConnect", "call MainMenu DirectConnect", "frames 10"));
        Assert.Contains("Invalid Direct IP", log);
        Assert.True(C.m_MainMenu.m_DirectConnectWidget.activeSelf);
        Assert.True(C.m_ConnectingCanvas.gameObject.activeSelf);
        Assert.Equal("Direct Connect", C.m_ConnectingCanvas.m_Description.text);
        Assert.False(L.m_Network.m_Connected);
        // With the server's address filled in, the same call joins, and both the connecting canvas
        // and the menu close.
        TestScene.Run("type MainMenu m_DirectConnectIP " + m_Address, "call MainMenu DirectConnect");
        TestScene.FramesUntil(() => L.PlayerCharacter != null);
        Assert.False(C.m_ConnectingCanvas.gameObject.activeSelf);
        Assert.False(C.m_MainMenu.gameObject.activeSelf);
    }

    // Job 5: debug connect (127.0.0.1:8080) and quick play (the scene's server address)
    [Fact]
    public async Task DebugJoinsTheFixedAddressAndQuickPlayTheSetOne()
    {
        GameServer.Server debug = new GameServer.Server("127.0.0.1:8080");
        await debug.StartAsync();
        try
        {
            TestScene.Run("call MainMenu OnDebugPressed");
            TestScene.FramesUntil(() => L.PlayerCharacter != null);
            L.m_Network.ExternalDisconnect();
        }
        finally
        {
            await debug.StopAsync();
        }
        // Quick play then joins the fact's own server as its first player, id 1.
        Join();
        Assert.Equal(1u, L.m_Network.LocalPlayerId);
    }

    // Job 6: online play; DRIVE sent, server transforms move the own car, other cars interpolated
    [Fact]
    public void JoinShowsServerCarsAndBallAndDrivingMovesThroughTheServer()
    {
        Join();
        Assert.Equal("Stand-in server", C.m_ServerName.text);
        Assert.True(C.m_ServerName.gameObject.activeSelf);
        // Entity 2 and entity 1 are bound to the scene's existing own car and ball placements.
        Assert.Same(L.PlayerCharacter, E(2).m_EntityPlacement);
        Assert.Same(L.BallEntityPlacement, E(1).m_EntityPlacement);
        using Raw bob = new Raw(m_Address, "Bob");
        TestScene.FramesUntil(() => E(3) != null);
        Assert.Equal(new Vector3(3.44f, 0, 17.47f), E(3).m_GameObject.transform.position);

        Input.SetKey(KeyCode.W, true);
        // Server positions are 2D and map to world x and z, as move 3 10 12 ending at (10,0,12)
        // shows. W is held until both the server's Y and the car's z have passed -1.5, so the car
        // moves through server updates.
        TestScene.FramesUntil(() => E(2).EntityData.Position.Y > -1.5f && L.PlayerCharacter.transform.position.z > -1.5f);
        Input.SetKey(KeyCode.W, false);

        Cmd("move 3 10 12");
        // The first frame past x 4 must still be short of 9.9, so the other car glides toward the
        // new position instead of jumping. It then settles within 0.05 of it.
        TestScene.FramesUntil(() => E(3).m_GameObject.transform.position.x > 4);
        Assert.True(E(3).m_GameObject.transform.position.x < 9.9f);
        TestScene.FramesUntil(() => (E(3).m_GameObject.transform.position - new Vector3(10, 0, 12)).magnitude < 0.05f);
    }

    // Job 7: boost online and the power-up
    [Fact]
    public void BoostIsSentAndDrainsThePowerUpRefillsAndPulses()
    {
        Join();
        BoostUI boost = C.m_BoostUI;
        Assert.True(boost.gameObject.activeSelf);
        Input.SetKey(KeyCode.Space, true);
        // Space is held until the bar has drained below 0.6 and the server's Y for the car is
        // above 0.
        TestScene.FramesUntil(() => boost.m_BoostBar.fillAmount < 0.6f && E(2).EntityData.Position.Y > 0);
        Input.SetKey(KeyCode.Space, false);
        TestScene.Run("frames 1");
        // The bar is sampled one frame after release, and it must then refill by more than 0.05.
        float low = boost.m_BoostBar.fillAmount;
        TestScene.FramesUntil(() => boost.m_BoostBar.fillAmount > low + 0.05f);
        // The power-up makes the car's scale pulse above 1.05 and fills boost to its maximum.
        // Afterwards the scale returns to one and the bar to full.
        Cmd("powerup 1");
        TestScene.FramesUntil(() => L.PlayerCharacter.transform.localScale.x > 1.05f);
        Assert.Equal(boost.m_MaxBoostPower, boost.m_BoostPower);
        TestScene.FramesUntil(() => L.PlayerCharacter.transform.localScale == Vector3.one && boost.m_BoostBar.fillAmount == 1);
    }

    // Job 8: chat
    [Fact]
    public void ChatReachesEveryClientAsNameAndTextAndAnEmptyFieldSendsNothing()
    {
        Join();
        using Raw bob = new Raw(m_Address, "Bob");
        ChatHandler chat = C.m_ChatHandler;
        // Return opens the chat input, and sending closes it again.
        TestScene.Run("press Return");
        Assert.True(chat.textInputActive);
        TestScene.Run("type ChatHandler m_InputField hello there", "call ChatHandler SendChatMessage");
        TestScene.FramesUntil(() => Lines(C.m_ChatDisplay).Contains("Ann: hello there"));
        // Bob gets the text alone with PlayerId 1, Ann's player id, not her entity id 2.
        PacketChat got = PacketChat.Parser.ParseFrom(bob.Wait(ePacketID.Chat));
        Assert.Equal("hello there", got.Message);
        Assert.Equal(1u, got.PlayerId);
        Assert.False(chat.textInputActive);

        // An empty field sends nothing. Wait returns the first Chat packet Bob gets, so getting
        // his own mark back shows no empty message went out before it, and the display then holds
        // just the two lines.
        TestScene.Run("press Return", "call ChatHandler SendChatMessage");
        bob.Send(ePacketID.Chat, new PacketChat { Message = "mark" });
        Assert.Equal("mark", PacketChat.Parser.ParseFrom(bob.Wait(ePacketID.Chat)).Message);
        TestScene.FramesUntil(() => Lines(C.m_ChatDisplay).Contains("Bob: mark"));
        Assert.Equal(2, Lines(C.m_ChatDisplay).Length);
    }

    // Job 9: announcements
    [Fact]
    public void AnnouncementsNamePlayersInColour()
    {
        Join();
        // Not in a using: Bob is disposed partway through to trigger the disconnect announcement.
        Raw bob = new Raw(m_Address, "Bob");
        TestScene.FramesUntil(() => Lines(C.m_AnnouncementDisplay).Contains("Bob has connected"));
        string name = "<color=" + ColorTypeConverter.ToRGBHex(C.m_AnnouncementNameColour) + ">Bob</color>";
        // The first shown line is the newest one, Bob's join. The whole line is in the
        // announcement colour and the name in the name colour.
        Text line = C.m_AnnouncementDisplay.GetComponentsInChildren<Text>()[0];
        Assert.StartsWith("<color=" + ColorTypeConverter.ToRGBHex(C.m_AnnouncementColour) + ">", line.text);
        Assert.Contains(name, line.text);
        // [1] and [2] are player ids, Ann 1 and Bob 2.
        Cmd("announce [1] passes to [2]");
        TestScene.FramesUntil(() => Lines(C.m_AnnouncementDisplay).Contains("Ann passes to Bob"));
        bob.Dispose();
        TestScene.FramesUntil(() => Lines(C.m_AnnouncementDisplay).Contains("Bob has disconnected"));
    }

    // Job 10: game states, score board and the victory banner by the score
    [Fact]
    public void StatesShowCountdownCelebrationBannerAndSpinner()
    {
        Join();
        ScoreBoard sb = C.m_ScoreBoard;
        VictoryAnnouncement va = C.m_VictoryAnnouncement;
        Cmd("state countdown 5");
        // The countdown shows whole seconds and the score board the same time as m:ss. Waiting for
        // 4 shows that the countdown runs on the client.
        TestScene.FramesUntil(() => C.m_Countdown.m_Display.text == "5" && sb.m_Time.text == "0:05");
        TestScene.FramesUntil(() => C.m_Countdown.m_Display.text == "4");
        Cmd("state celebration");
        TestScene.FramesUntil(() => C.m_Celebration.gameObject.activeSelf);
        Assert.False(C.m_Countdown.gameObject.activeSelf);
        // Each pass returns to game, sets the red and blue scores and ends the game: red ahead,
        // blue ahead, then level. Each pass must show exactly one banner.
        foreach ((string score, GameObject banner) in new[] { ("2 1", va.m_RedWins), ("1 3", va.m_BlueWins), ("2 2", va.m_Draw) })
        {
            Cmd("state game");
            Cmd("score " + score);
            Cmd("state gameover");
            TestScene.FramesUntil(() => va.gameObject.activeSelf && banner.activeSelf && sb.m_RedScore.text + " " + sb.m_BlueScore.text == score);
            Assert.Single(new[] { va.m_RedWins, va.m_BlueWins, va.m_Draw }, b => b.activeSelf);
        }
        // After game over, the restart spinner text is enabled and starts with Game Will Restart.
        Text spinner = UnityEngine.Object.FindObjectOfType<GameRestartingSpinner>().m_RestartText;
        TestScene.FramesUntil(() => spinner.enabled && spinner.text.StartsWith("Game Will Restart"));
    }

    // Job 11: score screen
    [Fact]
    public void ScoreScreenListsPlayersBestFirst()
    {
        Join();
        using Raw bob = new Raw(m_Address, "Bob");
        // Both players must be known before the server changes Bob's stats.
        TestScene.FramesUntil(() => PlayerManager.PlayersDictionary.Count == 2);
        // The arguments are player 2 (Bob), 3 goals and 1 assist, as the rows read back.
        Cmd("goals 2 3 1");
        TestScene.FramesUntil(() => PlayerManager.Get(2).Goals == 3);
        ScoreScreen ss = C.m_ScoreScreen;
        // key Tab 1 holds Tab and key Tab 0 releases it. Rows come best first, with Bob's 3 goals
        // above Ann's none. The panel closes on release, and the Score button opens it too.
        TestScene.Run("key Tab 1", "frames 2");
        PlayerScoreTemplate[] rows = ss.m_Container.GetComponentsInChildren<PlayerScoreTemplate>();
        Assert.Equal(new[] { "Bob 3 1", "Ann 0 0" }, rows.Select(r => r.m_PlayerName.text + " " + r.m_Goals.text + " " + r.m_Assists.text));
        TestScene.Run("key Tab 0", "frames 1");
        Assert.False(ss.m_Panel.activeSelf);
        TestScene.Run("button Score");
        Assert.True(ss.m_Panel.activeSelf);
    }

    // Job 12: teams
    [Fact]
    public void TeamsTintTrailAndSkinAndFollowAChange()
    {
        Join();
        using Raw bob = new Raw(m_Address, "Bob");
        TestScene.FramesUntil(() => E(3) != null);
        // Team colour reaches two places: the trail's _TintColor and the _Tint of the current
        // skin's first team piece.
        Func<PlayerCharacter, Color> trail = p => p.m_TrailRenderer.material.GetColor("_TintColor");
        Func<PlayerCharacter, Color> skin = p => p.m_Outfitter.m_CurrentSkin.m_TeamPieces[0].material.GetColor("_Tint");
        PlayerCharacter ann = L.PlayerCharacter, other = (PlayerCharacter)E(3).m_EntityPlacement;
        // Ann, who joined first, is red and Bob is blue; trails use alpha 0.3 and skins full
        // alpha.
        Assert.Equal(new Color(1, 0, 0, 0.3f), trail(ann));
        Assert.Equal(new Color(1, 0.15f, 0.15f, 1), skin(ann));
        Assert.Equal(new Color(0, 0, 1, 0.3f), trail(other));
        Assert.Equal(new Color(0.2f, 0.2f, 1, 1), skin(other));
        // Moving player 1 to blue makes Ann's colours match Bob's. show prints the skin tint to
        // two decimals.
        Cmd("team 1 blue");
        TestScene.FramesUntil(() => trail(ann) == trail(other) && skin(ann) == skin(other));
        Assert.Matches(@"car entity 2 skin Skin\d tint \(0.20, 0.20, 1.00\)", TestScene.Run("show"));
    }

    // Job 14: the ball marker (over the ball, or an edge arrow) and other players' name labels
    [Fact]
    public void BallMarkerAndNameLabels()
    {
        Join();
        using Raw bob = new Raw(m_Address, "Bob");
        BallIcon icon = UnityEngine.Object.FindObjectOfType<BallIcon>();
        // The screen point 1.5 units above the ball, where the point marker is expected.
        Func<Vector3> ball = () => Camera.main.WorldToScreenPoint(E(1).m_GameObject.transform.position + Vector3.up * 1.5f);
        TestScene.FramesUntil(() => icon.m_Point.enabled && E(3) != null);
        TestScene.Run("frames 1");
        Assert.False(icon.m_Direction.enabled);
        // The marker sits at the ball's screen x and y with z set to 0, and the arrow stays off
        // while the point marker shows.
        Assert.Equal(new Vector3(ball().x, ball().y, 0), icon.transform.position);
        Assert.Matches(@"ball marker point at \(\d+, \d+\) alpha 1\.00", TestScene.Run("show"));

        // Only Bob gets a name label; the own car has none.
        PlayerGUI label = Assert.Single(C.m_PlayerGUIBookmark.GetComponentsInChildren<PlayerGUI>());
        Assert.Same(E(3).m_EntityPlacement, label.m_PlayerCharacter);
        Assert.Equal("Bob", label.m_Title.text);

        // Moved to world (7.44, 0, -20), the ball ends below or behind the camera's view, which
        // switches the marker to the edge arrow.
        Cmd("move 1 7.44 -20");
        TestScene.FramesUntil(() => icon.m_Direction.enabled);
        Assert.True(ball().y < 0 || ball().z < 0);
        Assert.Equal(36, icon.transform.position.y, 1);
        Assert.Contains("ball marker arrow at", TestScene.Run("show"));
    }

    // Job 15: destruction
    [Fact]
    public void DestroyPlaysTheEffectAndRemovesOrLeavesToTimedDestroy()
    {
        Join();
        using Raw bob = new Raw(m_Address, "Bob");
        TestScene.FramesUntil(() => E(3) != null);
        GameObject other = E(3).m_GameObject;
        Vector3 at = other.transform.position;
        // A collision destroy removes Bob's car object and leaves a TankEffect at its spot in the
        // instance container.
        Cmd("destroy 3 collision");
        TestScene.FramesUntil(() => other == null);
        Assert.Contains(L.m_InstanceContainer.GetComponentsInChildren<SpawnedObject>(), s => s.name == "TankEffect" && (s.transform.position - at).magnitude < 0.01f);

        Input.SetKey(KeyCode.Space, true);
        PlayerCharacter car = L.PlayerCharacter;
        // Boosting adds a trail under the car. After release, the trail is detached and handed to
        // DestroyInTime, which removes it later.
        TestScene.FramesUntil(() => car.GetComponentsInChildren<TrailRenderer>().Length > 0);
        Input.SetKey(KeyCode.Space, false);
        TrailRenderer trail = car.GetComponentsInChildren<TrailRenderer>()[0];
        TestScene.FramesUntil(() => trail.transform.parent == null && trail.GetComponent<DestroyInTime>().enabled);
        TestScene.FramesUntil(() => trail == null);

        // A fall destroy removes entity 2 from the map at once, but the car object stays for at
        // least two more frames, with DestroyInTime running, before it goes.
        Cmd("destroy 2 fall");
        TestScene.FramesUntil(() => E(2) == null);
        TestScene.Run("frames 2");
        Assert.True(car != null && car.GetComponent<DestroyInTime>().enabled);
        TestScene.FramesUntil(() => car == null);

        BallEntityPlacement ball = L.BallEntityPlacement;
        Cmd("destroy 1 collision");
        TestScene.FramesUntil(() => ball == null);
    }

    // Job 17: disconnection, refused or lost
    [Fact]
    public async Task RefusedOrLostConnectionGoesBackToTheMenu()
    {
        // Port 1 on the local host refuses the connection. The client logs the warning, and once
        // the connecting canvas closes the main menu is back.
        string log = Log(() =>
        {
            TestScene.Run("call MainMenu ToggleDirectConnect", "type MainMenu m_DirectConnectIP 127.0.0.1:1", "call MainMenu DirectConnect");
            TestScene.FramesUntil(() => !C.m_ConnectingCanvas.gameObject.activeSelf);
        });
        Assert.Contains("Warning: Connection failed or lost", log);
        Assert.True(C.m_MainMenu.gameObject.activeSelf);

        Join();
        using Raw bob = new Raw(m_Address, "Bob");
        TestScene.FramesUntil(() => E(3) != null);
        // Losing the server in a game with Bob present clears the connection, the entity map, the
        // player table and the own car, and returns to the main menu. m_Server is nulled so that
        // Dispose skips it.
        await m_Server.StopAsync();
        m_Server = null;
        TestScene.FramesUntil(() => C.m_MainMenu.gameObject.activeSelf);
        Assert.False(L.m_Network.m_Connected);
        Assert.Empty(EntityManager.instance.m_Entities);
        Assert.Empty(PlayerManager.PlayersDictionary);
        Assert.Null(L.PlayerCharacter);
    }
}
