/*
 * Serializes and parses a protobuf message that carries one unsigned player id as field 1, using
 * the Google.Protobuf runtime. The static parser builds an empty instance and fills it through
 * MergeFrom(CodedInputStream). WriteTo and CalculateSize must agree on which fields are emitted,
 * and both skip the id when it is 0. So a message with id 0 encodes to zero bytes and reads back
 * as id 0.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketDisconnection : pb::IMessage<PacketDisconnection> {
    /// <summary>
    /// Shared parser whose factory lambda gives each parse a fresh empty instance to merge into.
    /// </summary>
    private static readonly pb::MessageParser<PacketDisconnection> _parser = new pb::MessageParser<PacketDisconnection>(() => new PacketDisconnection());
    public static pb::MessageParser<PacketDisconnection> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[18]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketDisconnection() {
    }

    public PacketDisconnection(PacketDisconnection other) : this() {
      playerId_ = other.playerId_;
    }

    public PacketDisconnection Clone() {
      return new PacketDisconnection(this);
    }

    public const int PlayerIdFieldNumber = 1;
    private uint playerId_;
    public uint PlayerId {
      get { return playerId_; }
      set {
        playerId_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketDisconnection);
    }

    public bool Equals(PacketDisconnection other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PlayerId != other.PlayerId) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // The hash starts at 1 and XORs in only non-default fields, which keeps it consistent with
      // Equals; for example, id 0 hashes to 1.
      if (PlayerId != 0) hash ^= PlayerId.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (PlayerId != 0) {
        // Tag 8 is field number 1 shifted left by 3, with wire type 0 (varint).
        output.WriteRawTag(8);
        output.WriteUInt32(PlayerId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (PlayerId != 0) {
        // One tag byte plus the varint length of the id; for example, id 300 takes 2 varint bytes,
        // so the total is 3.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PlayerId);
      }
      return size;
    }

    public void MergeFrom(PacketDisconnection other) {
      if (other == null) {
        return;
      }
      if (other.PlayerId != 0) {
        PlayerId = other.PlayerId;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Unknown tags fall to the
      // default branch and are skipped rather than rejected.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            PlayerId = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }
}
