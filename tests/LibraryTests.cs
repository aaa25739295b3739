/*
 * Exercises the game's library classes without a renderer. Each fact rebuilds what it needs with
 * TestScene.Build or EngineHost.Reset, moves time on only through Commands.Frame, and reads
 * results back from components, shader globals or captured console text. Slot finds a message
 * queue's line by the name of its copy. Output swaps Console.Out around a call, and Frames steps
 * several frames in a row. Static singletons such as LevelSingleton.instance, PlayerManager and
 * DefinitionManager are shared between facts, so each fact that touches them builds, resets or
 * initialises them first.
 */
using System;
using System.IO;
using System.Linq;
using Protocol;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LibraryTests
{
    /// <summary>
    /// Searches inactive children too (the true argument), since hidden slots keep their last text.
    /// It looks slot i up by the name "Message (i)", and First throws if no slot has that name.
    /// </summary>
    static Text Slot(MessageQueue q, int i)
    {
        return q.GetComponentsInChildren<Text>(true).First(t => t.name == "Message (" + i + ")");
    }

    /// <summary>
    /// The previous writer is restored in finally, so Console is given back even when run throws.
    /// Only what run wrote while redirected is returned.
    /// </summary>
    static string Output(Action run)
    {
        TextWriter old = Console.Out;
        StringWriter w = new StringWriter();
        Console.SetOut(w);
        try { run(); } finally { Console.SetOut(old); }
        return w.ToString();
    }

    /// <summary>
    /// Time in these facts is counted in frames; each call is one engine frame.
    /// </summary>
    static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            Commands.Frame();
        }
    }

    // Job 22: DefinitionManager lookups.
    [Fact]
    public void DefinitionLookups()
    {
        DefinitionManager.Initialize();
        Assert.Equal("Ball", DefinitionManager.Get(eEntityType.Ball).Resource);
        // Lookup by enum and by raw uint reach the same definition object, 0u being Character's
        // id.
        Assert.Same(DefinitionManager.Get(eEntityType.Character), DefinitionManager.Get(0u));
        // An id outside the enum (99) and a known type with no registered entry (Fence) both give
        // null rather than throwing.
        Assert.Null(DefinitionManager.Get(99u));
        Assert.Null(DefinitionManager.Get(eEntityType.Fence));
        // The joined names pin both the set of registered types and the order in which
        // DefinitionMap enumerates them; the first key resolves to the resource named Player.
        Assert.Equal("Player Ball PowerUp RedSpawn BlueSpawn RedExtraSpawn BlueExtraSpawn RedSidelineSpawn BlueSidelineSpawn BlueNet BallSpawn PowerUpSpawn RedNet OutOfBounds",
            string.Join(" ", DefinitionManager.registerDefinitions().DefinitionMap.Select(p => DefinitionManager.Get(p.Key).Resource)));
    }

    // Job 22 rules: TransformationHistory's reads, write interval and cap.
    [Fact]
    public void TransformationHistoryReads()
    {
        TransformationHistory h = new TransformationHistory();
        h.Init(0.1f, 99);
        Vector2 pos = Vector2.zero, vel = Vector2.zero;
        float rot = 0, time = 0;
        Assert.Equal(TransformationHistory.ReadResult.NO_DATA, h.ReadLatest(ref pos, ref rot, ref vel, ref time));
        Assert.Equal(TransformationHistory.ReadResult.NO_DATA, h.Read(ref pos, ref rot, 1, 1));
        h.Write(Vector2.zero, 0, 1, false);
        // Written 0.05 after the previous sample, inside the 0.1 interval, so it is not stored:
        // the read at 1.5 below lands exactly halfway between the samples at 1 and 2, which only
        // holds if (9,0) was dropped.
        h.Write(new Vector2(9, 0), 0, 1.05f, false);
        h.Write(new Vector2(2, 0), 10, 2, false);
        Assert.Equal(TransformationHistory.ReadResult.INTERPOLATED, h.ReadLatest(ref pos, ref rot, ref vel, ref time));
        // The velocity matches (2,0) minus (0,0) over the 1 second between the two newest stored
        // samples, and the time is the newest sample's 2.
        Assert.Equal((new Vector2(2, 0), 10f, new Vector2(2, 0), 2f), (pos, rot, vel, time));
        Assert.Equal(TransformationHistory.ReadResult.INTERPOLATED, h.Read(ref pos, ref rot, 1.5f, 3));
        // Halfway from (0,0) with rotation 0 at time 1 to (2,0) with rotation 10 at time 2 gives
        // (1,0) and 5.
        Assert.Equal((new Vector2(1, 0), 5f), (pos, rot));
        // Starting from a current value of (4,0) and 20, a read past the newest sample is expected
        // to end halfway toward that sample's (2,0) and 10, that is (3,0) and 15.
        pos = new Vector2(4, 0);
        rot = 20;
        h.Read(ref pos, ref rot, 3, 4);
        Assert.Equal((new Vector2(3, 0), 15f), (pos, rot));
        Assert.Equal(TransformationHistory.ReadResult.VALUES_UNCHANGED, h.Read(ref pos, ref rot, 3, 2));
        // A time before the oldest sample reads that sample, here the (0,0) written at time 1.
        Assert.Equal(TransformationHistory.ReadResult.READ_OLDEST, h.Read(ref pos, ref rot, 0.5f, 3));
        Assert.Equal(Vector2.zero, pos);
        // These samples are one second apart, well over the 0.1 interval, so each one is stored.
        for (int t = 3; t <= 6; t++)
        {
            h.Write(new Vector2(t, 0), 0, t, false);
        }
        // After these writes, 2.5 already counts as older than the oldest kept sample, and the
        // sample read back is the one at 3. So the samples at 1 and 2 are no longer kept.
        Assert.Equal(TransformationHistory.ReadResult.READ_OLDEST, h.Read(ref pos, ref rot, 2.5f, 7));
        Assert.Equal(new Vector2(3, 0), pos);
    }

    // A queue of three slots that fade after a second; its template a Text, and an Image if asked
    static MessageQueue Queue(bool image)
    {
        GameObject go = new GameObject("Queue");
        // Kept inactive during set-up: as in Unity, adding a component to an inactive object
        // defers its Awake. The queue therefore only starts at SetActive(true), once item count,
        // fade times and template are in place.
        go.SetActive(false);
        MessageQueue q = go.AddComponent<MessageQueue>();
        q.m_ItemCount = 3;
        q.m_MessageFadeTime = 1;
        q.m_MessageFadeLength = 1;
        q.m_MessageTemplate = new GameObject("Message");
        q.m_MessageTemplate.AddComponent<Text>();
        // The fade checks read the alpha of this CanvasRenderer on each slot.
        q.m_MessageTemplate.AddComponent<CanvasRenderer>();
        if (image)
        {
            q.m_MessageTemplate.AddComponent<Image>();
        }
        q.m_MessageTemplate.transform.SetParent(go.transform, false);
        go.SetActive(true);
        return q;
    }

    // Job 22: MessageQueue shows the newest first, fades and hides; unique mode refreshes in place.
    [Fact]
    public void MessageQueueShowsAndFades()
    {
        EngineHost.Reset();
        MessageQueue q = Queue(false);
        q.QueueMessage("a");
        Commands.Frame();
        q.QueueMessage("b");
        // The lambda captures the variable q, so after q is reassigned further down it reads the
        // new queue's slots.
        Func<string> texts = () => string.Join(",", Enumerable.Range(0, 3).Select(i => Slot(q, i).text));
        // Newest first: b sits in slot 0, a has moved to slot 1, and the third slot is empty.
        Assert.Equal("b,a,", texts());
        Assert.True(Slot(q, 0).gameObject.activeSelf && !Slot(q, 2).gameObject.activeSelf);
        // With a 1-second wait and a 1-second fade, 90 frames are expected to land partway into
        // the fade, hence the loose 0.1 to 0.9 range.
        Frames(90);
        Assert.InRange(Slot(q, 0).GetComponent<CanvasRenderer>().GetAlpha(), 0.1f, 0.9f);
        // Forty more frames pass the end of the fade, and both used slots are hidden.
        Frames(40);
        Assert.False(Slot(q, 0).gameObject.activeSelf || Slot(q, 1).gameObject.activeSelf);
        q.m_UniqueMessageQueue = true;
        // In unique mode a repeated text refreshes its existing slot instead of shifting the
        // others. a stays in slot 1 and is shown again at full alpha, while b in slot 0 stays
        // hidden.
        q.QueueMessage("a");
        Assert.Equal("b,a,", texts());
        Assert.Equal(1f, Slot(q, 1).GetComponent<CanvasRenderer>().GetAlpha());
        Assert.True(Slot(q, 1).gameObject.activeSelf && !Slot(q, 0).gameObject.activeSelf);
        // With images too, a text message without a sprite takes its own slot and shows
        q = Queue(true);
        q.m_UniqueMessageQueue = true;
        q.QueueMessage("a");
        q.QueueMessage("b");
        Assert.Equal("b,a,", texts());
        Assert.True(Slot(q, 0).gameObject.activeSelf && Slot(q, 1).gameObject.activeSelf);
    }

    // Job 22: GameObjectPool's FIXED, EXPANDING and REUSE pools.
    [Fact]
    public void PoolTypes()
    {
        // Build provides LevelSingleton's instance container, which spawned objects are parented
        // to.
        TestScene.Build();
        GameObject prefab = new GameObject("Spark");
        GameObjectPool pool = new GameObjectPool(prefab, GameObjectPool.ePoolType.FIXED, 1);
        GameObject a = pool.Spawn();
        Assert.True(a.activeSelf);
        Assert.Same(LevelSingleton.instance.m_InstanceContainer, a.transform.parent);
        // A FIXED pool of one has nothing left to hand out and gives null.
        Assert.Null(pool.Spawn());
        pool = new GameObjectPool(prefab, GameObjectPool.ePoolType.EXPANDING, 1);
        // EXPANDING grows past its size, so two spawns from a pool of one give different objects.
        Assert.NotSame(pool.Spawn(), pool.Spawn());
        pool = new GameObjectPool(prefab, GameObjectPool.ePoolType.REUSE, 2);
        a = pool.Spawn();
        pool.Spawn();
        // The layer is changed by hand to show that handing the object out again resets it.
        a.layer = 5;
        // With both of its two instances out, REUSE hands back a, the first one spawned, with its
        // layer back to 0.
        Assert.Same(a, pool.Spawn());
        Assert.Equal(0, a.layer);
        // A REUSE pool made empty, or whose next instance was destroyed, spawns a new one
        pool = new GameObjectPool(prefab, GameObjectPool.ePoolType.REUSE, 0);
        // As in Unity, Destroy takes effect at the end of the frame, hence the frame before
        // spawning again. The null check relies on a destroyed object comparing equal to null.
        UnityEngine.Object.Destroy(pool.Spawn());
        Commands.Frame();
        a = pool.Spawn();
        Assert.True(a != null && a.activeSelf);
    }

    // Job 22: CameraShake's offset stays within the scale and fades to zero after the length.
    [Fact]
    public void CameraShakeFades()
    {
        EngineHost.Reset();
        CameraShake shake = new CameraShake();
        // The checks below use these arguments this way: 0.4 bounds each axis of the offset, and
        // the shake has ended by the 32nd frame.
        shake.StartShake(0.5f, 7.5f, 0.4f);
        float biggest = 0;
        for (int i = 0; i < 31; i++)
        {
            Commands.Frame();
            Vector3 o = shake.DoShake();
            Assert.InRange(Mathf.Max(Mathf.Abs(o.x), Mathf.Abs(o.y)), 0, 0.4f);
            biggest = Mathf.Max(biggest, o.magnitude);
        }
        // Guards against an offset that never leaves zero, which the bounds alone would let pass.
        Assert.True(biggest > 0.01f);
        Commands.Frame();
        // One frame later the offset is exactly zero, not just small.
        Assert.Equal(0, shake.DoShake().magnitude);
    }

    // Job 22: the practice car's wheels roll when it drives and the front ones steer when it turns.
    [Fact]
    public void WheelsRollAndSteer()
    {
        TestScene.Build();
        TestScene.Run("call MainMenu OnPracticePressed", "frames 2");
        AnimatedWheel[] wheels = LevelSingleton.instance.PlayerCharacter.GetComponentsInChildren<AnimatedWheel>();
        // Front wheels are the ones with m_Steering set; rear wheels have it off.
        AnimatedWheel front = wheels.First(w => w.m_Steering), rear = wheels.First(w => !w.m_Steering);
        Quaternion rolled = rear.transform.localRotation;
        TestScene.Run("hold W 30");
        // An absolute dot below 0.98 means the wheel turned by more than about 23 degrees, since 2
        // × acos(0.98) ≈ 23°. The absolute value covers q and -q, which are the same rotation.
        Assert.True(Mathf.Abs(Quaternion.Dot(rolled, rear.transform.localRotation)) < 0.98f);
        // Keys are set directly so that W and A are held together for the same 20 frames.
        Input.SetKey(KeyCode.W, true);
        Input.SetKey(KeyCode.A, true);
        Frames(20);
        Input.SetKey(KeyCode.W, false);
        Input.SetKey(KeyCode.A, false);
        // The rear wheel has rolled yet keeps its right vector's z under 0.01, so rolling leaves
        // that component alone. A z above 0.2 on the front wheel therefore comes from steering,
        // roughly 11.5 degrees of yaw.
        Vector3 right = new Vector3(1, 0, 0);
        Assert.True(Mathf.Abs((front.transform.localRotation * right).z) > 0.2f);
        Assert.True(Mathf.Abs((rear.transform.localRotation * right).z) < 0.01f);
    }

    // Job 22: FieldRenderer's mask in a supported format, and the grass camera following the quality level.
    [Fact]
    public void FieldRendererFollowsQuality()
    {
        TestScene.Build();
        FieldRenderer fr = LevelSingleton.instance.GameCanvas.m_FieldRenderer;
        // The field renderer publishes its alpha mask as a global shader texture; the cast throws
        // if it is not a RenderTexture.
        RenderTexture mask = (RenderTexture)Shader.GetGlobalTexture("_GlobalAlphaMaskTex");
        Assert.True(mask.IsCreated() && SystemInfo.SupportsRenderTextureFormat(mask.format));
        // The mask is 512 by 512, in the format the renderer picked, and it is the texture the
        // grass camera renders into.
        Assert.Equal((fr.m_RenderTargetTextureFormat, 512, 512), (mask.format, mask.width, mask.height));
        Assert.Same(mask, fr.m_GrassCamera.targetTexture);
        Assert.Equal(new Vector4(-15.6f, -38.5f, 46, 92).ToString(), Shader.GetGlobalVector("_GlobalFieldBounds").ToString());
        // Choosing a level and closing the options window applies it. The next four frames then
        // record whether the grass camera is active on each.
        Func<int, string> shown = level =>
        {
            LeaderboardWindow options = LevelSingleton.instance.GameCanvas.m_MainMenu.m_OptionsWindow;
            options.m_Quality.value = level;
            options.Close();
            return string.Concat(Enumerable.Range(0, 4).Select(i => { Commands.Frame(); return fr.m_GrassCamera.gameObject.activeSelf ? "1" : "0"; }));
        };
        Assert.Equal("1111", shown(2));
        // Level 2 keeps the grass camera on every frame, level 1 on every other frame, and level 0
        // never.
        Assert.Equal("1010", shown(1));
        Assert.Equal("0000", shown(0));
    }

    // Job 22: PolygonDrawTool logs its children's closed outline once.
    [Fact]
    public void PolygonToolLogsOnce()
    {
        EngineHost.Reset();
        GameObject go = new GameObject("Outline");
        foreach (Vector3 p in new[] { Vector3.zero, new Vector3(4, 1, 2), new Vector3(6, 0, 0) })
        {
            // A new child is added last, so GetChild(childCount - 1) is the point just parented.
            // Its position is set in world space after parenting.
            new GameObject("Point").transform.SetParent(go.transform);
            go.transform.GetChild(go.transform.childCount - 1).position = p;
        }
        go.AddComponent<PolygonDrawTool>();
        // One output line per segment, with the radius name spelled exactly as the tool prints it.
        Func<string, string, string> seg = (a, b) => "\tStaticWorld.AddShape(chipmunk.NewSegment( vect.Vect{" + a + "}, vect.Vect{" + b + "},segement_radius))\n";
        // Points are printed as x,z, so y is dropped: (4,1,2) becomes 4,2. The third segment
        // returns to the first point to close the outline. Three frames still print the text only
        // once, ending in the single newline of the write.
        Assert.Equal("segement_radius:=0\n" + seg("0,0", "4,2") + seg("4,2", "6,0") + seg("6,0", "0,0") + Environment.NewLine,
            Output(() => Frames(3)));
    }

    // Rule: PlayerManager announces a join once, keeps the local player on a failed lookup, announces a leave, only warns on an unknown team change.
    [Fact]
    public void PlayerManagerRules()
    {
        TestScene.Build();
        MessageQueue shown = LevelSingleton.instance.GameCanvas.m_AnnouncementDisplay;
        PlayerManager.Disconnected();
        PlayerManager.PlayerConnected(new Protocol.Player { Id = 4, Name = "Ann" });
        // A second join with the same Id 4 is ignored: there is no second announcement and the
        // name stays Ann.
        PlayerManager.PlayerConnected(new Protocol.Player { Id = 4, Name = "Bob" });
        Assert.Contains("Ann</color></b> has connected", Slot(shown, 0).text);
        Assert.Equal("", Slot(shown, 1).text);
        Assert.Equal("Ann", PlayerManager.Get(4).Name);
        PlayerManager.SetLocalPlayer(4);
        // An unknown id leaves the local player as it was.
        PlayerManager.SetLocalPlayer(9);
        Assert.Equal("Ann", PlayerManager.GetLocalPlayer().Name);
        // A team change for an unknown player only logs, and it does not add the player.
        Assert.Contains("Player not found", Output(() => PlayerManager.ChangeTeam(new PacketChangeTeam { Id = 9, Team = eTeamName.Blue })));
        Assert.Null(PlayerManager.Get(9));
        // Leaving announces the player by name and then removes the entry.
        PlayerManager.PlayerDisconnected(4);
        Assert.Contains("Ann</color></b> has disconnected", Slot(shown, 0).text);
        Assert.Null(PlayerManager.Get(4));
    }

    // Rule: GameCanvas colours announcement names and chat senders.
    [Fact]
    public void CanvasColouring()
    {
        TestScene.Build();
        GameCanvas gc = LevelSingleton.instance.GameCanvas;
        Protocol.Player ann = new Protocol.Player { Id = 1, Name = "Ann" };
        // [1] becomes the first player's name in bold white inside the gold announcement colour. A
        // second player with no fields set leaves [2] as written.
        gc.ReceiveAnnouncement("[1] passed to [2]", ann, new Protocol.Player());
        Assert.Equal("<color=#FFD833><b><color=#FFFFFF>Ann</color></b> passed to [2]</color>", Slot(gc.m_AnnouncementDisplay, 0).text);
        // A null first player is allowed, and [2] takes the second player's name.
        gc.ReceiveAnnouncement("[2] left", null, ann);
        Assert.Equal("<color=#FFD833><b><color=#FFFFFF>Ann</color></b> left</color>", Slot(gc.m_AnnouncementDisplay, 0).text);
        // Chat puts the sender's name and a colon in blue before the text, while a null sender
        // shows the bare text. The newest line is slot 0, so Ann's line has moved to slot 1.
        gc.ReceiveChatMessage("hi", ann);
        gc.ReceiveChatMessage("server", null);
        Assert.Equal("<color=#66CCFF>Ann: </color>hi", Slot(gc.m_ChatDisplay, 1).text);
        Assert.Equal("server", Slot(gc.m_ChatDisplay, 0).text);
    }
}
