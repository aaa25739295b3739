/*
 * Builds the initialization message, which bundles an Entities message (field 1), a Players
 * message (field 2), a player id (field 3), a nested PacketGameState (field 4) and a host name
 * string (field 5). Sub-messages are nullable, and null means absent: WriteTo, CalculateSize,
 * Equals and GetHashCode all skip them when null. Merging, whether from another instance or from a
 * stream, creates a sub-message on first need and merges into it. As a result, repeated
 * occurrences of the same sub-message field combine rather than replace. HostName starts as an
 * empty string and its setter rejects null.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketInitialize : pb::IMessage<PacketInitialize> {
    private static readonly pb::MessageParser<PacketInitialize> _parser = new pb::MessageParser<PacketInitialize>(() => new PacketInitialize());
    public static pb::MessageParser<PacketInitialize> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[21]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketInitialize() {
    }

    public PacketInitialize(PacketInitialize other) : this() {
      // Sub-messages are cloned so the copy shares none of them with the source, and a null stays
      // null. The host name string is copied by reference, which is enough because strings are
      // immutable.
      Entities = other.entities_ != null ? other.Entities.Clone() : null;
      Players = other.players_ != null ? other.Players.Clone() : null;
      playerId_ = other.playerId_;
      GameState = other.gameState_ != null ? other.GameState.Clone() : null;
      hostName_ = other.hostName_;
    }

    public PacketInitialize Clone() {
      return new PacketInitialize(this);
    }

    public const int EntitiesFieldNumber = 1;
    private global::Protocol.Entities entities_;
    public global::Protocol.Entities Entities {
      get { return entities_; }
      set {
        entities_ = value;
      }
    }

    public const int PlayersFieldNumber = 2;
    private global::Protocol.Players players_;
    public global::Protocol.Players Players {
      get { return players_; }
      set {
        players_ = value;
      }
    }

    public const int PlayerIdFieldNumber = 3;
    private uint playerId_;
    public uint PlayerId {
      get { return playerId_; }
      set {
        playerId_ = value;
      }
    }

    public const int GameStateFieldNumber = 4;
    private global::Protocol.PacketGameState gameState_;
    public global::Protocol.PacketGameState GameState {
      get { return gameState_; }
      set {
        gameState_ = value;
      }
    }

    public const int HostNameFieldNumber = 5;
    private string hostName_ = "";
    public string HostName {
      get { return hostName_; }
      set {
        // CheckNotNull throws ArgumentNullException on null. This lets the encoding and hash code
        // read HostName.Length without a null check.
        hostName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketInitialize);
    }

    public bool Equals(PacketInitialize other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal and a null against a non-null as unequal;
      // otherwise it falls back to the sub-message's own Equals.
      if (!object.Equals(Entities, other.Entities)) return false;
      if (!object.Equals(Players, other.Players)) return false;
      if (PlayerId != other.PlayerId) return false;
      if (!object.Equals(GameState, other.GameState)) return false;
      if (HostName != other.HostName) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (entities_ != null) hash ^= Entities.GetHashCode();
      if (players_ != null) hash ^= Players.GetHashCode();
      if (PlayerId != 0) hash ^= PlayerId.GetHashCode();
      if (gameState_ != null) hash ^= GameState.GetHashCode();
      if (HostName.Length != 0) hash ^= HostName.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (entities_ != null) {
        // Tag 10 is field 1 with wire type 2 (length-delimited). WriteMessage emits the nested
        // message's length prefix, then its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Entities);
      }
      if (players_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Players);
      }
      if (PlayerId != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(PlayerId);
      }
      if (gameState_ != null) {
        output.WriteRawTag(34);
        output.WriteMessage(GameState);
      }
      // An empty host name is the default and is not written, so an empty name and an unset one
      // read back the same.
      if (HostName.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(HostName);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (entities_ != null) {
        // ComputeMessageSize counts the length prefix plus the nested message's size, and the
        // extra 1 is the tag byte. For example, a 20-byte body costs 1 + 1 + 20 = 22 bytes.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Entities);
      }
      if (players_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Players);
      }
      if (PlayerId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PlayerId);
      }
      if (gameState_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(GameState);
      }
      if (HostName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(HostName);
      }
      return size;
    }

    public void MergeFrom(PacketInitialize other) {
      if (other == null) {
        return;
      }
      if (other.entities_ != null) {
        if (entities_ == null) {
          // A missing sub-message is created before merging, so the source's instance itself is
          // not stored in this message.
          Entities = new global::Protocol.Entities();
        }
        Entities.MergeFrom(other.Entities);
      }
      if (other.players_ != null) {
        if (players_ == null) {
          Players = new global::Protocol.Players();
        }
        Players.MergeFrom(other.Players);
      }
      if (other.PlayerId != 0) {
        PlayerId = other.PlayerId;
      }
      if (other.gameState_ != null) {
        if (gameState_ == null) {
          GameState = new global::Protocol.PacketGameState();
        }
        GameState.MergeFrom(other.GameState);
      }
      if (other.HostName.Length != 0) {
        HostName = other.HostName;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (entities_ == null) {
              Entities = new global::Protocol.Entities();
            }
            // ReadMessage reads a length prefix and merges that many bytes into the existing
            // entities_. A second tag-10 entry therefore merges into the first rather than
            // replacing it.
            input.ReadMessage(entities_);
            break;
          }
          case 18: {
            if (players_ == null) {
              Players = new global::Protocol.Players();
            }
            input.ReadMessage(players_);
            break;
          }
          case 24: {
            PlayerId = input.ReadUInt32();
            break;
          }
          case 34: {
            if (gameState_ == null) {
              GameState = new global::Protocol.PacketGameState();
            }
            input.ReadMessage(gameState_);
            break;
          }
          case 42: {
            // ReadString decodes UTF-8, and assigning through the setter keeps the non-null rule.
            HostName = input.ReadString();
            break;
          }
        }
      }
    }
  }
}
