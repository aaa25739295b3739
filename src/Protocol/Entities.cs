/*
 * Wire message holding one map from unsigned integer keys to Protocol.Entity messages, stored as
 * protobuf field 1. Parser creates empty instances that MergeFrom(CodedInputStream) fills. WriteTo
 * and CalculateSize drive the map through the same static codec, so the bytes written match the
 * size computed. Equality and hashing depend only on the map contents.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class Entities : pb::IMessage<Entities> {
    private static readonly pb::MessageParser<Entities> _parser = new pb::MessageParser<Entities>(() => new Entities());
    public static pb::MessageParser<Entities> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[10]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public Entities() {
    }

    public Entities(Entities other) : this() {
      entityMap_ = other.entityMap_.Clone();
    }

    public Entities Clone() {
      return new Entities(this);
    }

    public const int EntityMapFieldNumber = 1;
    /// <summary>
    /// Each map entry is encoded as a nested message: the key tag 8 is field 1 as a varint
    /// ((1&lt;&lt;3)|0), the value tag 18 is field 2 length-delimited ((2&lt;&lt;3)|2), and the
    /// entry itself uses tag 10.
    /// </summary>
    private static readonly pbc::MapField<uint, global::Protocol.Entity>.Codec _map_entityMap_codec
        = new pbc::MapField<uint, global::Protocol.Entity>.Codec(pb::FieldCodec.ForUInt32(8), pb::FieldCodec.ForMessage(18, global::Protocol.Entity.Parser), 10);
    private readonly pbc::MapField<uint, global::Protocol.Entity> entityMap_ = new pbc::MapField<uint, global::Protocol.Entity>();
    public pbc::MapField<uint, global::Protocol.Entity> EntityMap {
      get { return entityMap_; }
    }

    public override bool Equals(object other) {
      return Equals(other as Entities);
    }

    public bool Equals(Entities other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!EntityMap.Equals(other.EntityMap)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      hash ^= EntityMap.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      entityMap_.WriteTo(output, _map_entityMap_codec);
    }

    public int CalculateSize() {
      int size = 0;
      size += entityMap_.CalculateSize(_map_entityMap_codec);
      return size;
    }

    public void MergeFrom(Entities other) {
      if (other == null) {
        return;
      }
      entityMap_.Add(other.entityMap_);
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop; unknown tags are skipped
      // rather than rejected, so fields this message does not know are dropped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          // Tag 10 is field 1 with wire type 2, and each occurrence carries one map entry; under
          // protobuf map rules a repeated key replaces the earlier value.
          case 10: {
            entityMap_.AddEntriesFrom(input, _map_entityMap_codec);
            break;
          }
        }
      }
    }
  }
}
