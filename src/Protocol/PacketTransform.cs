/*
 * Describes an object's transform: an unsigned id (field 1), a FloatVec2 position (field 2) and a
 * float rotation (field 3). The id and rotation are omitted when 0, and the position is omitted
 * when null. So a null position and a zeroed FloatVec2 encode differently: the zeroed one still
 * writes a tag and a length. Merging and parsing create the position on first use and merge later
 * data into it.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketTransform : pb::IMessage<PacketTransform> {
    private static readonly pb::MessageParser<PacketTransform> _parser = new pb::MessageParser<PacketTransform>(() => new PacketTransform());
    public static pb::MessageParser<PacketTransform> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[26]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketTransform() {
    }

    public PacketTransform(PacketTransform other) : this() {
      id_ = other.id_;
      // The position is cloned so the two transforms do not share a FloatVec2; id and rotation are
      // value types and are copied directly.
      Position = other.position_ != null ? other.Position.Clone() : null;
      rotation_ = other.rotation_;
    }

    public PacketTransform Clone() {
      return new PacketTransform(this);
    }

    public const int IdFieldNumber = 1;
    private uint id_;
    public uint Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int PositionFieldNumber = 2;
    private global::Protocol.FloatVec2 position_;
    public global::Protocol.FloatVec2 Position {
      get { return position_; }
      set {
        position_ = value;
      }
    }

    public const int RotationFieldNumber = 3;
    private float rotation_;
    public float Rotation {
      get { return rotation_; }
      set {
        rotation_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketTransform);
    }

    public bool Equals(PacketTransform other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Id != other.Id) return false;
      // object.Equals covers a null position on either side before comparing FloatVec2 values.
      if (!object.Equals(Position, other.Position)) return false;
      if (Rotation != other.Rotation) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (Id != 0) hash ^= Id.GetHashCode();
      if (position_ != null) hash ^= Position.GetHashCode();
      if (Rotation != 0F) hash ^= Rotation.GetHashCode();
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
      if (position_ != null) {
        output.WriteRawTag(18);
        output.WriteMessage(Position);
      }
      if (Rotation != 0F) {
        // Tag 29 is field 3 with wire type 5 (fixed 32-bit), so a non-zero rotation always costs 1
        // + 4 bytes whatever its value.
        output.WriteRawTag(29);
        output.WriteFloat(Rotation);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Id);
      }
      if (position_ != null) {
        // A non-null position costs a tag byte plus its length-prefixed size, even when its body
        // is empty.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position);
      }
      if (Rotation != 0F) {
        size += 1 + 4;
      }
      return size;
    }

    public void MergeFrom(PacketTransform other) {
      if (other == null) {
        return;
      }
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.position_ != null) {
        if (position_ == null) {
          Position = new global::Protocol.FloatVec2();
        }
        // The source position is merged into this one rather than assigned, so this transform
        // keeps its own instance.
        Position.MergeFrom(other.Position);
      }
      if (other.Rotation != 0F) {
        Rotation = other.Rotation;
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
            if (position_ == null) {
              Position = new global::Protocol.FloatVec2();
            }
            // Successive tag-18 entries merge into the same FloatVec2, which is why it is created
            // only when still null.
            input.ReadMessage(position_);
            break;
          }
          case 29: {
            Rotation = input.ReadFloat();
            break;
          }
        }
      }
    }
  }
}
