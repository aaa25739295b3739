/*
 * Keeps a static table of protocol definitions keyed by entity type id. registerDefinitions builds
 * the full set with CreateDefinition, one call per entity type, and each call stores its
 * definition in the map of the Definitions message passed in. Initialize builds that set on first
 * use, caches it, and copies its map into a dictionary that Get reads, so Get finds nothing until
 * Initialize has run. Both Get overloads use the same uint key, and the enum overload casts its
 * value to get it.
 */
using System.Collections.Generic;
using Protocol;
using Google.Protobuf.Collections;

public class DefinitionManager
{
	public static void Initialize()
	{
		// Registration runs once; later Initialize calls reuse the cached set and only rebuild the
		// lookup.
		if(m_RegisteredDefinitions == null)
		{
			m_RegisteredDefinitions = registerDefinitions();
		}

		// Cleared first so the lookup holds exactly the registered entries and nothing left from
		// earlier contents.
		m_Definitions.Clear();
		foreach(var pair in m_RegisteredDefinitions.DefinitionMap)
		{
			m_Definitions[pair.Key] = pair.Value;
		}
	}

	public static Definition Get(eEntityType entity_type)
	{
		return Get((uint)entity_type);
	}

	public static Definition Get(uint id)
	{
		Definition definition = null;
		// TryGetValue leaves definition null for an unknown id, so callers get null rather than an
		// exception.
		m_Definitions.TryGetValue(id, out definition);
		return definition;
	}

	private static Dictionary<uint, Definition> m_Definitions = new Dictionary<uint, Definition>();

	private static Definitions m_RegisteredDefinitions = null;


	/// <summary>
	/// Every option except the target set, entity type and resource is optional. The defaults are
	/// false, zero, no collision type, and null dimensions and verts. The new definition is stored
	/// under its entity type and also returned, so a later call for the same type replaces it.
	/// </summary>
	public static Definition CreateDefinition(Definitions definitions,
	                                          eEntityType EntityType, string Resource, 
                                              bool Static = false, bool IsKinematic = false, bool AutoUpdates = false, bool Persistent = false, bool ServerSideOnly = false,
	                                          bool Trigger = false, bool ForceSetsVelocity = false,
	                                          float Friction = 0.0f, float Weight = 0.0f, float Speed = 0.0f, float Elacticity = 0.0f,
	                                          eCollisionType CollisionType = eCollisionType.None, FloatVec2 CollisionDimensions = null, RepeatedField<FloatVec2> CollisionVerts = null)
	{
		Definition definition = new Definition();

		//Bools
		definition.AutoUpdates = AutoUpdates;
		definition.ForceSetsVelocity = ForceSetsVelocity;
		definition.IsKinematic = IsKinematic;
		definition.Persistent = Persistent;
		definition.ServerSideOnly = ServerSideOnly;
		definition.Static = Static;
		definition.Trigger = Trigger;

		//Enums
		definition.CollisionType = CollisionType;
		definition.EntityType = EntityType;

		//Floats
		definition.Elacticity = Elacticity;
		definition.Friction = Friction;
		definition.Speed = Speed;
		definition.Weight = Weight;

		//Objects
		definition.CollisionDimensions = CollisionDimensions;
		// A repeated protobuf field cannot be assigned, so the given vertices are appended to the
		// definition's own list; null means none.
		if(CollisionVerts != null)
		{
			definition.CollisionVerts.Add(CollisionVerts);
		}
		
		//Strings
		definition.Resource = Resource;

		// The key is the entity type as uint, the same key Get(eEntityType) uses.
		definitions.DefinitionMap[(uint)EntityType] = definition;

		return definition;
	}

	/// <summary>
	/// Shorthand for the collision dimension arguments in registerDefinitions.
	/// </summary>
	public static Protocol.FloatVec2 Vec2(float x, float y)
	{
		return new FloatVec2(){X = x, Y = y};
	}

