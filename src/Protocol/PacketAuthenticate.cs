/*
 * Carries the client's name, uid, version number and an optional nested Skin, sent first on each
 * connection by NetworkLayer. The strings and version follow the usual defaults: empty or zero
 * values are not written, hashed or merged. Skin is a reference that stays null until set, and any
 * non-null Skin is written, even an empty one. Copying clones the Skin, and both merge paths fill
 * an existing Skin in place instead of replacing it.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketAuthenticate : pb::IMessage<PacketAuthenticate> {
    private static readonly pb::MessageParser<PacketAuthenticate> _parser = new pb::MessageParser<PacketAuthenticate>(() => new PacketAuthenticate());
    public static pb::MessageParser<PacketAuthenticate> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[16]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketAuthenticate() {
    }

    public PacketAuthenticate(PacketAuthenticate other) : this() {
      name_ = other.name_;
      uid_ = other.uid_;
      version_ = other.version_;
      // Skin is cloned, not shared, so changing the copy's skin leaves the original unchanged.
      Skin = other.skin_ != null ? other.Skin.Clone() : null;
    }

    public PacketAuthenticate Clone() {
      return new PacketAuthenticate(this);
    }

    public const int NameFieldNumber = 1;
    private string name_ = "";
    public string Name {
      get { return name_; }
      set {
        name_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int UidFieldNumber = 2;
    private string uid_ = "";
    public string Uid {
      get { return uid_; }
      set {
        uid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    public const int VersionFieldNumber = 3;
    private int version_;
    public int Version {
      get { return version_; }
      set {
        version_ = value;
      }
    }

    public const int SkinFieldNumber = 4;
    /// <summary>
    /// Null means no skin; the setter accepts null, unlike the string setters.
    /// </summary>
    private global::Protocol.Skin skin_;
    public global::Protocol.Skin Skin {
      get { return skin_; }
      set {
        skin_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketAuthenticate);
    }

    public bool Equals(PacketAuthenticate other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Name != other.Name) return false;
      if (Uid != other.Uid) return false;
      if (Version != other.Version) return false;
      // object.Equals treats two null skins as equal and a null and non-null skin as different
      // before calling Skin.Equals.
      if (!object.Equals(Skin, other.Skin)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (Name.Length != 0) hash ^= Name.GetHashCode();
      if (Uid.Length != 0) hash ^= Uid.GetHashCode();
      if (Version != 0) hash ^= Version.GetHashCode();
      // Skin is hashed only when present, so a message with no skin and default fields hashes to
      // 1.
      if (skin_ != null) hash ^= Skin.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Name.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(Name);
      }
      if (Uid.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Uid);
      }
      if (Version != 0) {
        output.WriteRawTag(24);
        // Tag 24 is field 3 as a varint; a negative Version is written sign-extended, which takes
        // 10 bytes.
        output.WriteInt32(Version);
      }
      if (skin_ != null) {
        // Tag 34 is field 4 as length-delimited, so the skin is written as a length prefix plus
        // its body; an empty Skin still costs 2 bytes.
        output.WriteRawTag(34);
        output.WriteMessage(Skin);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Name.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Name);
      }
      if (Uid.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Uid);
      }
      if (Version != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version);
      }
      if (skin_ != null) {
        // ComputeMessageSize includes the nested length prefix as well as the Skin's own size.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Skin);
      }
      return size;
    }

    public void MergeFrom(PacketAuthenticate other) {
      if (other == null) {
        return;
      }
      if (other.Name.Length != 0) {
        Name = other.Name;
      }
      if (other.Uid.Length != 0) {
        Uid = other.Uid;
      }
      if (other.Version != 0) {
        Version = other.Version;
      }
      if (other.skin_ != null) {
        // When this message has no skin, a new one is created first; then other's skin is merged
        // field by field, not assigned.
        if (skin_ == null) {
          Skin = new global::Protocol.Skin();
        }
        Skin.MergeFrom(other.Skin);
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
            Name = input.ReadString();
            break;
          }
          case 18: {
            Uid = input.ReadString();
            break;
          }
          case 24: {
            Version = input.ReadInt32();
            break;
          }
          case 34: {
            // A skin that appears more than once in the input is merged into the same Skin
            // instance, so later fields override earlier ones.
            if (skin_ == null) {
              Skin = new global::Protocol.Skin();
            }
            input.ReadMessage(skin_);
            break;
          }
        }
      }
    }
  }
}
