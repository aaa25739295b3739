/*
 * Holds a single int32, Body, under field 1 and converts it to and from protobuf wire form. A Body
 * of 0 counts as unset: WriteTo emits nothing, CalculateSize returns 0, the hash stays 1 and
 * MergeFrom(Skin) leaves the current value alone.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class Skin : pb::IMessage<Skin> {
    private static readonly pb::MessageParser<Skin> _parser = new pb::MessageParser<Skin>(() => new Skin());
    public static pb::MessageParser<Skin> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[4]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public Skin() {
    }

    public Skin(Skin other) : this() {
      // Player clones its Skin through this constructor, so each copy holds its own Body value.
      body_ = other.body_;
    }

    public Skin Clone() {
      return new Skin(this);
    }

    public const int BodyFieldNumber = 1;
    private int body_;
    public int Body {
      get { return body_; }
      set {
        body_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as Skin);
    }

    public bool Equals(Skin other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Body != other.Body) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (Body != 0) hash ^= Body.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Body != 0) {
        // 8 is field 1 with wire type 0 (varint): 1 << 3 | 0.
        output.WriteRawTag(8);
        output.WriteInt32(Body);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Body != 0) {
        // Body = 5 gives 1 + 1 = 2 bytes; a negative Body gives 1 + 10 = 11 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Body);
      }
      return size;
    }

    public void MergeFrom(Skin other) {
      if (other == null) {
        return;
      }
      if (other.Body != 0) {
        Body = other.Body;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown fields are skipped and not kept, so serialising the message again drops
            // them.
            input.SkipLastField();
            break;
          case 8: {
            Body = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
