/*
 * Holds three float components, R, G and B, with copying, equality, hashing and the protobuf wire
 * format. Only non-zero components are written, each as one tag byte plus four bytes, and parsing
 * reads them back by tag. A component equal to 0 counts as the default, so it is also skipped when
 * hashing and merging. A -0 compares equal to 0 here, so it is not written and parses back as 0.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class Color : pb::IMessage<Color> {
    private static readonly pb::MessageParser<Color> _parser = new pb::MessageParser<Color>(() => new Color());
    public static pb::MessageParser<Color> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[2]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public Color() {
    }

    public Color(Color other) : this() {
      r_ = other.r_;
      g_ = other.g_;
      b_ = other.b_;
    }

    public Color Clone() {
      return new Color(this);
    }

    public const int RFieldNumber = 1;
    private float r_;
    public float R {
      get { return r_; }
      set {
        r_ = value;
      }
    }

    public const int GFieldNumber = 2;
    private float g_;
    public float G {
      get { return g_; }
      set {
        g_ = value;
      }
    }

    public const int BFieldNumber = 3;
    private float b_;
    public float B {
      get { return b_; }
      set {
        b_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as Color);
    }

    public bool Equals(Color other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares the float values directly, with no tolerance.
      if (R != other.R) return false;
      if (G != other.G) return false;
      if (B != other.B) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // XORs in only non-zero components, so a color of all zeros hashes to 1.
      if (R != 0F) hash ^= R.GetHashCode();
      if (G != 0F) hash ^= G.GetHashCode();
      if (B != 0F) hash ^= B.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (R != 0F) {
        // Tag 13 is field 1 shifted left three bits with wire type 5, a fixed 32-bit value; 21 and
        // 29 follow the same rule for fields 2 and 3.
        output.WriteRawTag(13);
        output.WriteFloat(R);
      }
      if (G != 0F) {
        output.WriteRawTag(21);
        output.WriteFloat(G);
      }
      if (B != 0F) {
        output.WriteRawTag(29);
        output.WriteFloat(B);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (R != 0F) {
        // Floats are fixed width, so each written component costs 1 + 4 bytes; a color with all
        // three components non-zero takes 15 bytes.
        size += 1 + 4;
      }
      if (G != 0F) {
        size += 1 + 4;
      }
      if (B != 0F) {
        size += 1 + 4;
      }
      return size;
    }

    public void MergeFrom(Color other) {
      if (other == null) {
        return;
      }
      // A zero component in other leaves this one unchanged, so a merge cannot reset a component
      // to 0.
      if (other.R != 0F) {
        R = other.R;
      }
      if (other.G != 0F) {
        G = other.G;
      }
      if (other.B != 0F) {
        B = other.B;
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
            R = input.ReadFloat();
            break;
          }
          case 21: {
            G = input.ReadFloat();
            break;
          }
          case 29: {
            B = input.ReadFloat();
            break;
          }
        }
      }
    }
  }
}
