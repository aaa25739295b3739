/*
 * Defines three protobuf message classes, each built the same way. Entity holds two FloatVec2
 * sub-messages, two uint ids and a float. Definition holds enums, a resource string, flags, floats
 * and a list of FloatVec2 vertices. Definitions maps uint keys to Definition values. For each
 * class, a static MessageParser creates an empty instance and fills it through
 * MergeFrom(CodedInputStream), and WriteTo emits only non-default fields in field-number order.
 * CalculateSize must count exactly the bytes WriteTo writes, and the copy constructors call Clone
 * on nested messages and collections instead of sharing their references.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;

namespace Protocol {
  /// <summary>
  /// Message with FloatVec2 fields 1 and 5, uint32 fields 2 and 3, and a float field 4. A zero
  /// value or a null sub-message counts as absent and is never written.
  /// </summary>
  public sealed class Entity : pb::IMessage<Entity> {
    /// <summary>
    /// The factory returns a fresh, empty Entity, which Parser.ParseFrom then fills through
    /// MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<Entity> _parser = new pb::MessageParser<Entity>(() => new Entity());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Entity> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 7 must match this message's position in ProtocolReflection's descriptor list;
      // Definition and Definitions use 8 and 9.
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[7]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Entity() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Entity(Entity other) : this() {
      // Sub-messages are copied through Clone and set through the property, not assigned by
      // reference; a null source stays null.
      Position = other.position_ != null ? other.Position.Clone() : null;
      // Scalars are value types, so a plain field copy is enough.
      definition_ = other.definition_;
      playerId_ = other.playerId_;
      rotation_ = other.rotation_;
      Forces = other.forces_ != null ? other.Forces.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Entity Clone() {
      return new Entity(this);
    }

    /// <summary>Field number for the "position" field.</summary>
    public const int PositionFieldNumber = 1;
    /// <summary>
    /// Null means the field is absent, and the getter does not create one on demand, so callers
    /// must null-check Position before reading it.
    /// </summary>
    private FloatVec2 position_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FloatVec2 Position {
      get { return position_; }
      set {
        position_ = value;
      }
    }

    /// <summary>Field number for the "definition" field.</summary>
    public const int DefinitionFieldNumber = 2;
    /// <summary>
    /// Zero is the default and is never written, so after a round trip a zero value cannot be told
    /// apart from an unset field.
    /// </summary>
    private uint definition_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint Definition {
      get { return definition_; }
      set {
        definition_ = value;
      }
    }

    /// <summary>Field number for the "player_id" field.</summary>
    public const int PlayerIdFieldNumber = 3;
    private uint playerId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public uint PlayerId {
      get { return playerId_; }
      set {
        playerId_ = value;
      }
    }

    /// <summary>Field number for the "rotation" field.</summary>
    public const int RotationFieldNumber = 4;
    /// <summary>
    /// Negative zero compares equal to 0F, so it is treated as the default and dropped on write.
    /// </summary>
    private float rotation_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Rotation {
      get { return rotation_; }
      set {
        rotation_ = value;
      }
    }

    /// <summary>Field number for the "forces" field.</summary>
    public const int ForcesFieldNumber = 5;
    /// <summary>
    /// Same null-means-absent rule as Position.
    /// </summary>
    private FloatVec2 forces_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FloatVec2 Forces {
      get { return forces_; }
      set {
        forces_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as cast turns an argument of another type into null, so the comparison returns false
      // rather than throwing.
      return Equals(other as Entity);
    }
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Entity other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      // A NaN rotation fails the Rotation check below because NaN != NaN, so two separate copies
      // holding NaN compare unequal; only this reference check makes such an Entity equal to
      // itself.
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals treats two nulls as equal, a single null as unequal, and otherwise defers to
      // FloatVec2's own Equals.
      if (!object.Equals(Position, other.Position)) return false;
      if (Definition != other.Definition) return false;
      if (PlayerId != other.PlayerId) return false;
      if (Rotation != other.Rotation) return false;
      if (!object.Equals(Forces, other.Forces)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // Each non-default field's hash is XORed into a seed of 1, so an all-default Entity hashes
      // to 1. Equal values in Definition and PlayerId cancel out: both 5 give 1 ^ 5 ^ 5 = 1.
      int hash = 1;
      if (position_ != null) hash ^= Position.GetHashCode();
      if (Definition != 0) hash ^= Definition.GetHashCode();
      if (PlayerId != 0) hash ^= PlayerId.GetHashCode();
      if (Rotation != 0F) hash ^= Rotation.GetHashCode();
      if (forces_ != null) hash ^= Forces.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Renders the message as JSON text for logs and debugging.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each field is written as a one-byte tag equal to (field number &lt;&lt; 3) | wire type,
    /// followed by the value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (position_ != null) {
        // 10 = (1 << 3) | 2, wire type 2 being length-delimited; WriteMessage writes the
        // sub-message's length prefix and then its bytes.
        output.WriteRawTag(10);
        output.WriteMessage(Position);
      }
      if (Definition != 0) {
        // 16 = (2 << 3) | 0, a varint.
        output.WriteRawTag(16);
        output.WriteUInt32(Definition);
      }
      if (PlayerId != 0) {
        // 24 = (3 << 3) | 0, a varint.
        output.WriteRawTag(24);
        output.WriteUInt32(PlayerId);
      }
      if (Rotation != 0F) {
        // 37 = (4 << 3) | 5, wire type 5 being a fixed 32-bit value, which is how floats are
        // stored.
        output.WriteRawTag(37);
        output.WriteFloat(Rotation);
      }
      if (forces_ != null) {
        // 42 = (5 << 3) | 2, length-delimited.
        output.WriteRawTag(42);
        output.WriteMessage(Forces);
      }
    }

    /// <summary>
    /// Every branch in WriteTo has a matching branch here, and a mismatch gives a wrong length
    /// prefix when this message is nested. Example: Definition = 300 and Rotation = 1.5 with no
    /// sub-messages give (1 + 2) + (1 + 4) = 8 bytes, because 300 needs two varint bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (position_ != null) {
        // The leading 1 is the tag byte; ComputeMessageSize counts the sub-message's length prefix
        // as well as its body.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Position);
      }
      if (Definition != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(Definition);
      }
      if (PlayerId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeUInt32Size(PlayerId);
      }
      if (Rotation != 0F) {
        // Tag byte plus a fixed four-byte float, whatever the value.
        size += 1 + 4;
      }
      if (forces_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Forces);
      }
      return size;
    }

    /// <summary>
    /// Non-default scalars in other overwrite this message's values, and zero scalars leave them
    /// unchanged, so a merge can never reset a field to zero. Sub-messages are merged field by
    /// field rather than replaced.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Entity other) {
      if (other == null) {
        return;
      }
      if (other.position_ != null) {
        if (position_ == null) {
          // An empty target is created first so the merge below has somewhere to write; other's
          // instance is not assigned here.
          Position = new global::Protocol.FloatVec2();
        }
        // FloatVec2.MergeFrom applies the same merge rules one level down.
        Position.MergeFrom(other.Position);
      }
      if (other.Definition != 0) {
        Definition = other.Definition;
      }
      if (other.PlayerId != 0) {
        PlayerId = other.PlayerId;
      }
      if (other.Rotation != 0F) {
        Rotation = other.Rotation;
      }
      if (other.forces_ != null) {
        if (forces_ == null) {
          Forces = new global::Protocol.FloatVec2();
        }
        Forces.MergeFrom(other.Forces);
      }
    }

    /// <summary>
    /// Reads tag/value pairs until ReadTag returns 0, which marks the end of the input or of the
    /// enclosing length-limited sub-message. When a scalar appears twice in the stream the later
    /// value wins; sub-messages merge.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognized tags are skipped and not stored, so re-serializing this message drops
            // them. This includes a known field number arriving with another wire type, since its
            // tag differs.
            input.SkipLastField();
            break;
          case 10: {
            if (position_ == null) {
              Position = new global::Protocol.FloatVec2();
            }
            // ReadMessage merges into the existing instance, so a second Position in the same
            // stream merges into the first.
            input.ReadMessage(position_);
            break;
          }
          case 16: {
            Definition = input.ReadUInt32();
            break;
          }
          case 24: {
            PlayerId = input.ReadUInt32();
            break;
          }
          case 37: {
            Rotation = input.ReadFloat();
            break;
          }
          case 42: {
            if (forces_ == null) {
              Forces = new global::Protocol.FloatVec2();
            }
            // Same merge-into-existing behavior as Position.
            input.ReadMessage(forces_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Message with field numbers 1 to 12 and 14 to 17; a tag for any other number falls to the skip
  /// branch when reading. The existing field-number doc comments name the fields.
  /// </summary>
  public sealed class Definition : pb::IMessage<Definition> {
    private static readonly pb::MessageParser<Definition> _parser = new pb::MessageParser<Definition>(() => new Definition());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Definition> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 8 in ProtocolReflection's message list.
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[8]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Definition() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Definition(Definition other) : this() {
      // Enums, bools and floats copy by value, and strings are immutable, so copying resource_'s
      // reference is enough.
      entityType_ = other.entityType_;
      resource_ = other.resource_;
      collisionType_ = other.collisionType_;
      static_ = other.static_;
      // The sub-message is cloned; a null stays null.
      CollisionDimensions = other.collisionDimensions_ != null ? other.CollisionDimensions.Clone() : null;
      // The copy gets its own list through RepeatedField.Clone. Assigning the readonly field is
      // allowed because this runs in a constructor.
      collisionVerts_ = other.collisionVerts_.Clone();
      persistent_ = other.persistent_;
      autoUpdates_ = other.autoUpdates_;
      trigger_ = other.trigger_;
      forceSetsVelocity_ = other.forceSetsVelocity_;
      isKinematic_ = other.isKinematic_;
      speed_ = other.speed_;
      weight_ = other.weight_;
      friction_ = other.friction_;
      elacticity_ = other.elacticity_;
      serverSideOnly_ = other.serverSideOnly_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Definition Clone() {
      return new Definition(this);
    }

    /// <summary>Field number for the "entity_type" field.</summary>
    public const int EntityTypeFieldNumber = 1;
    /// <summary>
    /// Character is the zero value. It is the default, and it is never written.
    /// </summary>
    private eEntityType entityType_ = eEntityType.Character;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public eEntityType EntityType {
      get { return entityType_; }
      set {
        entityType_ = value;
      }
    }

    /// <summary>Field number for the "resource" field.</summary>
    public const int ResourceFieldNumber = 2;
    /// <summary>
    /// Starts as an empty string, so the Resource.Length checks in the other methods never meet
    /// null.
    /// </summary>
    private string resource_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Resource {
      get { return resource_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, which keeps the never-null rule that
        // WriteTo, CalculateSize and GetHashCode rely on.
        resource_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "collision_type" field.</summary>
    public const int CollisionTypeFieldNumber = 3;
    /// <summary>
    /// None is the default; every method treats it as absent.
    /// </summary>
    private eCollisionType collisionType_ = eCollisionType.None;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public eCollisionType CollisionType {
      get { return collisionType_; }
      set {
        collisionType_ = value;
      }
    }

    /// <summary>Field number for the "static" field.</summary>
    public const int StaticFieldNumber = 4;
    private bool static_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Static {
      get { return static_; }
      set {
        static_ = value;
      }
    }

    /// <summary>Field number for the "collision_dimensions" field.</summary>
    public const int CollisionDimensionsFieldNumber = 5;
    private global::Protocol.FloatVec2 collisionDimensions_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Protocol.FloatVec2 CollisionDimensions {
      get { return collisionDimensions_; }
      set {
        collisionDimensions_ = value;
      }
    }

    /// <summary>Field number for the "collision_verts" field.</summary>
    public const int CollisionVertsFieldNumber = 6;
    /// <summary>
    /// Tag 50 = (6 &lt;&lt; 3) | 2. The codec writes each vertex as its own tagged, length-prefixed
    /// record, because lists of messages are not packed.
    /// </summary>
    private static readonly pb::FieldCodec<global::Protocol.FloatVec2> _repeated_collisionVerts_codec
        = pb::FieldCodec.ForMessage(50, global::Protocol.FloatVec2.Parser);
    /// <summary>
    /// Readonly with no setter, so callers change the list's contents but never replace the list.
    /// The copy constructor and both MergeFrom methods therefore work on this instance.
    /// </summary>
    private readonly pbc::RepeatedField<global::Protocol.FloatVec2> collisionVerts_ = new pbc::RepeatedField<global::Protocol.FloatVec2>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Protocol.FloatVec2> CollisionVerts {
      get { return collisionVerts_; }
    }

    /// <summary>Field number for the "persistent" field.</summary>
    public const int PersistentFieldNumber = 7;
    private bool persistent_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Persistent {
      get { return persistent_; }
      set {
        persistent_ = value;
      }
    }

    /// <summary>Field number for the "auto_updates" field.</summary>
    public const int AutoUpdatesFieldNumber = 8;
    private bool autoUpdates_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool AutoUpdates {
      get { return autoUpdates_; }
      set {
        autoUpdates_ = value;
      }
    }

    /// <summary>Field number for the "trigger" field.</summary>
    public const int TriggerFieldNumber = 9;
    private bool trigger_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Trigger {
      get { return trigger_; }
      set {
        trigger_ = value;
      }
    }

    /// <summary>Field number for the "force_sets_velocity" field.</summary>
    public const int ForceSetsVelocityFieldNumber = 10;
    private bool forceSetsVelocity_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ForceSetsVelocity {
      get { return forceSetsVelocity_; }
      set {
        forceSetsVelocity_ = value;
      }
    }

    /// <summary>Field number for the "is_kinematic" field.</summary>
    public const int IsKinematicFieldNumber = 11;
    private bool isKinematic_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool IsKinematic {
      get { return isKinematic_; }
      set {
        isKinematic_ = value;
      }
    }

    /// <summary>Field number for the "speed" field.</summary>
    public const int SpeedFieldNumber = 12;
    /// <summary>
    /// Zero and negative zero count as the default.
    /// </summary>
    private float speed_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Speed {
      get { return speed_; }
      set {
        speed_ = value;
      }
    }

    /// <summary>Field number for the "weight" field.</summary>
    public const int WeightFieldNumber = 14;
    /// <summary>
    /// Field 14, so the tag is (14 &lt;&lt; 3) | 5 = 117.
    /// </summary>
    private float weight_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Weight {
      get { return weight_; }
      set {
        weight_ = value;
      }
    }

    /// <summary>Field number for the "friction" field.</summary>
    public const int FrictionFieldNumber = 15;
    private float friction_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Friction {
      get { return friction_; }
      set {
        friction_ = value;
      }
    }

    /// <summary>Field number for the "elacticity" field.</summary>
    public const int ElacticityFieldNumber = 16;
    /// <summary>
    /// Field 16 is the first field number above 15, so its tag needs two varint bytes.
    /// </summary>
    private float elacticity_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public float Elacticity {
      get { return elacticity_; }
      set {
        elacticity_ = value;
      }
    }

    /// <summary>Field number for the "server_side_only" field.</summary>
    public const int ServerSideOnlyFieldNumber = 17;
    /// <summary>
    /// Field 17, which also has a two-byte tag.
    /// </summary>
    private bool serverSideOnly_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool ServerSideOnly {
      get { return serverSideOnly_; }
      set {
        serverSideOnly_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Definition);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Definition other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (EntityType != other.EntityType) return false;
      // C# string inequality compares the characters, not the references.
      if (Resource != other.Resource) return false;
      if (CollisionType != other.CollisionType) return false;
      if (Static != other.Static) return false;
      if (!object.Equals(CollisionDimensions, other.CollisionDimensions)) return false;
      // RepeatedField.Equals compares the elements in order, so the same vertices in another order
      // compare unequal.
      if(!collisionVerts_.Equals(other.collisionVerts_)) return false;
      if (Persistent != other.Persistent) return false;
      if (AutoUpdates != other.AutoUpdates) return false;
      if (Trigger != other.Trigger) return false;
      if (ForceSetsVelocity != other.ForceSetsVelocity) return false;
      if (IsKinematic != other.IsKinematic) return false;
      if (Speed != other.Speed) return false;
      if (Weight != other.Weight) return false;
      if (Friction != other.Friction) return false;
      if (Elacticity != other.Elacticity) return false;
      if (ServerSideOnly != other.ServerSideOnly) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // Enum defaults (Character, None) are skipped like other defaults, so the hash agrees with
      // Equals.
      if (EntityType != global::Protocol.eEntityType.Character) hash ^= EntityType.GetHashCode();
      if (Resource.Length != 0) hash ^= Resource.GetHashCode();
      if (CollisionType != global::Protocol.eCollisionType.None) hash ^= CollisionType.GetHashCode();
      if (Static != false) hash ^= Static.GetHashCode();
      if (collisionDimensions_ != null) hash ^= CollisionDimensions.GetHashCode();
      // Mixed in with no default check; equal lists hash alike, empty or not.
      hash ^= collisionVerts_.GetHashCode();
      if (Persistent != false) hash ^= Persistent.GetHashCode();
      if (AutoUpdates != false) hash ^= AutoUpdates.GetHashCode();
      if (Trigger != false) hash ^= Trigger.GetHashCode();
      if (ForceSetsVelocity != false) hash ^= ForceSetsVelocity.GetHashCode();
      if (IsKinematic != false) hash ^= IsKinematic.GetHashCode();
      if (Speed != 0F) hash ^= Speed.GetHashCode();
      if (Weight != 0F) hash ^= Weight.GetHashCode();
      if (Friction != 0F) hash ^= Friction.GetHashCode();
      if (Elacticity != 0F) hash ^= Elacticity.GetHashCode();
      if (ServerSideOnly != false) hash ^= ServerSideOnly.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (EntityType != global::Protocol.eEntityType.Character) {
        // 8 = (1 << 3) | 0. Enums go out as their int value, so a number outside the declared
        // members still round-trips.
        output.WriteRawTag(8);
        output.WriteEnum((int) EntityType);
      }
      if (Resource.Length != 0) {
        // 18 = (2 << 3) | 2; WriteString writes the UTF-8 byte length and then the bytes.
        output.WriteRawTag(18);
        output.WriteString(Resource);
      }
      if (CollisionType != global::Protocol.eCollisionType.None) {
        output.WriteRawTag(24);
        output.WriteEnum((int) CollisionType);
      }
      if (Static != false) {
        // 32 = (4 << 3) | 0; a true bool takes one varint byte.
        output.WriteRawTag(32);
        output.WriteBool(Static);
      }
      if (collisionDimensions_ != null) {
        output.WriteRawTag(42);
        output.WriteMessage(CollisionDimensions);
      }
      // Writes nothing for an empty list and otherwise one tag-50 record per vertex.
      collisionVerts_.WriteTo(output, _repeated_collisionVerts_codec);
      if (Persistent != false) {
        output.WriteRawTag(56);
        output.WriteBool(Persistent);
      }
      if (AutoUpdates != false) {
        output.WriteRawTag(64);
        output.WriteBool(AutoUpdates);
      }
      if (Trigger != false) {
        output.WriteRawTag(72);
        output.WriteBool(Trigger);
      }
      if (ForceSetsVelocity != false) {
        output.WriteRawTag(80);
        output.WriteBool(ForceSetsVelocity);
      }
      if (IsKinematic != false) {
        output.WriteRawTag(88);
        output.WriteBool(IsKinematic);
      }
      if (Speed != 0F) {
        // 101 = (12 << 3) | 5.
        output.WriteRawTag(101);
        output.WriteFloat(Speed);
      }
      if (Weight != 0F) {
        output.WriteRawTag(117);
        output.WriteFloat(Weight);
      }
      if (Friction != 0F) {
        // 125 = (15 << 3) | 5, the largest fixed32 tag that still fits in one byte.
        output.WriteRawTag(125);
        output.WriteFloat(Friction);
      }
      if (Elacticity != 0F) {
        // (16 << 3) | 5 = 133 is above 127, so its varint form is two bytes: 133 with the
        // continuation bit set, then 1.
        output.WriteRawTag(133, 1);
        output.WriteFloat(Elacticity);
      }
      if (ServerSideOnly != false) {
        // (17 << 3) | 0 = 136, written as the two varint bytes 136 and 1.
        output.WriteRawTag(136, 1);
        output.WriteBool(ServerSideOnly);
      }
    }

    /// <summary>
    /// Mirrors WriteTo branch by branch. Example: Static = true, Speed = 2.0 and ServerSideOnly =
    /// true, with everything else at the default, give (1 + 1) + (1 + 4) + (2 + 1) = 10 bytes.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (EntityType != global::Protocol.eEntityType.Character) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) EntityType);
      }
      if (Resource.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Resource);
      }
      if (CollisionType != global::Protocol.eCollisionType.None) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) CollisionType);
      }
      if (Static != false) {
        size += 1 + 1;
      }
      if (collisionDimensions_ != null) {
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(CollisionDimensions);
      }
      // Covers every vertex's tag, length prefix and body, and is zero for an empty list.
      size += collisionVerts_.CalculateSize(_repeated_collisionVerts_codec);
      if (Persistent != false) {
        size += 1 + 1;
      }
      if (AutoUpdates != false) {
        size += 1 + 1;
      }
      if (Trigger != false) {
        size += 1 + 1;
      }
      if (ForceSetsVelocity != false) {
        size += 1 + 1;
      }
      if (IsKinematic != false) {
        size += 1 + 1;
      }
      if (Speed != 0F) {
        size += 1 + 4;
      }
      if (Weight != 0F) {
        size += 1 + 4;
      }
      if (Friction != 0F) {
        size += 1 + 4;
      }
      if (Elacticity != 0F) {
        // Two tag bytes for field 16 plus four float bytes.
        size += 2 + 4;
      }
      if (ServerSideOnly != false) {
        // Two tag bytes for field 17 plus one bool byte.
        size += 2 + 1;
      }
      return size;
    }

    /// <summary>
    /// Same overwrite rule as Entity: a false or zero in other never clears a true or nonzero value
    /// here.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Definition other) {
      if (other == null) {
        return;
      }
      if (other.EntityType != global::Protocol.eEntityType.Character) {
        EntityType = other.EntityType;
      }
      if (other.Resource.Length != 0) {
        Resource = other.Resource;
      }
      if (other.CollisionType != global::Protocol.eCollisionType.None) {
        CollisionType = other.CollisionType;
      }
      if (other.Static != false) {
        Static = other.Static;
      }
      if (other.collisionDimensions_ != null) {
        if (collisionDimensions_ == null) {
          CollisionDimensions = new global::Protocol.FloatVec2();
        }
        CollisionDimensions.MergeFrom(other.CollisionDimensions);
      }
      // Appends other's vertices after this message's own, so merging the same source twice gives
      // each vertex twice.
      collisionVerts_.Add(other.collisionVerts_);
      if (other.Persistent != false) {
        Persistent = other.Persistent;
      }
      if (other.AutoUpdates != false) {
        AutoUpdates = other.AutoUpdates;
      }
      if (other.Trigger != false) {
        Trigger = other.Trigger;
      }
      if (other.ForceSetsVelocity != false) {
        ForceSetsVelocity = other.ForceSetsVelocity;
      }
      if (other.IsKinematic != false) {
        IsKinematic = other.IsKinematic;
      }
      if (other.Speed != 0F) {
        Speed = other.Speed;
      }
      if (other.Weight != 0F) {
        Weight = other.Weight;
      }
      if (other.Friction != 0F) {
        Friction = other.Friction;
      }
      if (other.Elacticity != 0F) {
        Elacticity = other.Elacticity;
      }
      if (other.ServerSideOnly != false) {
        ServerSideOnly = other.ServerSideOnly;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // The int from ReadEnum is cast straight into the enum, so an unknown number is kept
            // as it is rather than rejected.
            entityType_ = (global::Protocol.eEntityType) input.ReadEnum();
            break;
          }
          case 18: {
            // Assigned through the property, so the non-null check still applies.
            Resource = input.ReadString();
            break;
          }
          case 24: {
            collisionType_ = (global::Protocol.eCollisionType) input.ReadEnum();
            break;
          }
          case 32: {
            Static = input.ReadBool();
            break;
          }
          case 42: {
            if (collisionDimensions_ == null) {
              CollisionDimensions = new global::Protocol.FloatVec2();
            }
            // ReadMessage merges into the existing instance, as it does for Entity's sub-messages.
            input.ReadMessage(collisionDimensions_);
            break;
          }
          case 50: {
            // Each tag-50 record carries one vertex, which is appended in stream order.
            collisionVerts_.AddEntriesFrom(input, _repeated_collisionVerts_codec);
            break;
          }
          case 56: {
            Persistent = input.ReadBool();
            break;
          }
          case 64: {
            AutoUpdates = input.ReadBool();
            break;
          }
          case 72: {
            Trigger = input.ReadBool();
            break;
          }
          case 80: {
            ForceSetsVelocity = input.ReadBool();
            break;
          }
          case 88: {
            IsKinematic = input.ReadBool();
            break;
          }
          case 101: {
            Speed = input.ReadFloat();
            break;
          }
          case 117: {
            Weight = input.ReadFloat();
            break;
          }
          case 125: {
            Friction = input.ReadFloat();
            break;
          }
          // ReadTag returns the decoded tag, so the two-byte tag that WriteTo emits arrives here
          // as the single number 133.
          case 133: {
            Elacticity = input.ReadFloat();
            break;
          }
          // Likewise, field 17's tag arrives as 136.
          case 136: {
            ServerSideOnly = input.ReadBool();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Message whose only content is a map field from uint keys to Definition messages.
  /// </summary>
  public sealed class Definitions : pb::IMessage<Definitions> {
    private static readonly pb::MessageParser<Definitions> _parser = new pb::MessageParser<Definitions>(() => new Definitions());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<Definitions> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // Index 9 in ProtocolReflection's message list.
      get { return global::Protocol.ProtocolReflection.Descriptor.MessageTypes[9]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Definitions() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Definitions(Definitions other) : this() {
      // MapField.Clone gives the copy its own map, so adding or removing keys in one leaves the
      // other unchanged.
      definitionMap_ = other.definitionMap_.Clone();
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Definitions Clone() {
      return new Definitions(this);
    }

    /// <summary>Field number for the "DefinitionMap" field.</summary>
    public const int DefinitionMapFieldNumber = 3;
    /// <summary>
    /// The map goes on the wire as field 3, tag 26 = (3 &lt;&lt; 3) | 2, with one length-delimited
    /// record per entry. Inside each record the key uses tag 8 (field 1, varint) and the value uses
    /// tag 18 (field 2, length-delimited).
    /// </summary>
    private static readonly pbc::MapField<uint, global::Protocol.Definition>.Codec _map_definitionMap_codec
        = new pbc::MapField<uint, global::Protocol.Definition>.Codec(pb::FieldCodec.ForUInt32(8), pb::FieldCodec.ForMessage(18, global::Protocol.Definition.Parser), 26);
    /// <summary>
    /// Readonly and exposed only through the getter, so callers add and remove entries on this
    /// instance.
    /// </summary>
    private readonly pbc::MapField<uint, global::Protocol.Definition> definitionMap_ = new pbc::MapField<uint, global::Protocol.Definition>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::MapField<uint, global::Protocol.Definition> DefinitionMap {
      get { return definitionMap_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Definitions);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Definitions other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // MapField equality compares entries by key and value, not by insertion order.
      if (!DefinitionMap.Equals(other.DefinitionMap)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // XOR with a seed of 1; an empty map still contributes its own hash.
      hash ^= DefinitionMap.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Writes one tag-26 record per entry and nothing for an empty map.
      definitionMap_.WriteTo(output, _map_definitionMap_codec);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      size += definitionMap_.CalculateSize(_map_definitionMap_codec);
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Definitions other) {
      if (other == null) {
        return;
      }
      // Copies other's entries into this map through MapField.Add.
      definitionMap_.Add(other.definitionMap_);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 26: {
            // Reads one entry per tag-26 record, so a whole map arrives as a run of these records.
            definitionMap_.AddEntriesFrom(input, _map_definitionMap_codec);
            break;
          }
        }
      }
    }
  }
}
