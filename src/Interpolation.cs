/*
 * Builds easing curves from (0,0) to (1,1) out of quadratic pieces. getPower2ABC solves each piece
 * from two points and the slope at the second. The two- and three-phase classes chain pieces so
 * each meets the next at the same point with the same slope. The getPhasePower2 factories turn
 * durations into join positions and return the piece-selecting interFun as a delegate. init must
 * run before interFun, which otherwise returns 0 or throws on unset pieces.
 */
using UnityEngine;

public class Interpolation
{
	public delegate float InterFun(float progress);

	public class Power2
	{
		private float a;

		private float b;

		private float c;

		public Power2()
		{
		}

		public void init(Vector2 point1, Vector2 point2, float point2Tan)
		{
			Interpolation.getPower2ABC(point1, point2, point2Tan, out a, out b, out c);
		}

		public float interFun(float progress)
		{
			return a * progress * progress + b * progress + c;
		}
	}

	public class TwoPhasePower2
	{
		private Interpolation.Power2 run1;

		private Interpolation.Power2 run2;

		private float xRun1Run2;

		public TwoPhasePower2()
		{
		}

		/// <summary>
		/// Both pieces meet at (x, x) with slope joinTan. For example, x 0.5 and joinTan 2 give 2p²
		/// before the join and -2p²+4p-1 after it, both 0.5 with slope 2 at p 0.5.
		/// </summary>
		public void init(float xRun1Run2, float joinTan)
		{
			this.run1 = new Interpolation.Power2();
			this.run1.init(new Vector2(0f, 0f), new Vector2(xRun1Run2, xRun1Run2), joinTan);
			this.run2 = new Interpolation.Power2();
			this.run2.init(new Vector2(1f, 1f), new Vector2(xRun1Run2, xRun1Run2), joinTan);
			this.xRun1Run2 = xRun1Run2;
		}

		public float interFun(float progress)
		{
			if (progress < xRun1Run2)
			{
				return run1.interFun(progress);
			}
			return run2.interFun(progress);
		}
	}

	public class TriPhasePower2
	{
		private Interpolation.Power2 start;

		private float xStartRun1;

		private Interpolation.Power2 run1;

		private float xRun1Run2;

		private Interpolation.Power2 run2;

		public TriPhasePower2()
		{
		}

		public void init(Vector2 startEnd, float xRun1Run2)
		{
			this.xStartRun1 = startEnd.x;
			this.xRun1Run2 = xRun1Run2;
			float angleFromOrigin = Mathf.Atan2(startEnd.y, startEnd.x);
			float angleToEnd = Mathf.Atan2(1f - startEnd.y, 1f - startEnd.x);
			// The slope at startEnd is the tangent of the mean of the angles of the chord from the
			// origin and the chord to (1,1).
			float startEndTan = Mathf.Tan((angleFromOrigin + angleToEnd) / 2f);
			this.start = new Interpolation.Power2();
			this.start.init(new Vector2(0f, 0f), startEnd, startEndTan);
			Vector2 joinPoint = Vector2.zero;
			joinPoint.x = xRun1Run2;
			// The join point lies on the straight line from startEnd to (1,1), at x equal to
			// xRun1Run2.
			joinPoint.y = (1f - startEnd.y) / (1f - startEnd.x) * (xRun1Run2 - startEnd.x) + startEnd.y;
			this.run1 = new Interpolation.Power2();
			this.run1.init(joinPoint, startEnd, startEndTan);
			float run1A = 0f;
			float run1B = 0f;
			float run1C = 0f;
			Interpolation.getPower2ABC(joinPoint, startEnd, startEndTan, out run1A, out run1B, out run1C);
			// run1's slope at the join, 2ax+b, becomes the slope run2 must match there, so the
			// curve stays smooth at both joins.
			float point2Tan = 2f * run1A * joinPoint.x + run1B;
			this.run2 = new Interpolation.Power2();
			this.run2.init(new Vector2(1f, 1f), joinPoint, point2Tan);
		}

		public float interFun(float progress)
		{
			if (progress < xStartRun1)
			{
				return start.interFun(progress);
			}
			if (progress < xRun1Run2)
			{
				return run1.interFun(progress);
			}
			return run2.interFun(progress);
		}
	}

	public Interpolation()
	{
	}

	public static float power2(float progress)
	{
		return progress * progress;
	}

	public static Interpolation.InterFun getPhasePower2(float run1Time, float run2Time, float joinTan)
	{
		// For example, run times 1 and 3 put the join at 0.25.
		float xRun1Run2 = run1Time / (run1Time + run2Time);
		return Interpolation.getPhasePower2(xRun1Run2, joinTan);
	}

	public static Interpolation.InterFun getPhasePower2(float xRun1Run2, float joinTan)
	{
		xRun1Run2 = Mathf.Clamp01(xRun1Run2);
		// A join at 0 or 1 would give both points of a piece the same x and divide by zero, so one
		// curve through (0,0) and (1,1) is used instead.
		if (MathU.fEqual(xRun1Run2, 0f) || MathU.fEqual(xRun1Run2, 1f))
		{
			Interpolation.Power2 power = new Interpolation.Power2();
			power.init(new Vector2(0f, 0f), new Vector2(1f, 1f), joinTan);
			return new Interpolation.InterFun(power.interFun);
		}
		Interpolation.TwoPhasePower2 twoPhasePower = new Interpolation.TwoPhasePower2();
		twoPhasePower.init(xRun1Run2, joinTan);
		return new Interpolation.InterFun(twoPhasePower.interFun);
	}

	public static Interpolation.InterFun getPhasePower2(float idleTime, float run1Time, float run2Time, float idleMovePercent)
	{
		Vector2 startEnd = default(Vector2);
		float totalTime = idleTime + run1Time + run2Time;
		// For example, idle 1, run1 1 and run2 2 give startEnd.x 0.25 and a join at 0.5.
		startEnd.x = idleTime / totalTime;
		startEnd.y = idleMovePercent;
		float xRun1Run2 = (idleTime + run1Time) / totalTime;
		Interpolation.TriPhasePower2 triPhasePower = new Interpolation.TriPhasePower2();
		triPhasePower.init(startEnd, xRun1Run2);
		return new Interpolation.InterFun(triPhasePower.interFun);
	}

	/// <summary>
	/// Finds y = ax²+bx+c through p1 and p2 with slope point2Tan at p2. For example, (0,0), (1,1)
	/// and slope 2 give a 1, b 0 and c 0, so y = x².
	/// </summary>
	public static void getPower2ABC(Vector2 p1, Vector2 p2, float point2Tan, out float a, out float b, out float c)
	{
		float x = p1.x;
		float y = p1.y;
		float x2 = p2.x;
		float y2 = p2.y;
		float dy = y - y2;
		float dx = x - x2;
		a = dy / (dx * dx) - point2Tan / dx;
		b = point2Tan - 2f * a * x2;
		c = y - a * x * x - b * x;
	}
}
