/*
 * Checks the ball's launch maths without a scene. Velocities from VolleyBall are fed to a
 * PosVelSim built with null, which is reset to a start, moved forward by time or to a coordinate,
 * and read back. Interpolation's curves are sampled at their ends, at their joins and just either
 * side of them. The class uses none of the fixture's statics, so it does not derive from GameTest.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The ball's planned flights (VolleyBall's launch velocities), the forecast that follows them
/// (PosVelSim) and the curves runs are timed by (Interpolation).
/// </summary>
public class FlightTests
{
	/// <summary>
	/// Number of decimal places used by the float equality checks.
	/// </summary>
	const int Digits = 3;

	[Fact]
	public void FlyVelReachesItsHeightHalfwayAndLandsAtTheDistance()
	{
		const float height = 4f, disX = -3f, disZ = -12f;
		Vector3 vel = VolleyBall.getFlyVel(height, disX, disZ);
		// A flight that peaks at height at its midpoint lasts T, where height = g(T/2)^2/2, so T =
		// sqrt(8 × height / g). ACCEL is negated because it points down.
		float flightTime = Mathf.Sqrt(height * 8 / -Consts.ACCEL);
		var sim = new PosVelSim(null);

		sim.reset(Vector3.zero, vel, 0);
		sim.pushTime(flightTime / 2);
		Assert.Equal(height, sim.getPos().y, Digits);
		Assert.Equal(0f, sim.getVel().y, Digits);

		// setY(0) moves the sim on to the landing and reports that the height was reached.
		Assert.True(sim.setY(0));
		Assert.Equal(flightTime, sim.getTime(), Digits);
		Assert.Equal(disX, sim.getPos().x, Digits);
		Assert.Equal(disZ, sim.getPos().z, Digits);
	}

	[Fact]
	public void FlyVelOverNetCrossesTheNetAtTheHeightAndLandsAtClickHeight()
	{
		const float clickZ = 6f, heightOverNet = 1.5f, deltaX = 1f, deltaZ = -12f;
		Vector3 vel = VolleyBall.getFlyVelOverNet(clickZ, heightOverNet, deltaX, deltaZ);
		var sim = new PosVelSim(null);
		sim.reset(new Vector3(0, 0, clickZ), vel, 0);

		// The start is at clickZ, so moving to z 0 puts the ball over the net. The landing is at
		// clickZ + deltaZ, here 6 − 12 = -6.
		sim.pushZ(0);
		Assert.Equal(heightOverNet, sim.getPos().y, Digits);

		sim.pushZ(clickZ + deltaZ);
		Assert.Equal(0f, sim.getPos().y, Digits);
		Assert.Equal(deltaX, sim.getPos().x, Digits);
	}

	[Fact]
	public void SimLeavesItsStateAloneForTargetsItCannotReach()
	{
		var sim = new PosVelSim(null);
		var start = new Vector3(1, 2, 3);
		sim.reset(start, new Vector3(1, 5, -2), 0.5f);

		// Each target lies behind the motion or above the peak: z falls from 3 at 2 per second, x
		// rises from 1, and y 10 is out of reach. None of these calls may change the position or
		// the time.
		sim.pushZ(5);
		sim.pushX(0);
		Assert.False(sim.setY(10));

		Assert.Equal(start, sim.getPos());
		Assert.Equal(0.5f, sim.getTime());
	}

	[Fact]
	public void SetYPicksTheRisingOrTheFallingCrossing()
	{
		var sim = new PosVelSim(null);
		var vel = new Vector3(0, 9.8f, 0);

		// Under a pull of 9.8, y = 9.8t − 4.9t² meets 3.675 at t 0.5 on the way up and at 1.5 on
		// the way down. The flag picks which crossing is used.
		sim.reset(Vector3.zero, vel, 0);
		Assert.True(sim.setY(3.675f, false));
		Assert.Equal(0.5f, sim.getTime(), Digits);
		Assert.True(sim.getVel().y > 0);

		sim.reset(Vector3.zero, vel, 0);
		Assert.True(sim.setY(3.675f, true));
		Assert.Equal(1.5f, sim.getTime(), Digits);
		Assert.True(sim.getVel().y < 0);
	}

	[Theory]
	[InlineData(0.25f, 2f)]
	[InlineData(0f, 1.5f)]
	public void TwoPhaseCurveRunsFromZeroToOneThroughTheJoin(float join, float joinTan)
	{
		Interpolation.InterFun curve = Interpolation.getPhasePower2(join, joinTan);

		// The curve must run from 0 to 1 and pass through (join, join). At an inner join it must
		// also have the same slope, joinTan, from the left and from the right, measured over a
		// step of 0.0001 to one decimal.
		Assert.Equal(0f, curve(0), Digits);
		Assert.Equal(1f, curve(1), Digits);
		Assert.Equal(join, curve(join), Digits);
		// With join 0 the left difference would sample below 0, so the slope check only runs for
		// an inner join.
		if (join > 0 && join < 1)
		{
			const float step = 0.0001f;
			Assert.Equal(joinTan, (curve(join) - curve(join - step)) / step, 1);
			Assert.Equal(joinTan, (curve(join + step) - curve(join)) / step, 1);
		}
	}

	[Fact]
	public void RunTimesSetTheJoinAsAShareOfTheWhole()
	{
		// Runs of 1 and 3 put the join at 1 / (1 + 3) = 0.25 of the whole, and there the curve
		// equals its x.
		Interpolation.InterFun curve = Interpolation.getPhasePower2(1f, 3f, 2f);

		Assert.Equal(0.25f, curve(0.25f), Digits);
		Assert.Equal(1f, curve(1), Digits);
	}

	[Fact]
	public void ThreePhaseCurveIdlesThenRunsSmoothlyToTheEnd()
	{
		// Idle 1, run1 1, run2 2: the idle phase ends at x 0.25, having moved 0.1.
		Interpolation.InterFun curve = Interpolation.getPhasePower2(1f, 1f, 2f, 0.1f);

		Assert.Equal(0f, curve(0), Digits);
		Assert.Equal(0.1f, curve(0.25f), Digits);
		Assert.Equal(1f, curve(1), Digits);
		// Equal left and right differences at 0.25 and at 0.5, where 0.5 = (1 + 1) / 4, mean there
		// is no kink where idle meets run1 or where run1 meets run2.
		const float step = 0.0001f;
		foreach (float x in new[] { 0.25f, 0.5f })
			Assert.Equal((curve(x) - curve(x - step)) / step, (curve(x + step) - curve(x)) / step, 1);
	}
}
