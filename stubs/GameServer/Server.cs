// Stand-in for the game's server: speaks the protocol over WebSocket on a loopback address and takes typed commands; not the real server's rules.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;
using Google.Protobuf;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServer
{
	// Inside the namespace, so Protocol.Player wins over the game's Player component
	using Protocol;

	public class Server
	{
		class Client
		{
			public WebSocket Socket;
			public SemaphoreSlim SendLock = new SemaphoreSlim(1);
			public Player Player;
			public uint Entity;
			public float Forward, Turn;
			public bool Boost;
		}

		const float DT = 0.05f;
		const float CX = 7.44f, CY = 7.47f; // centre of the arena

		string m_Address;
		WebApplication m_App;
		Timer m_Timer;
		object m_Lock = new object();
		List<Client> m_Clients = new List<Client>();
		Dictionary<uint, Protocol.Entity> m_Entities = new Dictionary<uint, Protocol.Entity>();
		// An own copy of the definitions: the client may re-initialize DefinitionManager's table on another thread
		Google.Protobuf.Collections.MapField<uint, Definition> m_Definitions = DefinitionManager.registerDefinitions().DefinitionMap;
		uint m_NextPlayer = 1, m_NextEntity = 1, m_Red, m_Blue;
		eGameState m_State = eGameState.Game;
		float m_Time;

		public Server(string address) { m_Address = address; }

		public async Task StartAsync()
		{
			WebApplicationBuilder builder = WebApplication.CreateSlimBuilder();
			builder.Logging.ClearProviders();
			builder.WebHost.UseUrls("http://" + m_Address);
			m_App = builder.Build();
			m_App.UseWebSockets();
			m_App.Map("/", Serve);
			await m_App.StartAsync();
			m_Timer = new Timer(_ => { lock (m_Lock) Tick(); }, null, 50, 50);
		}

		public async Task StopAsync()
		{
			m_Timer.Dispose();
			lock (m_Lock) foreach (Client c in m_Clients.ToArray()) c.Socket.Abort();
			await m_App.StopAsync();
		}

		async Task Serve(HttpContext context)
		{
			if (!context.WebSockets.IsWebSocketRequest)
			{
				context.Response.StatusCode = 400;
				return;
			}
			Client c = new Client { Socket = await context.WebSockets.AcceptWebSocketAsync() };
			lock (m_Lock) m_Clients.Add(c);
			byte[] buffer = new byte[8192];
			MemoryStream message = new MemoryStream();
			try
			{
				while (true)
				{
					WebSocketReceiveResult r = await c.Socket.ReceiveAsync(buffer, CancellationToken.None);
					if (r.MessageType == WebSocketMessageType.Close)
					{
						await c.Socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None);
						break;
					}
					message.Write(buffer, 0, r.Count);
					if (!r.EndOfMessage) continue;
					Packets packets = Packets.Parser.ParseFrom(message.ToArray());
					message.SetLength(0);
					lock (m_Lock) foreach (Packet p in packets.Packet) Receive(c, p);
				}
			}
			catch (Exception) { }
			lock (m_Lock) Leave(c);
		}

		void Receive(Client c, Packet p)
		{
			switch (p.Id)
			{
				case ePacketID.Authenticate:
					if (c.Player == null) Join(c, PacketAuthenticate.Parser.ParseFrom(p.Data));
					break;
				case ePacketID.Command:
					PacketCommand command = PacketCommand.Parser.ParseFrom(p.Data);
					float x = command.Position?.X ?? 0, y = command.Position?.Y ?? 0;
					if (command.Command == eCommandType.Drive) { c.Forward = x; c.Turn = y; }
					else if (command.Command == eCommandType.Boost) c.Boost = x != 0;
					break;
				case ePacketID.Chat:
					if (c.Player != null)
						Broadcast(null, Make(ePacketID.Chat, new PacketChat { PlayerId = c.Player.Id, Message = PacketChat.Parser.ParseFrom(p.Data).Message }));
					break;
			}
		}

		void Join(Client c, PacketAuthenticate auth)
		{
			uint id = m_NextPlayer++;
			if (id == 1) Create(eEntityType.Ball, CX, CY, 0, 0);
			eTeamName team = id % 2 == 1 ? eTeamName.Red : eTeamName.Blue;
			// Red starts below the centre facing up, blue above it facing down, team mates side by side
			float x = CX + ((int)(id - 1) / 2 % 3 - 1) * 4.0f;
			c.Entity = team == eTeamName.Red ? Create(eEntityType.Character, x, CY - 10, 0, id) : Create(eEntityType.Character, x, CY + 10, MathF.PI, id);
			c.Player = new Player { Id = id, Name = auth.Name, Team = team, Skin = auth.Skin };
			Console.WriteLine("player " + id + " (" + auth.Name + ") joined the " + team + " team, entity " + c.Entity);

			PacketInitialize init = new PacketInitialize { Entities = new Entities(), Players = new Players(), PlayerId = id, GameState = CurrentState(), HostName = "Stand-in server" };
			init.Entities.EntityMap.Add(m_Entities);
			init.Players.PlayerList.Add(AllPlayers());
			Send(c, Make(ePacketID.Authenticate, new PacketAuthenticated { Success = true, PlayerId = id }), Make(ePacketID.Initialize, init));
			Broadcast(c, Make(ePacketID.Connection, new PacketConnection { Player = c.Player }),
				Make(ePacketID.Modify, new PacketUpdate { Update = eUpdateType.Create, Id = c.Entity, Entity = m_Entities[c.Entity] }));
		}

		void Leave(Client c)
		{
			m_Clients.Remove(c);
			if (c.Player == null) return;
			Broadcast(null, Make(ePacketID.Disconnection, new PacketDisconnection { PlayerId = c.Player.Id }));
			if (m_Entities.Remove(c.Entity, out Protocol.Entity e))
				Broadcast(null, Make(ePacketID.Destroy, new PacketDestroy { Id = c.Entity, Entity = e, Reason = eDestroyReason.Silent }));
		}

		uint Create(eEntityType type, float x, float y, float rotation, uint player)
		{
			uint id = m_NextEntity++;
			m_Entities[id] = new Protocol.Entity { Position = new FloatVec2 { X = x, Y = y }, Definition = (uint)type, PlayerId = player, Rotation = rotation };
			return id;
		}

		// Drives the characters like Entity.UpdatPlayereState, then sends every entity's transform
		void Tick()
		{
			float speed = m_Definitions[(uint)eEntityType.Character].Speed;
			foreach (Client c in m_Clients)
			{
				if (m_State != eGameState.Game || !m_Entities.TryGetValue(c.Entity, out Protocol.Entity e)) continue;
				float forward = c.Boost ? 1 : Math.Clamp(c.Forward, -0.75f, 1);
				e.Rotation += Math.Clamp(c.Turn, -1, 1) * 0.0275f * DT * 24 * 2;
				float v = forward * speed * (c.Boost ? 2.85f : 1) * DT;
				// Kept inside the arena's walls
				e.Position.X = Math.Clamp(e.Position.X - MathF.Sin(e.Rotation) * v, -14.8f, 29.7f);
				e.Position.Y = Math.Clamp(e.Position.Y + MathF.Cos(e.Rotation) * v, -21f, 36f);
			}
			if (m_Entities.Count > 0) Broadcast(null, m_Entities.Keys.Select(Transform).ToArray());
		}

		Packet Transform(uint id)
		{
			Protocol.Entity e = m_Entities[id];
			return Make(ePacketID.Transform, new PacketTransform { Id = id, Position = e.Position, Rotation = e.Rotation });
		}

		PacketGameState CurrentState()
		{
			PacketGameState s = new PacketGameState { GameState = m_State, TimeRemaining = m_Time };
			s.Teams.Add(new Team { Name = eTeamName.Red, Score = m_Red });
			s.Teams.Add(new Team { Name = eTeamName.Blue, Score = m_Blue });
			return s;
		}

		IEnumerable<Player> AllPlayers() { return m_Clients.Where(c => c.Player != null).Select(c => c.Player); }

		static Packet Make(ePacketID id, IMessage message) { return new Packet { Id = id, Data = message.ToByteString() }; }

		// Sends of one socket are serialized by its lock, in the order they were made
		async void Send(Client c, params Packet[] packets)
		{
			Packets message = new Packets();
			message.Packet.Add(packets);
			byte[] bytes = message.ToByteArray();
			await c.SendLock.WaitAsync();
			try { await c.Socket.SendAsync(bytes, WebSocketMessageType.Binary, true, CancellationToken.None); }
			catch (Exception) { }
			finally { c.SendLock.Release(); }
		}

		void Broadcast(Client except, params Packet[] packets)
		{
			foreach (Client c in m_Clients)
				if (c != except && c.Player != null) Send(c, packets);
		}

		// One typed command; null when done, else what is wrong
		public string Command(string line)
		{
			string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (a.Length == 0) return null;
			lock (m_Lock)
			{
				Client c;
				Protocol.Entity e;
				switch (a[0])
				{
					case "state":
						float time = 0;
						if (a.Length < 2 || a.Length > 3 || !TryEnum<eGameState>(a[1], out eGameState state) || (a.Length == 3 && !Float(a[2], out time)))
							return "usage: state warmup|prepare|countdown|game|celebration|gameover [seconds]";
						m_State = state;
						m_Time = time;
						break;
					case "score":
						if (a.Length != 3 || !uint.TryParse(a[1], out uint red) || !uint.TryParse(a[2], out uint blue)) return "usage: score RED BLUE";
						m_Red = red;
						m_Blue = blue;
						break;
					case "goals":
						if (a.Length != 4 || (c = Find(a[1])) == null || !uint.TryParse(a[2], out uint goals) || !uint.TryParse(a[3], out uint assists))
							return "usage: goals PLAYER GOALS ASSISTS (PLAYER: a connected player's id)";
						c.Player.Goals = goals;
						c.Player.Assists = assists;
						PacketUpdatePlayers update = new PacketUpdatePlayers();
						update.PlayerList.Add(AllPlayers());
						Broadcast(null, Make(ePacketID.UpdatePlayers, update));
						return null;
					case "team":
						if (a.Length != 3 || (c = Find(a[1])) == null || !TryEnum<eTeamName>(a[2], out eTeamName team)) return "usage: team PLAYER red|blue (PLAYER: a connected player's id)";
						c.Player.Team = team;
						Broadcast(null, Make(ePacketID.ChangeTeam, new PacketChangeTeam { Team = team, Id = c.Player.Id }));
						return null;
					case "powerup":
						if (a.Length != 2 || (c = Find(a[1])) == null) return "usage: powerup PLAYER (PLAYER: a connected player's id)";
						Broadcast(null, Make(ePacketID.PlayerEvent, new PacketPlayerEvent { Event = ePlayerEvent.CollectedPowerup, PlayerId = c.Player.Id }));
						return null;
					case "announce":
						if (a.Length < 2) return "usage: announce TEXT ([1] and [2] name the first two players)";
						uint[] ids = AllPlayers().Select(p => p.Id).Concat(new uint[] { 0, 0 }).ToArray();
						Broadcast(null, Make(ePacketID.Announcement, new PacketAnnouncement { Message = line.Trim().Substring(8).Trim(), PlayerIdA = ids[0], PlayerIdB = ids[1] }));
						return null;
					case "move":
						if (a.Length != 4 || !uint.TryParse(a[1], out uint id) || !m_Entities.TryGetValue(id, out e) || !Float(a[2], out float x) || !Float(a[3], out float y))
							return "usage: move ENTITY X Y (ENTITY: an existing entity's id)";
						e.Position = new FloatVec2 { X = x, Y = y };
						Broadcast(null, Transform(id));
						return null;
					case "spawn":
						if (a.Length != 4 || !TryEnum<eEntityType>(a[1], out eEntityType type) || !m_Definitions.ContainsKey((uint)type) || !Float(a[2], out x) || !Float(a[3], out y))
							return "usage: spawn TYPE X Y (TYPE: a defined eEntityType, e.g. ball or powerup)";
						id = Create(type, x, y, 0, 0);
						Console.WriteLine("entity " + id);
						Broadcast(null, Make(ePacketID.Modify, new PacketUpdate { Update = eUpdateType.Create, Id = id, Entity = m_Entities[id] }));
						return null;
					case "destroy":
						if (a.Length != 3 || !uint.TryParse(a[1], out id) || !m_Entities.ContainsKey(id) || !TryEnum<eDestroyReason>(a[2], out eDestroyReason reason))
							return "usage: destroy ENTITY silent|collision|fall|damage|bullet_impact|goal (ENTITY: an existing entity's id)";
						m_Entities.Remove(id, out e);
						Broadcast(null, Make(ePacketID.Destroy, new PacketDestroy { Id = id, Entity = e, Reason = reason }));
						return null;
					default:
						return "unknown command: " + a[0] + " (state, score, goals, team, powerup, announce, move, spawn, destroy)";
				}
				// state and score
				Broadcast(null, Make(ePacketID.Gamestate, CurrentState()));
				return null;
			}
		}

		Client Find(string player)
		{
			return m_Clients.FirstOrDefault(c => c.Player != null && c.Player.Id.ToString() == player);
		}

		static bool TryEnum<T>(string s, out T value) where T : struct, Enum
		{
			return System.Enum.TryParse(s.Replace("_", ""), true, out value) && System.Enum.IsDefined(value);
		}

		static bool Float(string s, out float value)
		{
			return float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
		}

		public static async Task Main(string[] args)
		{
			Server server = new Server(args[0]);
			await server.StartAsync();
			Console.WriteLine("Listening on ws://" + args[0] + "/");
			_ = Task.Run(() =>
			{
				string line;
				while ((line = Console.ReadLine()) != null)
				{
					string error = server.Command(line);
					if (error != null) Console.WriteLine(error);
				}
			});
			// Serves until Ctrl+C or a stop signal
			await server.m_App.WaitForShutdownAsync();
		}
	}
}
