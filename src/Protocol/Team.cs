/*
 * Holds a team's name, an eTeamName, and its unsigned score, and converts them to and from
 * protobuf wire form. eTeamName.Red and a score of 0 count as unset, so a red team with no score
 * encodes to zero bytes and hashes to 1. The scoreboard finds a team by Name in the game state and
 * reads its Score.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class Team : pb::IMessage<Team> {
    private static readonly pb::MessageParser<Team> _parser = new pb::MessageParser<Team>(() => new Team());
    public static pb::MessageParser<Team> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[11]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public Team() {
    }

    public Team(Team other) : this() {
      name_ = other.name_;
      score_ = other.score_;
    }

    public Team Clone() {
      return new Team(this);
    }

    public const int NameFieldNumber = 1;
    private global::Protocol.eTeamName name_ = global::Protocol.eTeamName.Red;
    public global::Protocol.eTeamName Name {
      get { return name_; }
      set {
        name_ = value;
      }
    }

    public const int ScoreFieldNumber = 2;
    private uint score_;
    public uint Score {
      get { return score_; }
      set {
        score_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as Team);
    }

    public bool Equals(Team other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Name != other.Name) return false;
      if (Score != other.Score) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // Name = Blue with Score = 3 hashes to 1 ^ Name.GetHashCode() ^ 3; a Red name adds nothing.
      if (Name != global::Protocol.eTeamName.Red) hash ^= Name.GetHashCode();
      if (Score != 0) hash ^= Score.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Name != global::Protocol.eTeamName.Red) {
        // 8 = 1 << 3 | 0 for the varint enum, and 16 = 2 << 3 | 0 for the varint score.
        output.WriteRawTag(8);
        output.WriteEnum((int) Name);
      }
      if (Score != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(Score);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Name != global::Protocol.eTeamName.Red) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Name);
      }
      if (Score != 0) {
        // Score = 200 needs two varint bytes, so the field costs 1 + 2 = 3 bytes.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Score);
      }
      return size;
    }

    public void MergeFrom(Team other) {
      if (other == null) {
        return;
      }
      if (other.Name != global::Protocol.eTeamName.Red) {
        // A merge cannot turn a team back to Red or reset its score to 0, since those values in
        // other are skipped.
        Name = other.Name;
      }
      if (other.Score != 0) {
        Score = other.Score;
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
            // Assigned to the field directly. The cast keeps any int the stream holds, even one
            // that eTeamName does not define.
            name_ = (global::Protocol.eTeamName) input.ReadEnum();
            break;
          }
          case 16: {
            Score = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }
}
