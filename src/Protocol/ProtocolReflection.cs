#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protocol {

  /// <summary>Holder for reflection information generated from protocol.proto</summary>
  public static partial class ProtocolReflection {

    #region Descriptor
    /// <summary>File descriptor for protocol.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // Returns the cached descriptor and builds nothing. The static constructor completes before
      // this getter can run, so the value read here is the one assigned at the end of that
      // constructor. It is the same instance on every call.
      get { return descriptor; }
    }
    /// <summary>
    /// Written once, by the static constructor. No other assignment appears, so after type
    /// initialization the field acts as read-only and every reader shares the same descriptor
    /// instance.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The CLR runs this static constructor at most once, before the first access to a static
    /// member such as Descriptor. Other threads that touch the type wait until it finishes, so the
    /// descriptor is built exactly once without any explicit locking. If anything inside throws,
    /// the error is not retried: every later access to ProtocolReflection.Descriptor throws a
    /// TypeInitializationException that wraps the original exception.
    /// </summary>
    static ProtocolReflection() {
      // String.Concat joins the chunks into one Base64 string before decoding, so where the line
      // breaks fall has no effect on the resulting bytes. Convert.FromBase64String throws a
      // FormatException if the joined text is not valid Base64, for example a stray character or a
      // length that is not a multiple of four. That exception then surfaces through the static
      // constructor. The decoded bytes are the protobuf binary form of a FileDescriptorProto,
      // which is what FromGeneratedCode parses. Editing this text changes the schema seen by
      // reflection but does not change the C# message classes.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg5wcm90b2NvbC5wcm90bxIIcHJvdG9jb2wiIAoIUG9zaXRpb24SCQoBeBgB",
            "IAEoBRIJCgF5GAIgASgFIiEKCUZsb2F0VmVjMhIJCgF4GAEgASgCEgkKAXkY",
            "AiABKAIiKAoFQ29sb3ISCQoBchgBIAEoAhIJCgFnGAIgASgCEgkKAWIYAyAB",
            "KAIikAEKBlBsYXllchIKCgJpZBgBIAEoDRIMCgRuYW1lGAIgASgJEg0KBWdv",
            "YWxzGAMgASgNEg8KB2Fzc2lzdHMYBCABKA0SIQoEdGVhbRgFIAEoDjITLnBy",
            "b3RvY29sLmVUZWFtTmFtZRIcCgRza2luGAYgASgLMg4ucHJvdG9jb2wuU2tp",
            "bhILCgNib3QYByABKAgiFAoEU2tpbhIMCgRib2R5GAEgASgFIjAKB1BsYXll",
            "cnMSJQoLcGxheWVyX2xpc3QYASADKAsyEC5wcm90b2NvbC5QbGF5ZXIiHgoJ",
            "Q2hhcmFjdGVyEhEKCWVudGl0eV9pZBgBIAEoDSKNAQoGRW50aXR5EiUKCHBv",
            "c2l0aW9uGAEgASgLMhMucHJvdG9jb2wuRmxvYXRWZWMyEhIKCmRlZmluaXRp",
            "b24YAiABKA0SEQoJcGxheWVyX2lkGAMgASgNEhAKCHJvdGF0aW9uGAQgASgC",
            "EiMKBmZvcmNlcxgFIAEoCzITLnByb3RvY29sLkZsb2F0VmVjMiK6AwoKRGVm",
            "aW5pdGlvbhIqCgtlbnRpdHlfdHlwZRgBIAEoDjIVLnByb3RvY29sLmVFbnRp",
            "dHlUeXBlEhAKCHJlc291cmNlGAIgASgJEjAKDmNvbGxpc2lvbl90eXBlGAMg",
            "ASgOMhgucHJvdG9jb2wuZUNvbGxpc2lvblR5cGUSDgoGc3RhdGljGAQgASgI",
            "EjEKFGNvbGxpc2lvbl9kaW1lbnNpb25zGAUgASgLMhMucHJvdG9jb2wuRmxv",
            "YXRWZWMyEiwKD2NvbGxpc2lvbl92ZXJ0cxgGIAMoCzITLnByb3RvY29sLkZs",
            "b2F0VmVjMhISCgpwZXJzaXN0ZW50GAcgASgIEhQKDGF1dG9fdXBkYXRlcxgI",
            "IAEoCBIPCgd0cmlnZ2VyGAkgASgIEhsKE2ZvcmNlX3NldHNfdmVsb2NpdHkY",
            "CiABKAgSFAoMaXNfa2luZW1hdGljGAsgASgIEg0KBXNwZWVkGAwgASgCEg4K",
            "BndlaWdodBgOIAEoAhIQCghmcmljdGlvbhgPIAEoAhISCgplbGFjdGljaXR5",
            "GBAgASgCEhgKEHNlcnZlcl9zaWRlX29ubHkYESABKAgimwEKC0RlZmluaXRp",
            "b25zEkAKDmRlZmluaXRpb25fbWFwGAMgAygLMigucHJvdG9jb2wuRGVmaW5p",
            "dGlvbnMuRGVmaW5pdGlvbk1hcEVudHJ5GkoKEkRlZmluaXRpb25NYXBFbnRy",
            "eRILCgNrZXkYASABKA0SIwoFdmFsdWUYAiABKAsyFC5wcm90b2NvbC5EZWZp",
            "bml0aW9uOgI4ASKFAQoIRW50aXRpZXMSNQoKZW50aXR5X21hcBgBIAMoCzIh",
            "LnByb3RvY29sLkVudGl0aWVzLkVudGl0eU1hcEVudHJ5GkIKDkVudGl0eU1h",
            "cEVudHJ5EgsKA2tleRgBIAEoDRIfCgV2YWx1ZRgCIAEoCzIQLnByb3RvY29s",
            "LkVudGl0eToCOAEiOAoEVGVhbRIhCgRuYW1lGAEgASgOMhMucHJvdG9jb2wu",
            "ZVRlYW1OYW1lEg0KBXNjb3JlGAIgASgNIkIKD1BlcnNpc3RlbnRTdGF0ZRIv",
            "ChNwZXJzaXN0ZW50X2VudGl0aWVzGAIgASgLMhIucHJvdG9jb2wuRW50aXRp",
            "ZXMiNwoGUGFja2V0Eh8KAmlkGAEgASgOMhMucHJvdG9jb2wuZVBhY2tldElE",
            "EgwKBGRhdGEYAiABKAwiIwoMUGFja2V0U3RyZWFtEhMKC3BhY2tldF9kYXRh",
            "GAEgAygMIisKB1BhY2tldHMSIAoGcGFja2V0GAEgAygLMhAucHJvdG9jb2wu",
            "UGFja2V0Il4KElBhY2tldEF1dGhlbnRpY2F0ZRIMCgRuYW1lGAEgASgJEgsK",
            "A3VpZBgCIAEoCRIPCgd2ZXJzaW9uGAMgASgFEhwKBHNraW4YBCABKAsyDi5w",
            "cm90b2NvbC5Ta2luIjQKEFBhY2tldENvbm5lY3Rpb24SIAoGcGxheWVyGAEg",
            "ASgLMhAucHJvdG9jb2wuUGxheWVyIigKE1BhY2tldERpc2Nvbm5lY3Rpb24S",
            "EQoJcGxheWVyX2lkGAEgASgNIhQKElBhY2tldFNwYXduUmVxdWVzdCJKChNQ",
            "YWNrZXRBdXRoZW50aWNhdGVkEg8KB3N1Y2Nlc3MYASABKAgSEQoJcGxheWVy",
            "X2lkGAIgASgNEg8KB3ZlcnNpb24YAyABKAUisQEKEFBhY2tldEluaXRpYWxp",
            "emUSJAoIZW50aXRpZXMYASABKAsyEi5wcm90b2NvbC5FbnRpdGllcxIiCgdw",
            "bGF5ZXJzGAIgASgLMhEucHJvdG9jb2wuUGxheWVycxIRCglwbGF5ZXJfaWQY",
            "AyABKA0SLQoKZ2FtZV9zdGF0ZRgEIAEoCzIZLnByb3RvY29sLlBhY2tldEdh",
            "bWVTdGF0ZRIRCglob3N0X25hbWUYBSABKAkiMAoKUGFja2V0Q2hhdBIRCglw",
            "bGF5ZXJfaWQYASABKA0SDwoHbWVzc2FnZRgCIAEoCSJPChJQYWNrZXRBbm5v",
            "dW5jZW1lbnQSDwoHbWVzc2FnZRgBIAEoCRITCgtwbGF5ZXJfaWRfYRgCIAEo",
            "DRITCgtwbGF5ZXJfaWRfYhgDIAEoDSKFAQoNUGFja2V0Q29tbWFuZBInCgdj",
            "b21tYW5kGAEgASgOMhYucHJvdG9jb2wuZUNvbW1hbmRUeXBlEiUKCHBvc2l0",
            "aW9uGAIgASgLMhMucHJvdG9jb2wuRmxvYXRWZWMyEhEKCWlkX3NvdXJjZRgD",
            "IAEoDRIRCglpZF90YXJnZXQYBCABKA0iYwoMUGFja2V0VXBkYXRlEiUKBnVw",
            "ZGF0ZRgBIAEoDjIVLnByb3RvY29sLmVVcGRhdGVUeXBlEgoKAmlkGAIgASgN",
            "EiAKBmVudGl0eRgDIAEoCzIQLnByb3RvY29sLkVudGl0eSJWCg9QYWNrZXRU",
            "cmFuc2Zvcm0SCgoCaWQYASABKA0SJQoIcG9zaXRpb24YAiABKAsyEy5wcm90",
            "b2NvbC5GbG9hdFZlYzISEAoIcm90YXRpb24YAyABKAIieQoNUGFja2V0RGVz",
            "dHJveRIKCgJpZBgBIAEoDRIgCgZlbnRpdHkYAiABKAsyEC5wcm90b2NvbC5F",
            "bnRpdHkSKAoGcmVhc29uGAMgASgOMhgucHJvdG9jb2wuZURlc3Ryb3lSZWFz",
            "b24SEAoIYXR0YWNrZXIYBCABKA0ivgEKElBhY2tldENsaWVudFVwZGF0ZRIl",
            "CgZ1cGRhdGUYASABKA4yFS5wcm90b2NvbC5lVXBkYXRlVHlwZRIKCgJpZBgC",
            "IAEoDRIqCgtlbnRpdHlfdHlwZRgDIAEoDjIVLnByb3RvY29sLmVFbnRpdHlU",
            "eXBlEiUKCHBvc2l0aW9uGAQgASgLMhMucHJvdG9jb2wuRmxvYXRWZWMyEhAK",
            "CHJvdGF0aW9uGAUgASgCEhAKCHJlc291cmNlGAYgASgJInIKD1BhY2tldEdh",
            "bWVTdGF0ZRIWCg50aW1lX3JlbWFpbmluZxgBIAEoAhIdCgV0ZWFtcxgCIAMo",
            "CzIOLnByb3RvY29sLlRlYW0SKAoKZ2FtZV9zdGF0ZRgDIAEoDjIULnByb3Rv",
            "Y29sLmVHYW1lU3RhdGUiQQoQUGFja2V0Q2hhbmdlVGVhbRIhCgR0ZWFtGAEg",
            "ASgOMhMucHJvdG9jb2wuZVRlYW1OYW1lEgoKAmlkGAIgASgNIjwKE1BhY2tl",
            "dFVwZGF0ZVBsYXllcnMSJQoLcGxheWVyX2xpc3QYASADKAsyEC5wcm90b2Nv",
            "bC5QbGF5ZXIiTQoRUGFja2V0UGxheWVyRXZlbnQSJQoFZXZlbnQYASABKA4y",
            "Fi5wcm90b2NvbC5lUGxheWVyRXZlbnQSEQoJcGxheWVyX2lkGAIgASgNKl0K",
            "CmVHYW1lU3RhdGUSCgoGV0FSTVVQEAASCwoHUFJFUEFSRRABEg0KCUNPVU5U",
            "RE9XThACEggKBEdBTUUQAxIPCgtDRUxFQlJBVElPThAEEgwKCEdBTUVPVkVS",
            "EAUqsgIKC2VFbnRpdHlUeXBlEg0KCUNIQVJBQ1RFUhAAEggKBEJBTEwQARIO",
            "CgpCQUxMX1NQQVdOEAISDAoIUFVfU1BBV04QAxILCgdQT1dFUlVQEAQSDAoI",
            "QkxVRV9ORVQQBhIOCgpCTFVFX1NQQVdOEAcSCwoHUkVEX05FVBAIEg0KCVJF",
            "RF9TUEFXThAJEgkKBUZFTkNFEAoSCgoGQlVMTEVUEAsSEAoMUkVDVENPTExJ",
            "REVSEAwSDwoLTFJHQ09MTElERVIQDRIPCgtPVVRPRkJPVU5EUxAOEhMKD1JF",
            "RF9FWFRSQV9TUEFXThAPEhQKEEJMVUVfRVhUUkFfU1BBV04QEBIWChJSRURf",
            "U0lERUxJTkVfU1BBV04QERIXChNCTFVFX1NJREVMSU5FX1NQQVdOEBIqPAoO",
            "ZUNvbGxpc2lvblR5cGUSCAoETk9ORRAAEgoKBkNJUkNMRRABEgcKA0JPWBAC",
            "EgsKB1BPTFlHT04QAyowCgxlQ29tbWFuZFR5cGUSCQoFRFJJVkUQABIJCgVC",
            "T09TVBABEgoKBkFUVEFDSxACKjEKC2VVcGRhdGVUeXBlEgoKBkNSRUFURRAA",
            "EgoKBlVQREFURRABEgoKBlJFTU9WRRACKl4KDmVEZXN0cm95UmVhc29uEgoK",
            "BlNJTEVOVBAAEg0KCUNPTExJU0lPThABEggKBEZBTEwQAhIKCgZEQU1BR0UQ",
            "AxIRCg1CVUxMRVRfSU1QQUNUEAQSCAoER09BTBAFKh4KCWVUZWFtTmFtZRIH",
            "CgNSRUQQABIICgRCTFVFEAEqJQoMZVBsYXllckV2ZW50EhUKEUNPTExFQ1RF",
            "RF9QT1dFUlVQEAAqhwIKCWVQYWNrZXRJRBILCgdJTlZBTElEEAASEAoMQVVU",
            "SEVOVElDQVRFEAESDgoKSU5JVElBTElaRRACEg4KCkNPTk5FQ1RJT04QAxIR",
            "Cg1ESVNDT05ORUNUSU9OEAQSCAoEQ0hBVBAFEg0KCVRSQU5TRk9STRAGEgsK",
            "B0NPTU1BTkQQBxIKCgZNT0RJRlkQCBILCgdERVNUUk9ZEAkSEQoNU1BBV05f",
            "UkVRVUVTVBAKEhAKDEFOTk9VTkNFTUVOVBALEg0KCUdBTUVTVEFURRAMEg8K",
            "C0NIQU5HRV9URUFNEA0SEgoOVVBEQVRFX1BMQVlFUlMQDhIQCgxQTEFZRVJf",
            "RVZFTlQQD2IGcHJvdG8z"));
      // The empty dependency array means the descriptor imports no other .proto file, so every
      // type a field refers to must be declared in these same bytes. The first array lists 9 enum
      // types and the second lists 33 message entries. Both must follow the descriptor's own
      // order, because entries are matched by position. Each message entry gives its C# type, its
      // static Parser and its property names in field order, with nulls for oneofs and nested
      // enums. PacketSpawnRequest passes null names because it has no fields. Definitions and
      // Entities each pass one null nested type for their map entry, which has no class of its
      // own.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::Protocol.eGameState), typeof(global::Protocol.eEntityType), typeof(global::Protocol.eCollisionType), typeof(global::Protocol.eCommandType), typeof(global::Protocol.eUpdateType), typeof(global::Protocol.eDestroyReason), typeof(global::Protocol.eTeamName), typeof(global::Protocol.ePlayerEvent), typeof(global::Protocol.ePacketID), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Position), global::Protocol.Position.Parser, new[]{ "X", "Y" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.FloatVec2), global::Protocol.FloatVec2.Parser, new[]{ "X", "Y" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Color), global::Protocol.Color.Parser, new[]{ "R", "G", "B" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Player), global::Protocol.Player.Parser, new[]{ "Id", "Name", "Goals", "Assists", "Team", "Skin", "Bot" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Skin), global::Protocol.Skin.Parser, new[]{ "Body" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Players), global::Protocol.Players.Parser, new[]{ "PlayerList" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Character), global::Protocol.Character.Parser, new[]{ "EntityId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Entity), global::Protocol.Entity.Parser, new[]{ "Position", "Definition", "PlayerId", "Rotation", "Forces" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Definition), global::Protocol.Definition.Parser, new[]{ "EntityType", "Resource", "CollisionType", "Static", "CollisionDimensions", "CollisionVerts", "Persistent", "AutoUpdates", "Trigger", "ForceSetsVelocity", "IsKinematic", "Speed", "Weight", "Friction", "Elacticity", "ServerSideOnly" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Definitions), global::Protocol.Definitions.Parser, new[]{ "DefinitionMap" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Entities), global::Protocol.Entities.Parser, new[]{ "EntityMap" }, null, null, new pbr::GeneratedClrTypeInfo[] { null, }),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Team), global::Protocol.Team.Parser, new[]{ "Name", "Score" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PersistentState), global::Protocol.PersistentState.Parser, new[]{ "PersistentEntities" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Packet), global::Protocol.Packet.Parser, new[]{ "Id", "Data" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketStream), global::Protocol.PacketStream.Parser, new[]{ "PacketData" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.Packets), global::Protocol.Packets.Parser, new[]{ "Packet" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketAuthenticate), global::Protocol.PacketAuthenticate.Parser, new[]{ "Name", "Uid", "Version", "Skin" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketConnection), global::Protocol.PacketConnection.Parser, new[]{ "Player" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketDisconnection), global::Protocol.PacketDisconnection.Parser, new[]{ "PlayerId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketSpawnRequest), global::Protocol.PacketSpawnRequest.Parser, null, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketAuthenticated), global::Protocol.PacketAuthenticated.Parser, new[]{ "Success", "PlayerId", "Version" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketInitialize), global::Protocol.PacketInitialize.Parser, new[]{ "Entities", "Players", "PlayerId", "GameState", "HostName" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketChat), global::Protocol.PacketChat.Parser, new[]{ "PlayerId", "Message" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketAnnouncement), global::Protocol.PacketAnnouncement.Parser, new[]{ "Message", "PlayerIdA", "PlayerIdB" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketCommand), global::Protocol.PacketCommand.Parser, new[]{ "Command", "Position", "IdSource", "IdTarget" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketUpdate), global::Protocol.PacketUpdate.Parser, new[]{ "Update", "Id", "Entity" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketTransform), global::Protocol.PacketTransform.Parser, new[]{ "Id", "Position", "Rotation" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketDestroy), global::Protocol.PacketDestroy.Parser, new[]{ "Id", "Entity", "Reason", "Attacker" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketClientUpdate), global::Protocol.PacketClientUpdate.Parser, new[]{ "Update", "Id", "EntityType", "Position", "Rotation", "Resource" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketGameState), global::Protocol.PacketGameState.Parser, new[]{ "TimeRemaining", "Teams", "GameState" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketChangeTeam), global::Protocol.PacketChangeTeam.Parser, new[]{ "Team", "Id" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketUpdatePlayers), global::Protocol.PacketUpdatePlayers.Parser, new[]{ "PlayerList" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::Protocol.PacketPlayerEvent), global::Protocol.PacketPlayerEvent.Parser, new[]{ "Event", "PlayerId" }, null, null, null)
          }));
    }
    #endregion

  }
}

#endregion Designer generated code
