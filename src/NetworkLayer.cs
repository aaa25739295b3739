/*
 * Connects the client to a game server over a WebSocket and turns server packets into calls on the
 * player, entity and UI managers. ConnectToServer closes any previous link, stores a new socket
 * and starts Receive on a thread-pool task. Receive connects, sends the authenticate packet and
 * appends every parsed packet to m_Received. On the main thread, Update takes the queued packets
 * and any error under the same lock and passes each packet to Handle. Send chains each write after
 * the previous one in m_Sending, and Close queues the socket's shutdown on that chain; PlayOffline
 * builds a one-player local game with no socket.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Protocol;

// WebSocket link to the game server. A background task receives; packets are queued and handled
// in Update on the main thread.
public class NetworkLayer : MonoBehaviour
{
    /// <summary>
    /// Becomes true on the Initialize packet or in PlayOffline, not when the socket opens; only
    /// ExternalDisconnect sets it back to false.
    /// </summary>
    public bool m_Connected = false;
    public string m_ConnectingDescriptionString = string.Empty;
    public string m_ServerAddress = "127.0.0.1:8080";

    /// <summary>
    /// Set from the Initialize packet, or to 1 offline; disconnecting does not reset it.
    /// </summary>
    public uint LocalPlayerId { get; private set; }

    /// <summary>
    /// Static, so every connect during one run of the app sends the same id, and each run gets a
    /// new one.
    /// </summary>
    private static readonly string m_Uid = Guid.NewGuid().ToString();
    /// <summary>
    /// Sent as Skin.Body only when ConnectToServer builds the authenticate packet; it stays -1
    /// unless SetSkin was called, and a later change has no effect until the next connect.
    /// </summary>
    private int m_Skin = -1;
    /// <summary>
    /// The current socket, or null offline and after Close; Receive compares its own socket with
    /// this to decide whether its packets and errors still count.
    /// </summary>
    private ClientWebSocket m_Socket;
    // Also the lock for m_Socket, m_Error and m_Sending.
    private Queue<Packet> m_Received = new Queue<Packet>();
    /// <summary>
    /// Message of the exception that ended the current socket's receive loop; Update reads and
    /// clears it.
    /// </summary>
    private string m_Error;
    // ClientWebSocket allows one send at a time, so sends are chained.
    private Task m_Sending = Task.CompletedTask;

    public void SetSkin(int index)
    {
        m_Skin = index;
    }

    public void FindAndJoin()
    {
        ConnectToServer(m_ServerAddress, LevelSingleton.instance.GameCanvas.m_MainMenu.GetPlayerName());
    }

    public void ConnectToServer(string address, string name)
    {
        // Closing first makes the old socket no longer current, so its receive loop drops anything
        // it still reads.
        Close();
        Entity.m_UpdateType = Entity.eUpdateType.PHYSICS_ASSISTED;
        LevelSingleton.instance.GameCanvas.m_ConnectingCanvas.gameObject.SetActive(true);
        ClientWebSocket socket = new ClientWebSocket();
        // Stored under the lock before the task starts, so Receive's checks already see this
        // socket as current.
        lock (m_Received)
        {
            m_Socket = socket;
        }
        PacketAuthenticate authenticate = new PacketAuthenticate { Name = name, Uid = m_Uid, Version = AppVersion.GetRevision(), Skin = new Skin { Body = m_Skin } };
        // The task is not awaited; any failure in it reaches the main thread only through m_Error.
        Task.Run(() => Receive(socket, new Uri("ws://" + address + "/"), authenticate));
    }

    public void PlayOffline(string name)
    {
        Close();
        // No socket is created, so m_Socket stays null after Close and every Send returns at once.
        Entity.m_UpdateType = Entity.eUpdateType.LOCAL_SIMULATION;
        Players players = new Players();
        // Id 1 is reused as the local player id and as the PlayerId of the character entity
        // created below.
        players.PlayerList.Add(new Protocol.Player { Id = 1, Name = name, Team = eTeamName.Red });
        PlayerManager.Initialize(players);
        PlayerManager.SetLocalPlayer(1);
        LocalPlayerId = 1;
        // "In a game": BoostUI, GameMenu and CameraMode only work while connected.
        m_Connected = true;
        LevelSingleton.instance.SetGameState(new PacketGameState { GameState = eGameState.Game });
        LevelSingleton.instance.GameCanvas.HideMainMenu();
        EntityManager.instance.CreateEntity(1, new Protocol.Entity { Definition = (uint)eEntityType.Character, PlayerId = 1, Position = new FloatVec2() });
    }

    public void ExternalDisconnect()
    {
        // Close runs first so the queue is emptied and m_Socket is null; Update's loop then stops
        // before handling further packets.
        Close();
        m_Connected = false;
        EntityManager.instance.Clear();
        PlayerManager.Disconnected();
        LevelSingleton.instance.GameCanvas.Disconnected();
    }

    public void SendBoost(bool on)
    {
        // The boost UI changes even when Send drops the packet.
        LevelSingleton.instance.GameCanvas.m_BoostUI.Boosting(on);
        // The on/off state travels as X = 1 or 0; with X = 0 the Position message is written but
        // empty.
        Send(m_Socket, ePacketID.Command, new PacketCommand { Command = eCommandType.Boost, Position = new FloatVec2 { X = on ? 1 : 0 } });
    }

    public void SendDriveCommand(float forward, float turn)
    {
        Send(m_Socket, ePacketID.Command, new PacketCommand { Command = eCommandType.Drive, Position = new FloatVec2 { X = forward, Y = turn } });
    }

    public void SendChatMessage(string text)
    {
        Send(m_Socket, ePacketID.Chat, new PacketChat { Message = text });
    }

    // Offline (no socket) or not yet open: nothing is sent.
    private void Send(ClientWebSocket socket, ePacketID id, IMessage payload)
    {
        // Also covers the time between ConnectToServer and ConnectAsync finishing, when the state
        // is still Connecting; packets sent then are lost.
        if (socket == null || socket.State != WebSocketState.Open)
        {
            return;
        }
        // Each outgoing message is a Packets container holding one Packet; Receive parses the same
        // container type, which may hold several packets.
        Packets packets = new Packets();
        packets.Packet.Add(new Packet { Id = id, Data = payload.ToByteString() });
        // Serialized here on the caller's thread, so later changes to payload do not change the
        // bytes sent.
        ArraySegment<byte> bytes = new ArraySegment<byte>(packets.ToByteArray());
        lock (m_Received)
        {
            // ContinueWith runs whatever the previous send's outcome, so one failed send does not
            // block later ones; Unwrap makes m_Sending finish only when SendAsync itself finishes,
            // not when it starts.
            m_Sending = m_Sending.ContinueWith(t => socket.SendAsync(bytes, WebSocketMessageType.Binary, true, CancellationToken.None)).Unwrap();
        }
    }

    private async Task Receive(ClientWebSocket socket, Uri uri, PacketAuthenticate authenticate)
    {
        try
        {
            // Connection failures go to the catch block, like read failures.
            await socket.ConnectAsync(uri, CancellationToken.None);
            // Called after ConnectAsync, so the state check in Send passes. The socket is passed
            // in, not m_Socket, so the packet still goes to this socket.
            Send(socket, ePacketID.Authenticate, authenticate);
            byte[] buffer = new byte[8192];
            MemoryStream message = new MemoryStream();
            while (true)
            {
                WebSocketReceiveResult result = await socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                // Turning a server close into an exception sends it down the catch path, so Update
                // logs it and disconnects.
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    throw new WebSocketException("closed by the server");
                }
                // A message can span several reads; a 20000-byte message arrives as 8192, 8192 and
                // 3616 bytes, with EndOfMessage only on the last.
                message.Write(buffer, 0, result.Count);
                if (result.EndOfMessage)
                {
                    // A malformed message throws here and ends the loop through the catch block.
                    Packets packets = Packets.Parser.ParseFrom(message.ToArray());
                    // Empties the stream for the next message while keeping its capacity.
                    message.SetLength(0);
                    lock (m_Received)
                    {
                        // A replaced or closed socket's packets are dropped.
                        if (socket == m_Socket)
                        {
                            foreach (Packet packet in packets.Packet)
                            {
                                m_Received.Enqueue(packet);
                            }
                        }
                    }
                }
            }
        }
        catch (Exception e)
        {
            // This also runs when Close disposes the socket during a read; m_Socket no longer
            // refers to that socket by then, so no error is recorded.
            lock (m_Received)
            {
                if (socket == m_Socket)
                {
                    m_Error = e.Message;
                }
            }
        }
    }

    private void Close()
    {
        lock (m_Received)
        {
            if (m_Socket != null)
            {
                ClientWebSocket socket = m_Socket;
                // The shutdown waits behind sends already queued, so they go out first; the socket
                // is disposed after CloseOutputAsync whatever its outcome.
                m_Sending = m_Sending.ContinueWith(t => socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, string.Empty, CancellationToken.None)).Unwrap().ContinueWith(t => socket.Dispose());
            }
            m_Socket = null;
            // Clearing the queue and error keeps anything from the old connection out of the next
            // Update.
            m_Received.Clear();
            m_Error = null;
        }
    }

    void OnDestroy()
    {
        Close();
    }

    void Update()
    {
        Packet[] packets;
        string error;
        lock (m_Received)
        {
            // Copies and clears the queue so packets are handled outside the lock, and the receive
            // task never waits on game logic.
            packets = m_Received.ToArray();
            m_Received.Clear();
            error = m_Error;
            m_Error = null;
        }

        foreach (Packet packet in packets)
        {
            // A packet that disconnected drops the rest.
            if (m_Socket == null)
            {
                return;
            }
            Handle(packet);
        }

        // The error is handled after the packets, so packets that arrived before a failure are
        // applied first; if a packet already disconnected, the return above skips this.
        if (error != null)
        {
            Debug.LogWarning("Connection failed or lost: " + error);
            ExternalDisconnect();
        }
    }

    private void Handle(Packet packet)
    {
        // Each case parses Data with the parser for its Id; an Id with no case is ignored.
        GameCanvas canvas = LevelSingleton.instance.GameCanvas;
        ByteString data = packet.Data;
        switch (packet.Id)
        {
            case ePacketID.Authenticate:
                // The reply is parsed as PacketAuthenticated, not the PacketAuthenticate type that
                // was sent.
                if (!PacketAuthenticated.Parser.ParseFrom(data).Success)
                {
                    Debug.LogWarning("Authentication failed");
                    ExternalDisconnect();
                }
                break;
            case ePacketID.Initialize:
            {
                PacketInitialize initialize = PacketInitialize.Parser.ParseFrom(data);
                // Player data and the local id are set before entities are created from the map,
                // and the connecting screen closes last.
                m_Connected = true;
                DefinitionManager.Initialize();
                PlayerManager.Initialize(initialize.Players);
                PlayerManager.SetLocalPlayer(initialize.PlayerId);
                LocalPlayerId = initialize.PlayerId;
                LevelSingleton.instance.SetGameState(initialize.GameState);
                foreach (KeyValuePair<uint, Protocol.Entity> pair in initialize.Entities.EntityMap)
                {
                    EntityManager.instance.CreateEntity(pair.Key, pair.Value);
                }
                canvas.SetServerName(initialize.HostName);
                canvas.m_ConnectingCanvas.gameObject.SetActive(false);
                canvas.HideMainMenu();
                break;
            }
            case ePacketID.Connection:
                PlayerManager.PlayerConnected(PacketConnection.Parser.ParseFrom(data).Player);
                break;
            case ePacketID.Disconnection:
                PlayerManager.PlayerDisconnected(PacketDisconnection.Parser.ParseFrom(data).PlayerId);
                break;
            case ePacketID.Chat:
            {
                PacketChat chat = PacketChat.Parser.ParseFrom(data);
                canvas.ReceiveChatMessage(chat.Message, PlayerManager.Get(chat.PlayerId));
                break;
            }
            case ePacketID.Transform:
                EntityManager.instance.TransformEntity(PacketTransform.Parser.ParseFrom(data));
                break;
            case ePacketID.Modify:
            {
                PacketUpdate update = PacketUpdate.Parser.ParseFrom(data);
                // Update values other than these three are ignored.
                switch (update.Update)
                {
                    case eUpdateType.Create:
                        EntityManager.instance.CreateEntity(update.Id, update.Entity);
                        break;
                    case eUpdateType.Update:
                        EntityManager.instance.UpdateEntity(update.Id, update.Entity);
                        break;
                    case eUpdateType.Remove:
                        EntityManager.instance.RemoveEntity(update.Id);
                        break;
                }
                break;
            }
            case ePacketID.Destroy:
            {
                PacketDestroy destroy = PacketDestroy.Parser.ParseFrom(data);
                EntityManager.instance.DestroyEntity(destroy.Id, destroy.Reason);
                break;
            }
            case ePacketID.Announcement:
            {
                PacketAnnouncement announcement = PacketAnnouncement.Parser.ParseFrom(data);
                canvas.ReceiveAnnouncement(announcement.Message, PlayerManager.Get(announcement.PlayerIdA), PlayerManager.Get(announcement.PlayerIdB));
                break;
            }
            case ePacketID.Gamestate:
                LevelSingleton.instance.SetGameState(PacketGameState.Parser.ParseFrom(data));
                break;
            case ePacketID.ChangeTeam:
                PlayerManager.ChangeTeam(PacketChangeTeam.Parser.ParseFrom(data));
                break;
            case ePacketID.UpdatePlayers:
                PlayerManager.UpdatePlayers(PacketUpdatePlayers.Parser.ParseFrom(data).PlayerList);
                break;
            case ePacketID.PlayerEvent:
            {
                PacketPlayerEvent player_event = PacketPlayerEvent.Parser.ParseFrom(data);
                PlayerManager.ReceivePlayerEvent(player_event.Event, player_event.PlayerId);
                break;
            }
        }
    }
}
