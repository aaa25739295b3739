/*
 * Holds a two-float vector, X and Y, with copying, equality, hashing and the protobuf wire format.
 * NetworkLayer uses it for positions and also to carry command values such as drive input and the
 * boost flag. Zero components are the default and are neither written nor merged, so a vector of
 * (0, 0) serializes to no bytes.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class FloatVec2 : pb::IMessage<FloatVec2> {
    private static readonly pb::MessageParser<FloatVec2> _parser = new pb::MessageParser<FloatVec2>(() => new FloatVec2());
    public static pb::MessageParser<FloatVec2> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[1]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public FloatVec2() {
    }

    public FloatVec2(FloatVec2 other) : this() {
      x_ = other.x_;
      y_ = other.y_;
    }

    public FloatVec2 Clone() {
      return new FloatVec2(this);
    }

    public const int XFieldNumber = 1;
    private float x_;
    public float X {
      get { return x_; }
      set {
        x_ = value;
      }
    }

    public const int YFieldNumber = 2;
    private float y_;
    public float Y {
      get { return y_; }
      set {
        y_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as FloatVec2);
    }

    public bool Equals(FloatVec2 other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (X != other.X) return false;
      if (Y != other.Y) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // XORs in only non-zero components, so (0, 0) hashes to 1.
      if (X != 0F) hash ^= X.GetHashCode();
      if (Y != 0F) hash ^= Y.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (X != 0F) {
        // Tags 13 and 21 are fields 1 and 2 with wire type 5, a fixed 32-bit float.
        output.WriteRawTag(13);
        output.WriteFloat(X);
      }
      if (Y != 0F) {
        output.WriteRawTag(21);
        output.WriteFloat(Y);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (X != 0F) {
        // Each non-zero component costs one tag byte plus four bytes, so (1, 0) takes 5 bytes and
        // (1, 2) takes 10.
        size += 1 + 4;
      }
      if (Y != 0F) {
        size += 1 + 4;
      }
      return size;
    }

    public void MergeFrom(FloatVec2 other) {
      if (other == null) {
        return;
      }
      // Merging (0, 5) into (3, 4) gives (3, 5), because the zero X is not copied.
      if (other.X != 0F) {
        X = other.X;
      }
      if (other.Y != 0F) {
        Y = other.Y;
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
            X = input.ReadFloat();
            break;
          }
          case 21: {
            Y = input.ReadFloat();
            break;
          }
        }
      }
    }
  }
}
