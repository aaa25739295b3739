/*
 * Carries a player event: an ePlayerEvent value (field 1) and the id of the player it concerns
 * (field 2). Both fields are left out when they hold their defaults, CollectedPowerup and 0. So a
 * CollectedPowerup event for player 0 encodes to zero bytes and decodes back to the same values.
 * Parsing, merging, equality and hashing all work field by field over just these two values.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketPlayerEvent : pb::IMessage<PacketPlayerEvent> {
    private static readonly pb::MessageParser<PacketPlayerEvent> _parser = new pb::MessageParser<PacketPlayerEvent>(() => new PacketPlayerEvent());
    public static pb::MessageParser<PacketPlayerEvent> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[32]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketPlayerEvent() {
    }

    public PacketPlayerEvent(PacketPlayerEvent other) : this() {
      event_ = other.event_;
      playerId_ = other.playerId_;
    }

    public PacketPlayerEvent Clone() {
      return new PacketPlayerEvent(this);
    }

    public const int EventFieldNumber = 1;
    /// <summary>
    /// The field starts at CollectedPowerup, which acts as the default: that value is left out of
    /// the wire form, the hash and merges.
    /// </summary>
    private global::Protocol.ePlayerEvent event_ = global::Protocol.ePlayerEvent.CollectedPowerup;
    public global::Protocol.ePlayerEvent Event {
      get { return event_; }
      set {
        event_ = value;
      }
    }

    public const int PlayerIdFieldNumber = 2;
    private uint playerId_;
    public uint PlayerId {
      get { return playerId_; }
      set {
        playerId_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketPlayerEvent);
    }

    public bool Equals(PacketPlayerEvent other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Event != other.Event) return false;
      if (PlayerId != other.PlayerId) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (Event != global::Protocol.ePlayerEvent.CollectedPowerup) hash ^= Event.GetHashCode();
      if (PlayerId != 0) hash ^= PlayerId.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Event != global::Protocol.ePlayerEvent.CollectedPowerup) {
        // Tag 8 is field 1 as a varint; tag 16 below is field 2 as a varint.
        output.WriteRawTag(8);
        output.WriteEnum((int) Event);
      }
      if (PlayerId != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(PlayerId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Event != global::Protocol.ePlayerEvent.CollectedPowerup) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Event);
      }
      if (PlayerId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PlayerId);
      }
      return size;
    }

    public void MergeFrom(PacketPlayerEvent other) {
      if (other == null) {
        return;
      }
      // A merge cannot switch the event to CollectedPowerup, because that value in the source is
      // indistinguishable from unset.
      if (other.Event != global::Protocol.ePlayerEvent.CollectedPowerup) {
        Event = other.Event;
      }
      if (other.PlayerId != 0) {
        PlayerId = other.PlayerId;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // Assigns the backing field directly; the cast stores an unrecognized integer
            // unchanged.
            event_ = (global::Protocol.ePlayerEvent) input.ReadEnum();
            break;
          }
          case 16: {
            PlayerId = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }
}
