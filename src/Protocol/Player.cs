/*
 * Carries one player's id, name, goals, assists, team, skin and bot flag, and converts it to and
 * from protobuf wire form. Every field follows the proto3 default rule: 0, the empty string,
 * false, eTeamName.Red and a null Skin count as unset. WriteTo, CalculateSize and GetHashCode skip
 * unset fields, and MergeFrom(Player) never copies them over. The stream reader differs: it
 * assigns any value it finds, including an explicit default. The object merge only overrides with
 * set values and merges Skin field by field.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class Player : pb::IMessage<Player> {
    private static readonly pb::MessageParser<Player> _parser = new pb::MessageParser<Player>(() => new Player());
    public static pb::MessageParser<Player> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[3]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public Player() {
    }

    public Player(Player other) : this() {
      id_ = other.id_;
      name_ = other.name_;
      goals_ = other.goals_;
      assists_ = other.assists_;
      team_ = other.team_;
      // Skin is the only field cloned; the others are values or an immutable string.
      Skin = other.skin_ != null ? other.Skin.Clone() : null;
      bot_ = other.bot_;
    }

    public Player Clone() {
      return new Player(this);
    }

    public const int IdFieldNumber = 1;
    private uint id_;
    public uint Id {
      get { return id_; }
      set {
        id_ = value;
      }
    }

    public const int NameFieldNumber = 2;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        // Null is refused with an ArgumentNullException, so an unset name is the empty string,
        // never null.
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int GoalsFieldNumber = 3;
    private uint goals_;
    public uint Goals {
      get { return goals_; }
      set {
        goals_ = value;
      }
    }

    public const int AssistsFieldNumber = 4;
    private uint assists_;
    public uint Assists {
      get { return assists_; }
      set {
        assists_ = value;
      }
    }

    public const int TeamFieldNumber = 5;
    /// <summary>
    /// Red is treated as unset throughout this class. A Red player writes no team field, and a
    /// reader that finds no team field sees Red.
    /// </summary>
    private global::Protocol.eTeamName team_ = global::Protocol.eTeamName.Red;
    public global::Protocol.eTeamName Team {
      get { return team_; }
      set {
        team_ = value;
      }
    }

    public const int SkinFieldNumber = 6;
    private global::Protocol.Skin skin_;
    public global::Protocol.Skin Skin {
      get { return skin_; }
      set {
        skin_ = value;
      }
    }

    public const int BotFieldNumber = 7;
    private bool bot_;
    public bool Bot {
      get { return bot_; }
      set {
        bot_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as Player);
    }

    public bool Equals(Player other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Id != other.Id) return false;
      if (Name != other.Name) return false;
      if (Goals != other.Goals) return false;
      if (Assists != other.Assists) return false;
      if (Team != other.Team) return false;
      if (!object.Equals(Skin, other.Skin)) return false;
      if (Bot != other.Bot) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // Starts at 1 and XORs in each set field, so equal values cancel. Goals = 2 and Assists = 2
      // with all else unset gives 1 ^ 2 ^ 2 = 1, the same hash as an empty Player.
      if (Id != 0) hash ^= Id.GetHashCode();
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (Goals != 0) hash ^= Goals.GetHashCode();
      if (Assists != 0) hash ^= Assists.GetHashCode();
      if (Team != global::Protocol.eTeamName.Red) hash ^= Team.GetHashCode();
      if (skin_ != null) hash ^= Skin.GetHashCode();
      if (Bot != false) hash ^= Bot.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Id != 0) {
        // Each tag is field number << 3 | wire type: 8 = 1 << 3 | 0 for the varint Id, 18 = 2 << 3
        // | 2 for the length-prefixed Name, and 50 = 6 << 3 | 2 for Skin.
        output.WriteRawTag(8);
        output.WriteUInt32(Id);
      }
      if (Name.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Name);
      }
      if (Goals != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(Goals);
      }
      if (Assists != 0) {
        output.WriteRawTag(32);
        output.WriteUInt32(Assists);
      }
      if (Team != global::Protocol.eTeamName.Red) {
        output.WriteRawTag(40);
        output.WriteEnum((int) Team);
      }
      if (skin_ != null) {
        output.WriteRawTag(50);
        output.WriteMessage(Skin);
      }
      if (Bot != false) {
        output.WriteRawTag(56);
        output.WriteBool(Bot);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Id != 0) {
        // Every tag in this message fits in one byte, hence the 1 +. Id = 300 costs 1 + 2 = 3
        // bytes, since a varint carries 7 bits per byte.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Id);
      }
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Goals != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Goals);
      }
      if (Assists != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Assists);
      }
      if (Team != global::Protocol.eTeamName.Red) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Team);
      }
      if (skin_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Skin);
      }
      if (Bot != false) {
        // One tag byte plus one byte for the true value.
        size += 1 + 1;
      }
      return size;
    }

    public void MergeFrom(Player other) {
      if (other == null) {
        return;
      }
      if (other.Id != 0) {
        Id = other.Id;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.Goals != 0) {
        Goals = other.Goals;
      }
      if (other.Assists != 0) {
        Assists = other.Assists;
      }
      // A Red team in other never overrides, so a merge cannot move a player back to Red, reset a
      // count to 0 or clear the name.
      if (other.Team != global::Protocol.eTeamName.Red) {
        Team = other.Team;
      }
      if (other.skin_ != null) {
        if (skin_ == null) {
          Skin = new global::Protocol.Skin();
        }
        Skin.MergeFrom(other.Skin);
      }
      if (other.Bot != false) {
        Bot = other.Bot;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Tags not listed are
      // skipped and not kept.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            Id = input.ReadUInt32();
            break;
          }
          case 18: {
            Name = input.ReadString();
            break;
          }
          case 24: {
            Goals = input.ReadUInt32();
            break;
          }
          case 32: {
            Assists = input.ReadUInt32();
            break;
          }
          case 40: {
            // ReadEnum gives a raw int, and the cast keeps it even when eTeamName has no such
            // member.
            team_ = (global::Protocol.eTeamName) input.ReadEnum();
            break;
          }
          case 50: {
            if (skin_ == null) {
              Skin = new global::Protocol.Skin();
            }
            // Reads into the existing Skin, so a repeated field 6 merges into one.
            input.ReadMessage(skin_);
            break;
          }
          case 56: {
            Bot = input.ReadBool();
            break;
          }
        }
      }
    }
  }
}
