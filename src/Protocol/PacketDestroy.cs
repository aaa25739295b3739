/*
 * Reports the removal of an object in protobuf form: an unsigned id, an optional nested Entity, a
 * reason whose default is Silent, and a second unsigned id in field 4. Defaults (0, null, Silent)
 * are left off the wire, so a silent removal of id 0 with nothing else set encodes to zero bytes.
 * The nested Entity is cloned on copy and merged into on both MergeFrom paths, while the scalar
 * fields are copied or overwritten. Sizing, writing, equality and hashing walk the four fields in
 * the same order with the same default tests.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketDestroy : pb::IMessage<PacketDestroy> {
    private static readonly pb::MessageParser<PacketDestroy> _parser = new pb::MessageParser<PacketDestroy>(() => new PacketDestroy());
    public static pb::MessageParser<PacketDestroy> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[27]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketDestroy() {
    }

    public PacketDestroy(PacketDestroy other) : this() {
      id_ = other.id_;
      // Entity is taken from Clone rather than shared; a null Entity stays null.
      Entity = other.entity_ != null ? other.Entity.Clone() : null;
      reason_ = other.reason_;
      attacker_ = other.attacker_;
    }

    public PacketDestroy Clone() {
      return new PacketDestroy(this);
    }

    public const int IdFieldNumber = 1;
    private uint id_;
    public uint Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int EntityFieldNumber = 2;
    private global::Protocol.Entity entity_;
    public global::Protocol.Entity Entity {
      get { return entity_; }
      set {
        entity_ = value;
      }
    }

    public const int ReasonFieldNumber = 3;
    /// <summary>
    /// Silent is the starting reason, and the one a reader keeps when field 3 is missing.
    /// </summary>
    private global::Protocol.eDestroyReason reason_ = global::Protocol.eDestroyReason.Silent;
    public global::Protocol.eDestroyReason Reason {
      get { return reason_; }
      set {
        reason_ = value;
      }
    }

    public const int AttackerFieldNumber = 4;
    private uint attacker_;
    public uint Attacker {
      get { return attacker_; }
      set {
        attacker_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketDestroy);
    }

    public bool Equals(PacketDestroy other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Id != other.Id) return false;
      // object.Equals treats two null entities as equal and otherwise calls Entity's Equals.
      if (!object.Equals(Entity, other.Entity)) return false;
      if (Reason != other.Reason) return false;
      if (Attacker != other.Attacker) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (Id != 0) hash ^= Id.GetHashCode();
      if (entity_ != null) hash ^= Entity.GetHashCode();
      if (Reason != global::Protocol.eDestroyReason.Silent) hash ^= Reason.GetHashCode();
      if (Attacker != 0) hash ^= Attacker.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(Id);
      }
      if (entity_ != null) {
        // Tag 18 is field 2, length-delimited, carrying the Entity body after its length.
        output.WriteRawTag(18);
        output.WriteMessage(Entity);
      }
      if (Reason != global::Protocol.eDestroyReason.Silent) {
        output.WriteRawTag(24);
        // Tag 24 is field 3 as a varint enum.
        output.WriteEnum((int) Reason);
      }
      if (Attacker != 0) {
        output.WriteRawTag(32);
        // Tag 32 is field 4 as a varint, written only when that id is non-zero.
        output.WriteUInt32(Attacker);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Id);
      }
      if (entity_ != null) {
        // The nested size includes Entity's length prefix; the 1 covers the tag.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Entity);
      }
      if (Reason != global::Protocol.eDestroyReason.Silent) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Reason);
      }
      if (Attacker != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Attacker);
      }
      return size;
    }

    public void MergeFrom(PacketDestroy other) {
      if (other == null) {
        return;
      }
      if (other.Id != 0) {
        Id = other.Id;
      }
      // A set source Entity is merged into this one, with an empty Entity created first when
      // needed, so its fields combine rather than replace.
      if (other.entity_ != null) {
        if (entity_ == null) {
          Entity = new global::Protocol.Entity();
        }
        Entity.MergeFrom(other.Entity);
      }
      // A Silent source reason never overwrites a different reason here.
      if (other.Reason != global::Protocol.eDestroyReason.Silent) {
        Reason = other.Reason;
      }
      if (other.Attacker != 0) {
        Attacker = other.Attacker;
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
            Id = input.ReadUInt32();
            break;
          }
          case 18: {
            // ReadMessage needs an existing instance, and a second occurrence of field 2 merges
            // into the first.
            if (entity_ == null) {
              Entity = new global::Protocol.Entity();
            }
            input.ReadMessage(entity_);
            break;
          }
          case 24: {
            // The cast has no range check, so reason numbers outside the named values are kept.
            reason_ = (global::Protocol.eDestroyReason) input.ReadEnum();
            break;
          }
          case 32: {
            Attacker = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }
}