	/// <summary>
	/// Entity reads CollisionDimensions.X as the circle radius, so the circle entries below give
	/// only X, while box entries give both sides. Entity also builds no physics body for
	/// definitions with Trigger set, which covers every entry here except the character and the
	/// ball.
	/// </summary>
	public static Definitions registerDefinitions()
	{
		Definitions definitions = new Definitions();
		// The player character is a kinematic circle of radius 0.5 with speed 3.8, and
		// UpdatPlayereState in Entity reads that speed as its base move speed.
		CreateDefinition(definitions, eEntityType.Character,	"Player",			Static : false,	IsKinematic : true,		AutoUpdates : true,		Persistent : false, ServerSideOnly : false, Trigger : false, ForceSetsVelocity : false,		Friction : 0.05f,	Weight : 1.0f,	Speed : 3.8f,	Elacticity : 1.0f,	CollisionType : eCollisionType.Circle,	CollisionDimensions:Vec2(0.5f,0.0f)		);
		// The only entry that is neither static nor kinematic: weight 0.5, radius 1 and elasticity
		// 2.25.
		CreateDefinition(definitions, eEntityType.Ball,			"Ball",				Static : false,	IsKinematic : false,	AutoUpdates : true,		Persistent : false, ServerSideOnly : false, Trigger : false, ForceSetsVelocity : false,		Friction : 0.0425f,	Weight : 0.5f,	Speed : 1.0f,	Elacticity : 2.25f,	CollisionType : eCollisionType.Circle,	CollisionDimensions:Vec2(1.0f,0.0f)		);
		//PowerUp
		CreateDefinition(definitions, eEntityType.Powerup,		"PowerUp",			Static : true,	IsKinematic : false,	AutoUpdates : false,	Persistent : false, ServerSideOnly : false, Trigger : true,	ForceSetsVelocity : false,		Friction : 0.0f,	Weight : 0.0f,	Speed : 0.0f,	Elacticity : 0.0f,	CollisionType : eCollisionType.Circle,	CollisionDimensions:Vec2(0.250f,0.0f)	);
		//Spawns
		CreateDefinition(definitions, eEntityType.RedSpawn,		"RedSpawn",			Static : true,	IsKinematic : false,	AutoUpdates : false,	Persistent : true,  ServerSideOnly : true,	Trigger : true,	ForceSetsVelocity : false,		Friction : 0.0f,	Weight : 0.0f,	Speed : 0.0f,	Elacticity : 0.0f,	CollisionType : eCollisionType.Circle,	CollisionDimensions:Vec2(0.25f,0.0f)	);
		// The team spawn markers share one shape: static, persistent triggers of radius 0.25,
		// flagged ServerSideOnly.
		CreateDefinition(definitions, eEntityType.BlueSpawn,	"BlueSpawn",		Static : true,	IsKinematic : false,	AutoUpdates : false,	Persistent : true,  ServerSideOnly : true,	Trigger : true,	ForceSetsVelocity : false,		Friction : 0.0f,	Weight : 0.0f,	Speed : 0.0f,	Elacticity : 0.0f,	CollisionType : eCollisionType.Circle,	CollisionDimensions:Vec2(0.25f,0.0f)	);
		CreateDefinition(definitions, eEntityType.RedExtraSpawn,"RedExtraSpawn",	Static : true,	IsKinematic : false,	AutoUpdates : false,	Persistent : true,  ServerSideOnly : true,	Trigger : true,	ForceSetsVelocity : false,		Friction : 0.0f,	Weight : 0.0f,	Speed : 0.0f,	Elacticity : 0.0f,	CollisionType : eCollisionType.Circle,	CollisionDimensions:Vec2(0.25f,0.0f)	);
		CreateDefinition(definitions, eEntityType.BlueExtraSpawn,"BlueExtraSpawn",	Static : true,	IsKinematic : false,	AutoUpdates : false,	Persistent : true,  ServerSideOnly : true,	Trigger : true,	ForceSetsVelocity : false,		Friction : 0.0f,	Weight : 0.0f,	Speed : 0.0f,	Elacticity : 0.0f,	CollisionType : eCollisionType.Circle,	CollisionDimensions:Vec2(0.25f,0.0f)	);
		CreateDefinition(definitions, eEntityType.RedSidelineSpawn,"RedSidelineSpawn",	Static : true,	IsKinematic : false,	AutoUpdates : false,	Persistent : true,  ServerSideOnly : true,	Trigger : true,	ForceSetsVelocity : false,		Friction : 0.0f,	Weight : 0.0f,	Speed : 0.0f,	Elacticity : 0.0f,	CollisionType : eCollisionType.Circle,	CollisionDimensions:Vec2(0.25f,0.0f)	);
		CreateDefinition(definitions, eEntityType.BlueSidelineSpawn,"BlueSidelineSpawn",	Static : true,	IsKinematic : false,	AutoUpdates : false,	Persistent : true,  ServerSideOnly : true,	Trigger : true,	ForceSetsVelocity : false,		Friction : 0.0f,	Weight : 0.0f,	Speed : 0.0f,	Elacticity : 0.0f,	CollisionType : eCollisionType.Circle,	CollisionDimensions:Vec2(0.25f,0.0f)	);
		// Nets are 9 by 6 boxes.
		CreateDefinition(definitions, eEntityType.BlueNet,		"BlueNet",			Static : true,	IsKinematic : false,	AutoUpdates : false,	Persistent : true,  ServerSideOnly : true,	Trigger : true,	ForceSetsVelocity : false,		Friction : 0.0f,	Weight : 0.0f,	Speed : 0.0f,	Elacticity : 0.0f,	CollisionType : eCollisionType.Box,	CollisionDimensions:Vec2(9.0f,6.0f)	);
		CreateDefinition(definitions, eEntityType.BallSpawn,	"BallSpawn",		Static : true,	IsKinematic : false,	AutoUpdates : false,	Persistent : true,  ServerSideOnly : true,	Trigger : true,	ForceSetsVelocity : false,		Friction : 0.0f,	Weight : 0.0f,	Speed : 0.0f,	Elacticity : 0.0f,	CollisionType : eCollisionType.Circle,	CollisionDimensions:Vec2(0.25f,0.0f)	);
		// Unlike the other spawn markers, the power-up spawn is not flagged ServerSideOnly.
		CreateDefinition(definitions, eEntityType.PuSpawn,		"PowerUpSpawn",		Static : true,	IsKinematic : false,	AutoUpdates : false,	Persistent : true,	ServerSideOnly : false,	Trigger : true,	ForceSetsVelocity : false,		Friction : 0.0f,	Weight : 0.0f,	Speed : 0.0f,	Elacticity : 0.0f,	CollisionType : eCollisionType.Circle,	CollisionDimensions:Vec2(0.25f,0.0f)	);
		CreateDefinition(definitions, eEntityType.RedNet,		"RedNet",			Static : true,	IsKinematic : false,	AutoUpdates : false,	Persistent : true,  ServerSideOnly : true,	Trigger : true,	ForceSetsVelocity : false,		Friction : 0.0f,	Weight : 0.0f,	Speed : 0.0f,	Elacticity : 0.0f,	CollisionType : eCollisionType.Box,	CollisionDimensions:Vec2(9.0f,6.0f)	);
		// The out-of-bounds region is the largest box, 100 by 10.
		CreateDefinition(definitions, eEntityType.Outofbounds,	"OutOfBounds",		Static : true,	IsKinematic : false,	AutoUpdates : false,	Persistent : true,  ServerSideOnly : true,	Trigger : true,	ForceSetsVelocity : false,		Friction : 0.0f,	Weight : 0.0f,	Speed : 0.0f,	Elacticity : 0.0f,	CollisionType : eCollisionType.Box,	CollisionDimensions:Vec2(100.0f,10.0f)	);

		return definitions;
	}
}
