/*
 * Carries a sender's unsigned player id and a text message in protobuf form. The text is never
 * null: it starts empty and its setter rejects null, so the Length checks elsewhere run without
 * null guards. An empty string and a zero id count as unset, so they are not written, hashed or
 * merged.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketChat : pb::IMessage<PacketChat> {
    private static readonly pb::MessageParser<PacketChat> _parser = new pb::MessageParser<PacketChat>(() => new PacketChat());
    public static pb::MessageParser<PacketChat> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[22]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketChat() {
    }

    public PacketChat(PacketChat other) : this() {
      playerId_ = other.playerId_;
      message_ = other.message_;
    }

    public PacketChat Clone() {
      return new PacketChat(this);
    }

    public const int PlayerIdFieldNumber = 1;
    private uint playerId_;
    public uint PlayerId {
      get { return playerId_; }
      set {
        playerId_ = value;
      }
    }

    public const int MessageFieldNumber = 2;
    private string message_ = "";
    public string Message {
      get { return message_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, keeping the non-null rule that
        // WriteTo, CalculateSize and GetHashCode rely on when they read Length.
        message_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketChat);
    }

    public bool Equals(PacketChat other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (PlayerId != other.PlayerId) return false;
      // String != compares contents ordinally, not references.
      if (Message != other.Message) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (PlayerId != 0) hash ^= PlayerId.GetHashCode();
      if (Message.Length != 0) hash ^= Message.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (PlayerId != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(PlayerId);
      }
      if (Message.Length != 0) {
        // Tag 18 is field 2 with length-delimited wire type (2 << 3 | 2); WriteString emits the
        // UTF-8 byte count followed by the bytes.
        output.WriteRawTag(18);
        output.WriteString(Message);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (PlayerId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PlayerId);
      }
      if (Message.Length != 0) {
        // ComputeStringSize covers the length prefix and UTF-8 bytes, so "hi" costs 1 + 2 = 3
        // bytes, plus the 1 tag byte added here.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Message);
      }
      return size;
    }

    public void MergeFrom(PacketChat other) {
      if (other == null) {
        return;
      }
      if (other.PlayerId != 0) {
        PlayerId = other.PlayerId;
      }
      // An empty source text leaves the current text in place.
      if (other.Message.Length != 0) {
        Message = other.Message;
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
            PlayerId = input.ReadUInt32();
            break;
          }
          case 18: {
            // ReadString decodes UTF-8, and the result passes through the setter's null check.
            Message = input.ReadString();
            break;
          }
        }
      }
    }
  }
}
