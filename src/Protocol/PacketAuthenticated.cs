/*
 * Holds a flag, an unsigned player number and a signed version, and moves them to and from the
 * protobuf wire format. WriteTo and CalculateSize must agree field for field, because the reported
 * size and the bytes written describe one encoding; both skip any field left at false or zero. The
 * stream MergeFrom reads tags back in any order and overwrites fields. Equals and GetHashCode look
 * at the same three values, so messages that compare equal also hash alike.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketAuthenticated : pb::IMessage<PacketAuthenticated> {
    private static readonly pb::MessageParser<PacketAuthenticated> _parser = new pb::MessageParser<PacketAuthenticated>(() => new PacketAuthenticated());
    public static pb::MessageParser<PacketAuthenticated> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // The index must match this message's position in the reflection descriptor's list of
      // message types, or reflection and diagnostic formatting would describe the wrong fields.
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[20]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketAuthenticated() {
    }

    /// <summary>
    /// Copies all three value fields, so the copy and the source can change independently
    /// afterwards.
    /// </summary>
    public PacketAuthenticated(PacketAuthenticated other) : this() {
      success_ = other.success_;
      playerId_ = other.playerId_;
      version_ = other.version_;
    }

    public PacketAuthenticated Clone() {
      return new PacketAuthenticated(this);
    }

    public const int SuccessFieldNumber = 1;
    private bool success_;
    public bool Success {
      get { return success_; }
      set {
        success_ = value;
      }
    }

    public const int PlayerIdFieldNumber = 2;
    private uint playerId_;
    public uint PlayerId {
      get { return playerId_; }
      set {
        playerId_ = value;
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

    public override bool Equals(object other) {
      return Equals(other as PacketAuthenticated);
    }

    public bool Equals(PacketAuthenticated other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Success != other.Success) return false;
      if (PlayerId != other.PlayerId) return false;
      if (Version != other.Version) return false;
      return true;
    }

    public override int GetHashCode() {
      // Starts from 1 and XORs in only non-default fields, so a message with every field at
      // default hashes to 1, and messages that Equals calls equal get the same hash.
      int hash = 1;
      if (Success != false) hash ^= Success.GetHashCode();
      if (PlayerId != 0) hash ^= PlayerId.GetHashCode();
      if (Version != 0) hash ^= Version.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Success != false) {
        // Tag 8 is field 1 with varint wire type (1 << 3 | 0); a true flag costs this one tag byte
        // plus one value byte.
        output.WriteRawTag(8);
        output.WriteBool(Success);
      }
      if (PlayerId != 0) {
        output.WriteRawTag(16);
        output.WriteUInt32(PlayerId);
      }
      if (Version != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Version);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Success != false) {
        // One tag byte plus one byte for the encoded bool.
        size += 1 + 1;
      }
      if (PlayerId != 0) {
        // ComputeUInt32Size gives the varint length, e.g. 1 byte for values below 128 and 2 bytes
        // for 300.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PlayerId);
      }
      if (Version != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Version);
      }
      return size;
    }

    public void MergeFrom(PacketAuthenticated other) {
      // A null source leaves this message unchanged; source fields at default are not copied, so
      // merging cannot reset Success to false or a number back to 0.
      if (other == null) {
        return;
      }
      if (other.Success != false) {
        Success = other.Success;
      }
      if (other.PlayerId != 0) {
        PlayerId = other.PlayerId;
      }
      if (other.Version != 0) {
        Version = other.Version;
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; a field that appears twice
      // keeps the last value read.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown field numbers, or known numbers with an unexpected wire type, are skipped
            // and not kept, so they are lost if the message is written again.
            input.SkipLastField();
            break;
          case 8: {
            Success = input.ReadBool();
            break;
          }
          case 16: {
            PlayerId = input.ReadUInt32();
            break;
          }
          case 24: {
            Version = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
