/*
 * Wraps the roster of Protocol.Player messages as repeated field 1, so the whole list travels as
 * one protobuf message. Each Player is written as its own length-prefixed entry tagged 10 and read
 * back in order by MergeFrom(CodedInputStream). Equals compares the lists element by element in
 * order, so the same players in another order are not equal.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class Players : pb::IMessage<Players> {
    private static readonly pb::MessageParser<Players> _parser = new pb::MessageParser<Players>(() => new Players());
    public static pb::MessageParser<Players> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[5]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public Players() {
    }

    public Players(Players other) : this() {
      playerList_ = other.playerList_.Clone();
    }

    public Players Clone() {
      return new Players(this);
    }

    public const int PlayerListFieldNumber = 1;
    /// <summary>
    /// The codec pairs tag 10 (1 &lt;&lt; 3 | 2) with Player.Parser, which builds each element as
    /// the list is read.
    /// </summary>
    private static readonly pb::FieldCodec<global::Protocol.Player> _repeated_playerList_codec
        = pb::FieldCodec.ForMessage(10, global::Protocol.Player.Parser);
    private readonly pbc::RepeatedField<global::Protocol.Player> playerList_ = new pbc::RepeatedField<global::Protocol.Player>();
    public pbc::RepeatedField<global::Protocol.Player> PlayerList {
      get { return playerList_; }
    }

    public override bool Equals(object other) {
      return Equals(other as Players);
    }

    public bool Equals(Players other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if(!playerList_.Equals(other.playerList_)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      hash ^= playerList_.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      playerList_.WriteTo(output, _repeated_playerList_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += playerList_.CalculateSize(_repeated_playerList_codec);
      return size;
    }

    public void MergeFrom(Players other) {
      if (other == null) {
        return;
      }
      // Appends the other list. A player present in both lists then appears twice, since nothing
      // here matches players by Id.
      playerList_.Add(other.playerList_);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            // Each entry tagged 10 adds one Player. The list is not cleared first, so reading into
            // a non-empty instance extends it.
            playerList_.AddEntriesFrom(input, _repeated_playerList_codec);
            break;
          }
        }
      }
    }
  }
}
