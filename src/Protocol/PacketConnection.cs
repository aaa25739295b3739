/*
 * Wraps a single nested Player message for the wire. With no player set, the message encodes to
 * nothing, and every method branches on whether the player reference is null. The copy constructor
 * clones the player, and both merge paths merge into an existing Player rather than swapping the
 * reference.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketConnection : pb::IMessage<PacketConnection> {
    private static readonly pb::MessageParser<PacketConnection> _parser = new pb::MessageParser<PacketConnection>(() => new PacketConnection());
    public static pb::MessageParser<PacketConnection> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[17]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketConnection() {
    }

    public PacketConnection(PacketConnection other) : this() {
      // Takes Player.Clone() instead of the source's Player reference; null stays null.
      Player = other.player_ != null ? other.Player.Clone() : null;
    }

    public PacketConnection Clone() {
      return new PacketConnection(this);
    }

    public const int PlayerFieldNumber = 1;
    private global::Protocol.Player player_;
    public global::Protocol.Player Player {
      get { return player_; }
      set {
        player_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketConnection);
    }

    public bool Equals(PacketConnection other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(Player, other.Player)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (player_ != null) hash ^= Player.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (player_ != null) {
        // Tag 10 is field 1 with length-delimited wire type (1 << 3 | 2).
        output.WriteRawTag(10);
        output.WriteMessage(Player);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (player_ != null) {
        // ComputeMessageSize counts the nested Player's length prefix and body; the 1 is the tag
        // byte.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Player);
      }
      return size;
    }

    public void MergeFrom(PacketConnection other) {
      if (other == null) {
        return;
      }
      // When only the source has a player, an empty Player is created first so the merge always
      // has a target.
      if (other.player_ != null) {
        if (player_ == null) {
          Player = new global::Protocol.Player();
        }
        Player.MergeFrom(other.Player);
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
            // ReadMessage needs an existing Player, and repeated occurrences of field 1 merge into
            // the same one.
            if (player_ == null) {
              Player = new global::Protocol.Player();
            }
            input.ReadMessage(player_);
            break;
          }
        }
      }
    }
  }
}
