/*
 * Defines a message with no fields, so its meaning lies entirely in its type. It encodes to zero
 * bytes, and every instance equals every other non-null instance. Every instance hashes to 1, and
 * merging does nothing.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketSpawnRequest : pb::IMessage<PacketSpawnRequest> {
    private static readonly pb::MessageParser<PacketSpawnRequest> _parser = new pb::MessageParser<PacketSpawnRequest>(() => new PacketSpawnRequest());
    public static pb::MessageParser<PacketSpawnRequest> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[19]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketSpawnRequest() {
    }

    /// <summary>
    /// With no state to copy, the copy constructor only runs the default one.
    /// </summary>
    public PacketSpawnRequest(PacketSpawnRequest other) : this() {
    }

    public PacketSpawnRequest Clone() {
      return new PacketSpawnRequest(this);
    }

    public override bool Equals(object other) {
      return Equals(other as PacketSpawnRequest);
    }

    public bool Equals(PacketSpawnRequest other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
    }

    public int CalculateSize() {
      int size = 0;
      return size;
    }

    public void MergeFrom(PacketSpawnRequest other) {
      if (other == null) {
        return;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // With no known tags, every field present in the input is skipped, so input carrying extra
      // fields still parses to an empty message.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }
  }
}
