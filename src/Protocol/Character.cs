/*
 * Holds one message with a single unsigned entity id, which it copies, compares, hashes and
 * converts to and from the protobuf wire format. A zero id counts as the default: it is never
 * written, adds nothing to the size or hash, and cannot overwrite a value in a merge. Parsing
 * reads tags until the input ends and skips any it does not know.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class Character : pb::IMessage<Character> {
    private static readonly pb::MessageParser<Character> _parser = new pb::MessageParser<Character>(() => new Character());
    public static pb::MessageParser<Character> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[6]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public Character() {
    }

    public Character(Character other) : this() {
      entityId_ = other.entityId_;
    }

    public Character Clone() {
      return new Character(this);
    }

    public const int EntityIdFieldNumber = 1;
    private uint entityId_;
    public uint EntityId {
      get { return entityId_; }
      set {
        entityId_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as Character);
    }

    public bool Equals(Character other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (EntityId != other.EntityId) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // The hash starts at 1 and XORs in only non-default fields, so a default message hashes to
      // 1.
      if (EntityId != 0) hash ^= EntityId.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (EntityId != 0) {
        // Tag 8 is field 1 shifted left three bits with wire type 0, a varint.
        output.WriteRawTag(8);
        output.WriteUInt32(EntityId);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (EntityId != 0) {
        // One tag byte plus the varint length; an EntityId of 300 takes 2 bytes, so 3 in total.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(EntityId);
      }
      return size;
    }

    public void MergeFrom(Character other) {
      if (other == null) {
        return;
      }
      if (other.EntityId != 0) {
        EntityId = other.EntityId;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            EntityId = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }
}
