/*
 * Carries an announcement text and two player ids, which NetworkLayer passes to the canvas after
 * looking up each id as a player. The text is a non-null string and the ids are unsigned integers.
 * An empty text and zero ids are the defaults, so they are not written, hashed or merged, and they
 * parse back as "" and 0. Parsing matches each tag to its field and skips any tag it does not
 * know.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketAnnouncement : pb::IMessage<PacketAnnouncement> {
    private static readonly pb::MessageParser<PacketAnnouncement> _parser = new pb::MessageParser<PacketAnnouncement>(() => new PacketAnnouncement());
    public static pb::MessageParser<PacketAnnouncement> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[23]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketAnnouncement() {
    }

    public PacketAnnouncement(PacketAnnouncement other) : this() {
      message_ = other.message_;
      playerIdA_ = other.playerIdA_;
      playerIdB_ = other.playerIdB_;
    }

    public PacketAnnouncement Clone() {
      return new PacketAnnouncement(this);
    }

    public const int MessageFieldNumber = 1;
    /// <summary>
    /// Starts as "", not null, so Length checks below never meet a null.
    /// </summary>
    private string message_ = "";
    public string Message {
      get { return message_; }
      set {
        // Assigning null throws; an empty string is how "no message" is stored.
        message_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int PlayerIdAFieldNumber = 2;
    private uint playerIdA_;
    public uint PlayerIdA {
      get { return playerIdA_; }
      set {
        playerIdA_ = value;
      }
    }

    public const int PlayerIdBFieldNumber = 3;
    private uint playerIdB_;
    public uint PlayerIdB {
      get { return playerIdB_; }
      set {
        playerIdB_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketAnnouncement);
    }

    public bool Equals(PacketAnnouncement other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // String != compares contents ordinally.
      if (Message != other.Message) return false;
      if (PlayerIdA != other.PlayerIdA) return false;
      if (PlayerIdB != other.PlayerIdB) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // Each field is hashed only when it is not the default, so a default message hashes to 1.
      if (Message.Length != 0) hash ^= Message.GetHashCode();
      if (PlayerIdA != 0) hash ^= PlayerIdA.GetHashCode();
      if (PlayerIdB != 0) hash ^= PlayerIdB.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Message.Length != 0) {
        // Tag 10 is field 1 as a length-delimited string; tags 16 and 24 are fields 2 and 3 as
        // varints.
        output.WriteRawTag(10);
        output.WriteString(Message);
      }
      if (PlayerIdA != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(PlayerIdA);
      }
      if (PlayerIdB != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(PlayerIdB);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Message.Length != 0) {
        // ComputeStringSize counts the UTF-8 byte length plus its length prefix, so a Message of
        // "Hi" costs 1 + 1 + 2 = 4 bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Message);
      }
      if (PlayerIdA != 0) {
        // An id below 128 fits in one varint byte, so such an id costs 2 bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PlayerIdA);
      }
      if (PlayerIdB != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PlayerIdB);
      }
      return size;
    }

    public void MergeFrom(PacketAnnouncement other) {
      if (other == null) {
        return;
      }
      if (other.Message.Length != 0) {
        Message = other.Message;
      }
      // A zero id in other leaves this one unchanged, so merging cannot clear a player id.
      if (other.PlayerIdA != 0) {
        PlayerIdA = other.PlayerIdA;
      }
      if (other.PlayerIdB != 0) {
        PlayerIdB = other.PlayerIdB;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // The setter runs here, so a parsed string goes through the same null check.
            Message = input.ReadString();
            break;
          }
          case 16: {
            PlayerIdA = input.ReadUInt32();
            break;
          }
          case 24: {
            PlayerIdB = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }
}
