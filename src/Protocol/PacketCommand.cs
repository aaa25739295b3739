/*
 * Encodes one command in protobuf form: a command kind, an optional target position, and unsigned
 * source and target ids. Drive is the default command, so a Drive command with no position and
 * zero ids serializes to zero bytes. The position is a nested message that is written only when
 * non-null. It is cloned by the copy constructor and merged into, rather than replaced, by both
 * MergeFrom overloads. Equality, hashing, sizing and writing all use the same per-field default
 * checks, which keeps them consistent with each other.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PacketCommand : pb::IMessage<PacketCommand> {
    private static readonly pb::MessageParser<PacketCommand> _parser = new pb::MessageParser<PacketCommand>(() => new PacketCommand());
    public static pb::MessageParser<PacketCommand> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[24]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PacketCommand() {
    }

    public PacketCommand(PacketCommand other) : this() {
      command_ = other.command_;
      // The position is copied through Clone; a null position stays null.
      Position = other.position_ != null ? other.Position.Clone() : null;
      idSource_ = other.idSource_;
      idTarget_ = other.idTarget_;
    }

    public PacketCommand Clone() {
      return new PacketCommand(this);
    }

    public const int CommandFieldNumber = 1;
    /// <summary>
    /// Starts at Drive, the value a reader sees when field 1 is absent from the input.
    /// </summary>
    private global::Protocol.eCommandType command_ = global::Protocol.eCommandType.Drive;
    public global::Protocol.eCommandType Command {
      get { return command_; }
      set {
        command_ = value;
      }
    }

    public const int PositionFieldNumber = 2;
    private global::Protocol.FloatVec2 position_;
    public global::Protocol.FloatVec2 Position {
      get { return position_; }
      set {
        position_ = value;
      }
    }

    public const int IdSourceFieldNumber = 3;
    private uint idSource_;
    public uint IdSource {
      get { return idSource_; }
      set {
        idSource_ = value;
      }
    }

    public const int IdTargetFieldNumber = 4;
    private uint idTarget_;
    public uint IdTarget {
      get { return idTarget_; }
      set {
        idTarget_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PacketCommand);
    }

    public bool Equals(PacketCommand other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Command != other.Command) return false;
      // Both null counts as equal; one null and one set counts as different.
      if (!object.Equals(Position, other.Position)) return false;
      if (IdSource != other.IdSource) return false;
      if (IdTarget != other.IdTarget) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      // Non-default fields are XORed into a start value of 1, so a Drive command with no other
      // fields hashes to 1.
      if (Command != global::Protocol.eCommandType.Drive) hash ^= Command.GetHashCode();
      if (position_ != null) hash ^= Position.GetHashCode();
      if (IdSource != 0) hash ^= IdSource.GetHashCode();
      if (IdTarget != 0) hash ^= IdTarget.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (Command != global::Protocol.eCommandType.Drive) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Command);
      }
      if (position_ != null) {
        // Tag 18 is field 2 as a length-delimited nested message.
        output.WriteRawTag(18);
        output.WriteMessage(Position);
      }
      if (IdSource != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(IdSource);
      }
      if (IdTarget != 0) {
        // Tag 32 is field 4 with varint wire type (4 << 3 | 0).
        output.WriteRawTag(32);
        output.WriteUInt32(IdTarget);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (Command != global::Protocol.eCommandType.Drive) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Command);
      }
      if (position_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position);
      }
      if (IdSource != 0) {
        // An id of 100 costs 1 tag byte plus 1 varint byte; 200 needs 2 varint bytes because it
        // exceeds 127.
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(IdSource);
      }
      if (IdTarget != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(IdTarget);
      }
      return size;
    }

    public void MergeFrom(PacketCommand other) {
      if (other == null) {
        return;
      }
      if (other.Command != global::Protocol.eCommandType.Drive) {
        Command = other.Command;
      }
      // A set source position is merged into this one, so a source position with only some fields
      // set updates only those.
      if (other.position_ != null) {
        if (position_ == null) {
          Position = new global::Protocol.FloatVec2();
        }
        Position.MergeFrom(other.Position);
      }
      if (other.IdSource != 0) {
        IdSource = other.IdSource;
      }
      if (other.IdTarget != 0) {
        IdTarget = other.IdTarget;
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
            // Unknown command numbers pass through the cast unchanged.
            command_ = (global::Protocol.eCommandType) input.ReadEnum();
            break;
          }
          case 18: {
            // ReadMessage merges into the existing position, so it must exist before the call.
            if (position_ == null) {
              Position = new global::Protocol.FloatVec2();
            }
            input.ReadMessage(position_);
            break;
          }
          case 24: {
            IdSource = input.ReadUInt32();
            break;
          }
          case 32: {
            IdTarget = input.ReadUInt32();
            break;
          }
        }
      }
    }
  }
}
