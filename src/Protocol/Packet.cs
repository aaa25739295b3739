using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  /// <summary>
  /// Pairs a packet id with an opaque byte payload. NetworkLayer wraps each outgoing message this
  /// way and, on receipt, picks the parser for Data by switching on Id. An Id of Invalid and an
  /// empty Data are the defaults, so neither is written, hashed or merged.
  /// </summary>
  public sealed class Packet : pb::IMessage<Packet> {
    private static readonly pb::MessageParser<Packet> _parser = new pb::MessageParser<Packet>(() => new Packet());
    public static pb::MessageParser<Packet> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[13]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public Packet() {
    }

    public Packet(Packet other) : this() {
      id_ = other.id_;
      data_ = other.data_;
    }

    public Packet Clone() {
      return new Packet(this);
    }

    public const int IdFieldNumber = 1;
    /// <summary>
    /// Starts as Invalid, the value that WriteTo and MergeFrom treat as unset.
    /// </summary>
    private global::Protocol.ePacketID id_ = global::Protocol.ePacketID.Invalid;
    public global::Protocol.ePacketID Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int DataFieldNumber = 2;
    private pb::ByteString data_ = pb::ByteString.Empty;
    public pb::ByteString Data {
      get { return data_; }
      set {
        // CheckNotNull throws on null, so Data always holds a ByteString; an empty one is the
        // default.
        data_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as Packet);
    }

    public bool Equals(Packet other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Id != other.Id) return false;
      // ByteString equality compares the byte contents, not the references.
      if (Data != other.Data) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (Id != global::Protocol.ePacketID.Invalid) hash ^= Id.GetHashCode();
      // Data is hashed only when it has bytes, so an empty payload leaves the hash unchanged.
      if (Data.Length != 0) hash ^= Data.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != global::Protocol.ePacketID.Invalid) {
        // Tag 8 is field 1 as a varint; the enum is written as its integer value.
        output.WriteRawTag(8);
        output.WriteEnum((int) Id);
      }
      if (Data.Length != 0) {
        // Tag 18 is field 2 with wire type 2, length-delimited, so WriteBytes writes a length
        // prefix before the bytes.
        output.WriteRawTag(18);
        output.WriteBytes(Data);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Id != global::Protocol.ePacketID.Invalid) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Id);
      }
      if (Data.Length != 0) {
        // ComputeBytesSize counts the length prefix and the bytes, so a 5-byte Data costs 1 + (1 +
        // 5) = 7 bytes.
        size += 1 + pb::CodedOutputStream.ComputeBytesSize(Data);
      }
      return size;
    }

    public void MergeFrom(Packet other) {
      if (other == null) {
        return;
      }
      if (other.Id != global::Protocol.ePacketID.Invalid) {
        Id = other.Id;
      }
      if (other.Data.Length != 0) {
        Data = other.Data;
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
            // The enum is cast straight from the integer read, so a number with no named ePacketID
            // value is kept as that number.
            id_ = (global::Protocol.ePacketID) input.ReadEnum();
            break;
          }
          case 18: {
            Data = input.ReadBytes();
            break;
          }
        }
      }
    }
  }
}
