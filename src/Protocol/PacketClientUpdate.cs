/*
 * Describes one change to a game object in protobuf form: an update kind, an unsigned id, an
 * entity kind, an optional nested position, a float rotation and a resource string. Scalar and
 * enum fields are left off the wire when they hold their defaults (Create, 0, Character, 0,
 * empty). The position is written only when its reference is non-null, so a missing position and a
 * present one stay distinct. Copying and merging treat the position as its own message, cloning or
 * merging into it rather than sharing the source's object. WriteTo and CalculateSize visit the
 * fields in the same order under the same conditions, so the reported size matches the bytes
 * written.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketClientUpdate : pb::IMessage<PacketClientUpdate> {
    private static readonly pb::MessageParser<PacketClientUpdate> _parser = new pb::MessageParser<PacketClientUpdate>(() => new PacketClientUpdate());
    public static pb::MessageParser<PacketClientUpdate> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[28]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketClientUpdate() {
    }

    public PacketClientUpdate(PacketClientUpdate other) : this() {
      update_ = other.update_;
      id_ = other.id_;
      entityType_ = other.entityType_;
      // The position takes the result of Clone rather than the source's reference; a null position
      // stays null.
      Position = other.position_ != null ? other.Position.Clone() : null;
      rotation_ = other.rotation_;
      resource_ = other.resource_;
    }

    public PacketClientUpdate Clone() {
      return new PacketClientUpdate(this);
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

    public const int EntityTypeFieldNumber = 3;
    private global::Protocol.eEntityType entityType_ = global::Protocol.eEntityType.Character;
    public global::Protocol.eEntityType EntityType {
      get { return entityType_; }
      set {
        entityType_ = value;
      }
    }

    public const int PositionFieldNumber = 4;
    /// <summary>
    /// Null means no position; unlike the scalar fields there is no default instance, so readers
    /// must check for null before use.
    /// </summary>
    private global::Protocol.FloatVec2 position_;
    public global::Protocol.FloatVec2 Position {
      get { return position_; }
      set {
        position_ = value;
      }
    }

    public const int RotationFieldNumber = 5;
    private float rotation_;
    public float Rotation {
      get { return rotation_; }
      set {
        rotation_ = value;
      }
    }

    public const int ResourceFieldNumber = 6;
    private string resource_ = "";
    public string Resource {
      get { return resource_; }
      set {
        resource_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketClientUpdate);
    }

    public bool Equals(PacketClientUpdate other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Update != other.Update) return false;
      if (Id != other.Id) return false;
      if (EntityType != other.EntityType) return false;
      // object.Equals treats two null positions as equal, one null as different, and otherwise
      // defers to FloatVec2's own Equals.
      if (!object.Equals(Position, other.Position)) return false;
      if (Rotation != other.Rotation) return false;
      if (Resource != other.Resource) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (Update != global::Protocol.eUpdateType.Create) hash ^= Update.GetHashCode();
      if (Id != 0) hash ^= Id.GetHashCode();
      if (EntityType != global::Protocol.eEntityType.Character) hash ^= EntityType.GetHashCode();
      if (position_ != null) hash ^= Position.GetHashCode();
      // Rotation is tested against 0F, and -0.0 == 0F in C#, so a negative zero also counts as
      // unset here and in WriteTo.
      if (Rotation != 0F) hash ^= Rotation.GetHashCode();
      if (Resource.Length != 0) hash ^= Resource.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Update != global::Protocol.eUpdateType.Create) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Update);
      }
      if (Id != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(Id);
      }
      if (EntityType != global::Protocol.eEntityType.Character) {
        output.WriteRawTag(24);
        output.WriteEnum((int) EntityType);
      }
      if (position_ != null) {
        // Tag 34 is field 4 with length-delimited wire type (4 << 3 | 2); WriteMessage prefixes
        // the nested bytes with their length.
        output.WriteRawTag(34);
        output.WriteMessage(Position);
      }
      if (Rotation != 0F) {
        // Tag 45 is field 5 with fixed 32-bit wire type (5 << 3 | 5), so a float always takes 4
        // bytes after the tag.
        output.WriteRawTag(45);
        output.WriteFloat(Rotation);
      }
      if (Resource.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Resource);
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
      if (EntityType != global::Protocol.eEntityType.Character) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) EntityType);
      }
      if (position_ != null) {
        // ComputeMessageSize includes the nested message's length prefix as well as its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position);
      }
      if (Rotation != 0F) {
        // One tag byte plus the fixed 4 float bytes, e.g. 5 bytes for a rotation of 90.
        size += 1 + 4;
      }
      if (Resource.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Resource);
      }
      return size;
    }

    public void MergeFrom(PacketClientUpdate other) {
      if (other == null) {
        return;
      }
      if (other.Update != global::Protocol.eUpdateType.Create) {
        Update = other.Update;
      }
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.EntityType != global::Protocol.eEntityType.Character) {
        EntityType = other.EntityType;
      }
      // The source position is merged field by field into the existing one, or into a new empty
      // FloatVec2 when this message has none, so fields the source leaves at default survive.
      if (other.position_ != null) {
        if (position_ == null) {
          Position = new global::Protocol.FloatVec2();
        }
        Position.MergeFrom(other.Position);
      }
      if (other.Rotation != 0F) {
        Rotation = other.Rotation;
      }
      if (other.Resource.Length != 0) {
        Resource = other.Resource;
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
            // Assigned to the backing field with a plain cast, so an unnamed enum number is kept.
            update_ = (global::Protocol.eUpdateType) input.ReadEnum();
            break;
          }
          case 16: {
            Id = input.ReadUInt32();
            break;
          }
          case 24: {
            entityType_ = (global::Protocol.eEntityType) input.ReadEnum();
            break;
          }
          case 34: {
            // ReadMessage fills the instance it is given, so one is created when absent; if field
            // 4 appears again, later occurrences merge into the same FloatVec2 rather than
            // replacing it.
            if (position_ == null) {
              Position = new global::Protocol.FloatVec2();
            }
            input.ReadMessage(position_);
            break;
          }
          case 45: {
            Rotation = input.ReadFloat();
            break;
          }
          case 50: {
            Resource = input.ReadString();
            break;
          }
        }
      }
    }
  }
}
