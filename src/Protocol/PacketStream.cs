/*
 * Wraps a repeated list of raw byte strings (field 1), letting several opaque payloads travel in
 * one message. Each ByteString is written as its own length-delimited entry with tag 10. Parsing
 * appends one entry per occurrence, so order is preserved. Merging appends the other message's
 * payloads after the existing ones.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketStream : pb::IMessage<PacketStream> {
    private static readonly pb::MessageParser<PacketStream> _parser = new pb::MessageParser<PacketStream>(() => new PacketStream());
    public static pb::MessageParser<PacketStream> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[14]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketStream() {
    }

    public PacketStream(PacketStream other) : this() {
      // The list is cloned; ByteString values are immutable, so sharing the elements does not tie
      // the two messages together.
      packetData_ = other.packetData_.Clone();
    }

    public PacketStream Clone() {
      return new PacketStream(this);
    }

    public const int PacketDataFieldNumber = 1;
    private static readonly pb::FieldCodec<pb::ByteString> _repeated_packetData_codec
        = pb::FieldCodec.ForBytes(10);
    private readonly pbc::RepeatedField<pb::ByteString> packetData_ = new pbc::RepeatedField<pb::ByteString>();
    public pbc::RepeatedField<pb::ByteString> PacketData {
      get { return packetData_; }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketStream);
    }

    public bool Equals(PacketStream other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if(!packetData_.Equals(other.packetData_)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      hash ^= packetData_.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      packetData_.WriteTo(output, _repeated_packetData_codec);
    }

    public int CalculateSize() {
      int size = 0;
      // Each entry costs one tag byte, a varint length and the data. For example, a 200-byte
      // payload takes 1 + 2 + 200 = 203 bytes; an empty list adds nothing.
      size += packetData_.CalculateSize(_repeated_packetData_codec);
      return size;
    }

    public void MergeFrom(PacketStream other) {
      if (other == null) {
        return;
      }
      packetData_.Add(other.packetData_);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Each tag-10 occurrence appends one payload, keeping the order in which entries were
            // read.
            packetData_.AddEntriesFrom(input, _repeated_packetData_codec);
            break;
          }
        }
      }
    }
  }
}
