/*
 * Carries a team choice and an unsigned id in protobuf form, with eTeamName.Red treated as the
 * default team. Because Red is the default, a message choosing Red writes no team field at all,
 * and a reader gets Red back from the field's initial value. Writing, sizing, merging, equality
 * and hashing all apply the same skip-if-default rule to both fields.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketChangeTeam : pb::IMessage<PacketChangeTeam> {
    private static readonly pb::MessageParser<PacketChangeTeam> _parser = new pb::MessageParser<PacketChangeTeam>(() => new PacketChangeTeam());
    public static pb::MessageParser<PacketChangeTeam> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[30]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketChangeTeam() {
    }

    public PacketChangeTeam(PacketChangeTeam other) : this() {
      team_ = other.team_;
      id_ = other.id_;
    }

    public PacketChangeTeam Clone() {
      return new PacketChangeTeam(this);
    }

    public const int TeamFieldNumber = 1;
    /// <summary>
    /// Starts at Red so that a message read from bytes without field 1 still reports Red.
    /// </summary>
    private global::Protocol.eTeamName team_ = global::Protocol.eTeamName.Red;
    public global::Protocol.eTeamName Team {
      get { return team_; }
      set {
        team_ = value;
      }
    }

    public const int IdFieldNumber = 2;
    private uint id_;
    public uint Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketChangeTeam);
    }

    public bool Equals(PacketChangeTeam other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Team != other.Team) return false;
      if (Id != other.Id) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // Red adds nothing to the hash, matching WriteTo, which omits it.
      if (Team != global::Protocol.eTeamName.Red) hash ^= Team.GetHashCode();
      if (Id != 0) hash ^= Id.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Team != global::Protocol.eTeamName.Red) {
        // Tag 8 is field 1 with varint wire type; the enum goes out as its integer value.
        output.WriteRawTag(8);
        output.WriteEnum((int) Team);
      }
      if (Id != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(Id);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Team != global::Protocol.eTeamName.Red) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Team);
      }
      if (Id != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Id);
      }
      return size;
    }

    public void MergeFrom(PacketChangeTeam other) {
      if (other == null) {
        return;
      }
      // A source whose team is Red cannot switch this message back to Red, because Red counts as
      // unset.
      if (other.Team != global::Protocol.eTeamName.Red) {
        Team = other.Team;
      }
      if (other.Id != 0) {
        Id = other.Id;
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
            // Writes the backing field directly with a C# cast, so a number with no named
            // eTeamName member is kept as is rather than rejected.
            team_ = (global::Protocol.eTeamName) input.ReadEnum();
            break;
          }
          case 16: {
            Id = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }
}
