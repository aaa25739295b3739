// Replacement for the ChipmunkSharp physics library: bodies, circle and segment shapes, a space that steps and resolves contacts.
using System;
using System.Collections.Generic;

namespace ChipmunkSharp
{
	public struct cpVect
	{
		public float x, y;
		public static readonly cpVect Zero = new cpVect(0, 0);
		public cpVect(float x, float y) { this.x = x; this.y = y; }
		public static cpVect operator +(cpVect a, cpVect b) { return new cpVect(a.x + b.x, a.y + b.y); }
		public static cpVect operator -(cpVect a, cpVect b) { return new cpVect(a.x - b.x, a.y - b.y); }
		public static cpVect operator *(cpVect a, float s) { return new cpVect(a.x * s, a.y * s); }
		public float Dot(cpVect b) { return x * b.x + y * b.y; }
	}

	public enum cpBodyType { DYNAMIC, STATIC }

	public class cpBody
	{
		internal cpBodyType type;
		internal float mass, angle;
		internal cpVect p, v, f;

		/// <summary>
		/// This stub ignores the moment, and Step never changes a body's angle. Bodies therefore
		/// never spin from contacts, unlike Chipmunk, which uses the moment to turn bodies.
		/// </summary>
		public static cpBody New(float mass, float moment) { return new cpBody { type = cpBodyType.DYNAMIC, mass = mass }; }
		public static cpBody NewStatic() { return new cpBody { type = cpBodyType.STATIC }; }

		public void SetBodyType(cpBodyType t) { type = t; }
		public void SetPosition(cpVect pos) { p = pos; }
		public cpVect GetPosition() { return p; }
		public void SetAngle(float a) { angle = a; }
		public float GetAngle() { return angle; }
		public void SetMass(float m) { mass = m; }
		public void SetVelocity(cpVect vel) { v = vel; }
		public cpVect GetVelocity() { return v; }
		public void SetForce(cpVect force) { f = force; }

		// 0 for static bodies: they never move
		internal float InvMass { get { return type == cpBodyType.STATIC || mass <= 0 ? 0 : 1 / mass; } }

		internal cpVect World(cpVect local)
		{
			float c = MathF.Cos(angle), s = MathF.Sin(angle);
			return p + new cpVect(c * local.x - s * local.y, s * local.x + c * local.y);
		}
	}

	public class cpShape
	{
		internal cpBody body;
		internal float radius, friction, elasticity;
		internal bool sensor;

		public void SetFriction(float u) { friction = u; }
		public void SetElasticity(float e) { elasticity = e; }
		public void SetSensor(bool s) { sensor = s; }
	}

	public class cpCircleShape : cpShape
	{
		internal cpVect offset;
		public cpCircleShape(cpBody body, float radius, cpVect offset) { this.body = body; this.radius = radius; this.offset = offset; }
	}

	public class cpSegmentShape : cpShape
	{
		internal cpVect a, b;
		public cpSegmentShape(cpBody body, cpVect a, cpVect b, float radius) { this.body = body; this.a = a; this.b = b; this.radius = radius; }
	}

	public class cpSpace
	{
		List<cpBody> m_Bodies = new List<cpBody>();
		List<cpShape> m_Shapes = new List<cpShape>();
		cpBody m_StaticBody = cpBody.NewStatic();
		float m_Damping = 1;

		// Like Chipmunk, a body already in the space is refused
		public void AddBody(cpBody body) { if (m_Bodies.Contains(body)) throw new InvalidOperationException("body already added"); m_Bodies.Add(body); }
		public void RemoveBody(cpBody body) { m_Bodies.Remove(body); }
		public void AddShape(cpShape shape) { m_Shapes.Add(shape); }
		public void RemoveShape(cpShape shape) { m_Shapes.Remove(shape); }
		public void Clear() { m_Bodies.Clear(); m_Shapes.Clear(); }
		public void SetDamping(float damping) { m_Damping = damping; }
		public cpBody GetStaticBody() { return m_StaticBody; }

		public void Step(float dt)
		{
			// Damping is the fraction of velocity a body keeps per second
			float keep = MathF.Pow(m_Damping, dt);
			foreach (cpBody b in m_Bodies)
			{
				if (b.InvMass == 0) continue;
				b.v = (b.v + b.f * (b.InvMass * dt)) * keep;
				b.p = b.p + b.v * dt;
			}
			for (int i = 0; i < m_Shapes.Count; i++)
				for (int j = i + 1; j < m_Shapes.Count; j++)
				{
					cpShape s1 = m_Shapes[i], s2 = m_Shapes[j];
					if (s1.sensor || s2.sensor || s1.body == s2.body || s1.body.InvMass + s2.body.InvMass == 0) continue;
					// In this stub two segment shapes never collide, unlike Chipmunk, which also
					// resolves segment-to-segment contacts.
					if (s1 is cpCircleShape c1)
					{
						if (s2 is cpCircleShape c2) Collide(c1, c2.body.World(c2.offset), c2);
						else Collide(c1, Closest((cpSegmentShape)s2, c1.body.World(c1.offset)), s2);
					}
					else if (s2 is cpCircleShape c3) Collide(c3, Closest((cpSegmentShape)s1, c3.body.World(c3.offset)), s1);
				}
		}

		// The point of the segment nearest to c, in world space
		static cpVect Closest(cpSegmentShape s, cpVect c)
		{
			cpVect a = s.body.World(s.a), ab = s.body.World(s.b) - a;
			float len2 = ab.Dot(ab);
			float t = len2 > 0 ? Math.Clamp((c - a).Dot(ab) / len2, 0, 1) : 0;
			return a + ab * t;
		}

		// Circle a against the point q of shape b (q is the centre of a circle or the nearest point of a segment)
		static void Collide(cpCircleShape a, cpVect q, cpShape b)
		{
			cpVect d = q - a.body.World(a.offset);
			float dist = MathF.Sqrt(d.Dot(d)), pen = a.radius + b.radius - dist;
			if (pen <= 0) return;
			cpVect n = dist > 0 ? d * (1 / dist) : new cpVect(0, 1);
			cpBody ba = a.body, bb = b.body;
			float ia = ba.InvMass, ib = bb.InvMass, sum = ia + ib;
			// Pushed apart along the normal
			ba.p = ba.p - n * (pen * ia / sum);
			bb.p = bb.p + n * (pen * ib / sum);
			cpVect rel = bb.v - ba.v;
			float vn = rel.Dot(n);
			if (vn >= 0) return;
			// Normal velocity reflected by the combined elasticity, tangential reduced by friction
			float jn = -(1 + a.elasticity * b.elasticity) * vn / sum;
			cpVect tan = new cpVect(-n.y, n.x);
			float jtMax = a.friction * b.friction * jn;
			float jt = Math.Clamp(-rel.Dot(tan) / sum, -jtMax, jtMax);
			cpVect imp = n * jn + tan * jt;
			ba.v = ba.v - imp * ia;
			bb.v = bb.v + imp * ib;
		}
	}
}
