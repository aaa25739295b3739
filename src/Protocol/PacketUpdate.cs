/*
 * Describes a change to one entity: an eUpdateType (field 1), the entity id (field 2) and an
 * optional Entity message (field 3). The update type defaults to Create and the id to 0, and
 * neither is written at its default. The entity is written whenever it is non-null. Cloning,
 * merging and parsing each give this message its own Entity instance, created on first need.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketUpdate : pb::IMessage<PacketUpdate> {
    private static readonly pb::MessageParser<PacketUpdate> _parser = new pb::MessageParser<PacketUpdate>(() => new PacketUpdate());
    public static pb::MessageParser<PacketUpdate> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[25]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketUpdate() {
    }

    public PacketUpdate(PacketUpdate other) : this() {
      update_ = other.update_;
      id_ = other.id_;
      // The entity is cloned so the copy does not share it, and a null entity stays null.
      Entity = other.entity_ != null ? other.Entity.Clone() : null;
    }

    public PacketUpdate Clone() {
      return new PacketUpdate(this);
    }

    public const int UpdateFieldNumber = 1;
    private global::Protocol.eUpdateType update_ = global::Protocol.eUpdateType.Create;
    public global::Protocol.eUpdateType Update {
      get { return update_; }
      set {
        update_ = value;
      }
    }

    public const int IdFieldNumber = 2;
    private uint id_;
    public uint Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int EntityFieldNumber = 3;
    private global::Protocol.Entity entity_;
    public global::Protocol.Entity Entity {
      get { return entity_; }
      set {
        entity_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketUpdate);
    }

    public bool Equals(PacketUpdate other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Update != other.Update) return false;
      if (Id != other.Id) return false;
      // object.Equals handles a null on either side before comparing the entities.
      if (!object.Equals(Entity, other.Entity)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // Only non-default fields enter the hash, matching what WriteTo treats as set.
      if (Update != global::Protocol.eUpdateType.Create) hash ^= Update.GetHashCode();
      if (Id != 0) hash ^= Id.GetHashCode();
      if (entity_ != null) hash ^= Entity.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Update != global::Protocol.eUpdateType.Create) {
        output.WriteRawTag(8);
        // Tag 8 is field 1 as a varint. Create is not sent, so the receiver sees no field and
        // falls back to Create.
        output.WriteEnum((int) Update);
      }
      if (Id != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(Id);
      }
      if (entity_ != null) {
        output.WriteRawTag(26);
        // Tag 26 is field 3, length-delimited.
        output.WriteMessage(Entity);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Update != global::Protocol.eUpdateType.Create) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Update);
      }
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Id);
      }
      if (entity_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Entity);
      }
      return size;
    }

    public void MergeFrom(PacketUpdate other) {
      if (other == null) {
        return;
      }
      // A Create in the source cannot overwrite a different update type here, because Create
      // counts as unset.
      if (other.Update != global::Protocol.eUpdateType.Create) {
        Update = other.Update;
      }
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.entity_ != null) {
        if (entity_ == null) {
          Entity = new global::Protocol.Entity();
        }
        Entity.MergeFrom(other.Entity);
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
            // Assigns the backing field directly; the cast keeps any integer, named or not.
            update_ = (global::Protocol.eUpdateType) input.ReadEnum();
            break;
          }
          case 16: {
            Id = input.ReadUInt32();
            break;
          }
          case 26: {
            if (entity_ == null) {
              Entity = new global::Protocol.Entity();
            }
            // ReadMessage consumes the length prefix and merges those bytes into entity_, which is
            // why entity_ is created first when null.
            input.ReadMessage(entity_);
            break;
          }
        }
      }
    }
  }
}
