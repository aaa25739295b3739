/*
 * Encodes and decodes a game-state message: a float time remaining (field 1), a repeated list of
 * Team messages (field 2) and an eGameState value (field 3). The scalar and enum fields are
 * written only when they differ from their defaults, 0 and Warmup. Each team is written as its own
 * length-delimited entry through the shared codec. Parsing reads tags until the input ends, so
 * fields may arrive in any order, and a repeated scalar tag overwrites the earlier value.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketGameState : pb::IMessage<PacketGameState> {
    private static readonly pb::MessageParser<PacketGameState> _parser = new pb::MessageParser<PacketGameState>(() => new PacketGameState());
    public static pb::MessageParser<PacketGameState> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[29]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketGameState() {
    }

    public PacketGameState(PacketGameState other) : this() {
      timeRemaining_ = other.timeRemaining_;
      // Cloning the RepeatedField gives the copy its own list, so adding teams to one message
      // leaves the other's list unchanged.
      teams_ = other.teams_.Clone();
      gameState_ = other.gameState_;
    }

    public PacketGameState Clone() {
      return new PacketGameState(this);
    }

    public const int TimeRemainingFieldNumber = 1;
    private float timeRemaining_;
    public float TimeRemaining {
      get { return timeRemaining_; }
      set {
        timeRemaining_ = value;
      }
    }

    public const int TeamsFieldNumber = 2;
    private static readonly pb::FieldCodec<global::Protocol.Team> _repeated_teams_codec
        = pb::FieldCodec.ForMessage(18, global::Protocol.Team.Parser);
    private readonly pbc::RepeatedField<global::Protocol.Team> teams_ = new pbc::RepeatedField<global::Protocol.Team>();
    public pbc::RepeatedField<global::Protocol.Team> Teams {
      get { return teams_; }
    }

    public const int GameStateFieldNumber = 3;
    private global::Protocol.eGameState gameState_ = global::Protocol.eGameState.Warmup;
    public global::Protocol.eGameState GameState {
      get { return gameState_; }
      set {
        gameState_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketGameState);
    }

    public bool Equals(PacketGameState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (TimeRemaining != other.TimeRemaining) return false;
      if(!teams_.Equals(other.teams_)) return false;
      if (GameState != other.GameState) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (TimeRemaining != 0F) hash ^= TimeRemaining.GetHashCode();
      // The repeated field's hash is always folded in, even when the list is empty.
      hash ^= teams_.GetHashCode();
      if (GameState != global::Protocol.eGameState.Warmup) hash ^= GameState.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (TimeRemaining != 0F) {
        // Tag 13 is field 1 with wire type 5 (fixed 32-bit), which is why CalculateSize adds a
        // flat 1 + 4 bytes.
        output.WriteRawTag(13);
        output.WriteFloat(TimeRemaining);
      }
      teams_.WriteTo(output, _repeated_teams_codec);
      if (GameState != global::Protocol.eGameState.Warmup) {
        output.WriteRawTag(24);
        // Enum values are written as a varint of their integer value.
        output.WriteEnum((int) GameState);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (TimeRemaining != 0F) {
        size += 1 + 4;
      }
      size += teams_.CalculateSize(_repeated_teams_codec);
      if (GameState != global::Protocol.eGameState.Warmup) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) GameState);
      }
      return size;
    }

    public void MergeFrom(PacketGameState other) {
      if (other == null) {
        return;
      }
      if (other.TimeRemaining != 0F) {
        TimeRemaining = other.TimeRemaining;
      }
      // Merging appends the other message's teams rather than replacing them. Scalars are
      // overwritten only when the source holds a non-default value, so a merge cannot reset
      // TimeRemaining to 0 or GameState to Warmup.
      teams_.Add(other.teams_);
      if (other.GameState != global::Protocol.eGameState.Warmup) {
        GameState = other.GameState;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 13: {
            TimeRemaining = input.ReadFloat();
            break;
          }
          case 18: {
            // Each tag-18 occurrence adds one team, so teams spread across the stream are
            // collected in arrival order.
            teams_.AddEntriesFrom(input, _repeated_teams_codec);
            break;
          }
          case 24: {
            // The cast keeps any integer read, so a value with no named eGameState member is
            // stored as it is.
            gameState_ = (global::Protocol.eGameState) input.ReadEnum();
            break;
          }
        }
      }
    }
  }
}
