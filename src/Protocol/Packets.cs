/*
 * Wraps a list of Protocol.Packet messages as one protobuf message, so several packets can travel
 * in a single buffer. WriteTo and CalculateSize walk the list with the shared field-1 codec.
 * MergeFrom(CodedInputStream) reads the list back by appending each entry tagged 10. Parsing goes
 * through Parser, which builds an empty instance and merges the stream into it. Equality and
 * hashing compare the list in order.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class Packets : pb::IMessage<Packets> {
    private static readonly pb::MessageParser<Packets> _parser = new pb::MessageParser<Packets>(() => new Packets());
    public static pb::MessageParser<Packets> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Index 15 must match this message's place in the ProtocolReflection descriptor's message
      // list, or reflection and JSON output would describe the wrong type.
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[15]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public Packets() {
    }

    public Packets(Packets other) : this() {
      packet_ = other.packet_.Clone();
    }

    public Packets Clone() {
      return new Packets(this);
    }

    public const int PacketFieldNumber = 1;
    /// <summary>
    /// Tag 10 is field 1 with wire type 2 (length-delimited): 1 &lt;&lt; 3 | 2 = 10. Each element
    /// is written as its own tagged, length-prefixed sub-message.
    /// </summary>
    private static readonly pb::FieldCodec<global::Protocol.Packet> _repeated_packet_codec
        = pb::FieldCodec.ForMessage(10, global::Protocol.Packet.Parser);
    private readonly pbc::RepeatedField<global::Protocol.Packet> packet_ = new pbc::RepeatedField<global::Protocol.Packet>();
    public pbc::RepeatedField<global::Protocol.Packet> Packet {
      get { return packet_; }
    }

    public override bool Equals(object other) {
      return Equals(other as Packets);
    }

    public bool Equals(Packets other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if(!packet_.Equals(other.packet_)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      hash ^= packet_.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      packet_.WriteTo(output, _repeated_packet_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += packet_.CalculateSize(_repeated_packet_codec);
      return size;
    }

    public void MergeFrom(Packets other) {
      if (other == null) {
        return;
      }
      // This appends rather than replaces, so merging a message of 3 packets into one holding 2
      // leaves 5 here.
      packet_.Add(other.packet_);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            packet_.AddEntriesFrom(input, _repeated_packet_codec);
            break;
          }
        }
      }
    }
  }
}
