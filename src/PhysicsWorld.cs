/*
 * Builds a Chipmunk physics space whose static body carries a closed outline of thin segment
 * walls, and steps it once per rendered frame. Start builds the space before registering the
 * component with LevelSingleton, so code that reaches it through m_PhysicsWorld finds the walls
 * already in place. InitializePhysics is public and can run again: it reuses an existing space
 * after passing it to Clear, then adds the same walls.
 */
using UnityEngine;
using ChipmunkSharp;

public class PhysicsWorld : MonoBehaviour {
	
	/// <summary>
	/// Null until InitializePhysics runs; Update relies on Start having created it, and Unity runs
	/// Start before the first Update.
	/// </summary>
	[HideInInspector] public cpSpace m_PhysicsSpace;
	private cpBody m_StaticWorld;
	
	private float m_TimeSinceLastUpdate;
	private float update_rate = 0.1f; // 10 hz
	
	// Use this for initialization
	public void Start () 
	{
        InitializePhysics();
		LevelSingleton.instance.m_PhysicsWorld = this;
	}
	
	// Update is called once per frame
	public void Update () 
	{
		// Advances the simulation by the frame's variable duration, so the step size follows the
		// frame rate rather than a fixed interval.
		m_PhysicsSpace.Step(Time.deltaTime);
	}

	private void Clear()
	{
		if (m_PhysicsSpace != null)
		{
			m_PhysicsSpace.Clear();
		}
	}
	
	public void InitializePhysics() 
	{
        Clear();
		if (m_PhysicsSpace == null)
		{
			m_PhysicsSpace = new cpSpace();
		}
		
		// Chipmunk damping is the fraction of velocity a body keeps per second, so 0.4 removes 60%
		// of a free body's speed each second.
		m_PhysicsSpace.SetDamping(0.4f);
		
		// The walls hang off the space's built-in static body, so they never move.
		m_StaticWorld = m_PhysicsSpace.GetStaticBody();
		m_PhysicsSpace.AddBody(m_StaticWorld);
		// Every wall uses this rounding radius, making each wall 0.2 units thick.
		float radius = 0.100000f;
		// The 22 segments are joined end to end and the last one ends at this first start point
		// (30.17, 30.69), so the outline is closed; the long sides at x = -15.3 and x ≈ 30.18 are
		// each split into four pieces.
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(30.170000f, 30.690001f), new cpVect(24.200001f, 36.490002f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(24.200001f, 36.490002f), new cpVect(12.410000f, 36.490002f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(12.410000f, 36.490002f), new cpVect(11.820000f, 42.680000f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(11.820000f, 42.680000f), new cpVect(3.180000f, 42.680000f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(3.180000f, 42.680000f), new cpVect(2.570000f, 36.490002f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(2.570000f, 36.490002f), new cpVect(-9.184000f, 36.490002f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(-9.184000f, 36.490002f), new cpVect(-15.300000f, 30.500000f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(-15.300000f, 30.500000f), new cpVect(-15.300000f, 20.000000f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(-15.300000f, 20.000000f), new cpVect(-15.300000f, 7.500000f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(-15.300000f, 7.500000f), new cpVect(-15.300000f, -5.000000f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(-15.300000f, -5.000000f), new cpVect(-15.300000f, -15.543000f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(-15.300000f, -15.543000f), new cpVect(-9.204000f, -21.540001f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(-9.204000f, -21.540001f), new cpVect(2.660000f, -21.540001f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(2.660000f, -21.540001f), new cpVect(3.100000f, -27.809999f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(3.100000f, -27.809999f), new cpVect(11.830000f, -27.809999f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(11.830000f, -27.809999f), new cpVect(12.420000f, -21.540001f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(12.420000f, -21.540001f), new cpVect(24.170000f, -21.540001f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(24.170000f, -21.540001f), new cpVect(30.170000f, -15.533000f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(30.170000f, -15.533000f), new cpVect(30.180000f, -5.000000f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(30.180000f, -5.000000f), new cpVect(30.180000f, 7.500000f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(30.180000f, 7.500000f), new cpVect(30.180000f, 20.000000f), radius));
		m_PhysicsSpace.AddShape(new cpSegmentShape(m_StaticWorld, new cpVect(30.180000f, 20.000000f), new cpVect(30.170000f, 30.690001f), radius));
	}
}
