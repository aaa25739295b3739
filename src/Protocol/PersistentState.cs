/*
 * Holds one optional Entities message under field 2 and converts it to and from protobuf wire
 * form. An unset field is kept as null: WriteTo and CalculateSize then emit nothing, Equals treats
 * two nulls as equal, and the hash stays 1. Both MergeFrom overloads create an empty Entities on
 * demand and merge into it, so data already present is combined, not replaced.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  public sealed class PersistentState : pb::IMessage<PersistentState> {
    private static readonly pb::MessageParser<PersistentState> _parser = new pb::MessageParser<PersistentState>(() => new PersistentState());
    public static pb::MessageParser<PersistentState> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[12]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    public PersistentState() {
    }

    public PersistentState(PersistentState other) : this() {
      // Calls Clone on the nested Entities instead of copying the reference; a null field stays
      // null.
      PersistentEntities = other.persistentEntities_ != null ? other.PersistentEntities.Clone() : null;
    }

    public PersistentState Clone() {
      return new PersistentState(this);
    }

    public const int PersistentEntitiesFieldNumber = 2;
    private global::Protocol.Entities persistentEntities_;
    public global::Protocol.Entities PersistentEntities {
      get { return persistentEntities_; }
      set {
        persistentEntities_ = value;
      }
    }

    public override bool Equals(object other) {
      return Equals(other as PersistentState);
    }

    public bool Equals(PersistentState other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (!object.Equals(PersistentEntities, other.PersistentEntities)) return false;
      return true;
    }

    public override int GetHashCode() {
      int hash = 1;
      if (persistentEntities_ != null) hash ^= PersistentEntities.GetHashCode();
      return hash;
    }

    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    public void WriteTo(pb::CodedOutputStream output) {
      if (persistentEntities_ != null) {
        // 18 is field 2 with wire type 2: 2 << 3 | 2. WriteMessage then writes the length before
        // the nested bytes.
        output.WriteRawTag(18);
        output.WriteMessage(PersistentEntities);
      }
    }

    public int CalculateSize() {
      int size = 0;
      if (persistentEntities_ != null) {
        // The 1 counts the single tag byte, and ComputeMessageSize includes the length prefix. A
        // nested message of 300 bytes therefore adds 1 + 2 + 300 = 303.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PersistentEntities);
      }
      return size;
    }

    public void MergeFrom(PersistentState other) {
      if (other == null) {
        return;
      }
      if (other.persistentEntities_ != null) {
        if (persistentEntities_ == null) {
          PersistentEntities = new global::Protocol.Entities();
        }
        PersistentEntities.MergeFrom(other.PersistentEntities);
      }
    }

    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 18: {
            if (persistentEntities_ == null) {
              PersistentEntities = new global::Protocol.Entities();
            }
            // Reads into the existing instance, so a stream that carries field 2 twice merges both
            // into one Entities.
            input.ReadMessage(persistentEntities_);
            break;
          }
        }
      }
    }
  }
}
