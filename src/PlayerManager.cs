/*
 * Keeps a static table of protocol Player records keyed by player id, fed by the full player list,
 * join and leave events, and team changes. Callers such as PlayerCharacter and PlayerGUI look
 * players up by id every frame and get null for unknown ids. Records are changed in place, so a
 * team change is seen by anyone holding the same object.
 */
using UnityEngine;
using System.Collections.Generic;
using Google.Protobuf.Collections;
using Protocol;

public class PlayerManager
{
	private static Dictionary<uint, Protocol.Player> m_Players = new Dictionary<uint, Protocol.Player>();
	public static Dictionary<uint, Protocol.Player> PlayersDictionary
	{ get { return m_Players; }}
	
	private static Protocol.Player m_LocalPlayer = null;

	public static void Initialize(Protocol.Players players)
	{
		m_Players.Clear();
		UpdatePlayers(players.PlayerList);
	}
	
	public static void UpdatePlayers(RepeatedField<Protocol.Player> player_list)
	{
		foreach (Protocol.Player player in player_list)
		{
			// Indexer assignment overwrites an existing id instead of throwing as Add would.
			m_Players[player.Id] = player;
		}
	}
	
	public static void PlayerConnected(Protocol.Player player)
	{
		// A repeated join for a known id is ignored, so no second announcement appears.
		if (!m_Players.ContainsKey(player.Id))
		{
			LevelSingleton.instance.GameCanvas.ReceiveAnnouncement("[1] has connected", player, null);
			m_Players.Add(player.Id, player);
		}
	}
	
	public static void Disconnected()
	{
		m_LocalPlayer = null;
		m_Players.Clear();
	}
	
	public static void PlayerDisconnected(uint player_id)
	{
		Protocol.Player player = PlayerManager.Get(player_id);
		if (player != null)
		{
			LevelSingleton.instance.GameCanvas.ReceiveAnnouncement("[1] has disconnected", player, null);
		}
		
		m_Players.Remove(player_id);
	}
	
	public static void SetLocalPlayer(uint player_id)
	{
		Protocol.Player player = PlayerManager.Get(player_id);
		// An unknown id never replaces a local player that is already set.
		if ((m_LocalPlayer == null) || (player != null))
		{
			m_LocalPlayer = player;
		}
	}
	
	public static Protocol.Player GetLocalPlayer()
	{
		return m_LocalPlayer;
	}
	
	public static Protocol.Player Get(uint id)
	{
		Protocol.Player player = null;
		m_Players.TryGetValue(id, out player);
		
		return player;
	}
	
	public static void ReceivePlayerEvent(ePlayerEvent player_event, uint player_id)
	{
		switch (player_event)
		{
			case ePlayerEvent.CollectedPowerup:
				if (player_id == LevelSingleton.instance.m_Network.LocalPlayerId)
				{
					LevelSingleton.instance.GameCanvas.m_BoostUI.CollectBoostPowerup();
				}
				
				// The scale pulse goes to the first entity the player owns, found through
				// EntityManager.
				uint entity_id = EntityManager.instance.GetFirstEntityOwnedBy(player_id);
				Entity entity = null;
				if (EntityManager.instance.m_Entities.TryGetValue(entity_id, out entity))
				{
					if (entity != null)
					{
						if ((entity.m_EntityPlacement != null) && ((PlayerCharacter) entity.m_EntityPlacement) != null)
						{
							PlayerCharacter playerCharacter = (PlayerCharacter) entity.m_EntityPlacement;
							playerCharacter.CollectPowerup();
						}
					}
				}
				
				break;
		}
	}
	
	public static void ChangeTeam(Protocol.PacketChangeTeam change_team)
	{
		Protocol.Player player = Get(change_team.Id);
		
		if (player != null)
		{
			player.Team = change_team.Team;
		}
		else
		{
			Debug.LogWarning("Player not found, but change team command issued");
		}
	}
}
