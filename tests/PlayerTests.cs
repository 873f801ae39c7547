/*
 * Tests the scripts end to end by feeding Player.handle the lines a user would type and checking
 * the bead's position, the wire's points and the files under results/. xUnit builds a new
 * PlayerTests for each test, so each test gets its own Player, whose constructor clears the shared
 * static scene, and its own temporary current directory. Every line passed to handle runs at least
 * one frame, so the order of the lines is the order of the frames.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Drives the scripts through the example's line handling, as a user does.
public class PlayerTests
{
	/// <summary>
	/// Built by the field initializer, which runs before the constructor body changes the
	/// directory.
	/// </summary>
	readonly Player player = new Player();

	// each test writes its results/ in a folder of its own
	public PlayerTests() => Directory.SetCurrentDirectory(Directory.CreateTempSubdirectory().FullName);

	Vector3 bead => player.bead.transform.position;

	/// <summary>
	/// Each line gets one fixed step per frame, which is Player.handle's default.
	/// </summary>
	void handle(params string[] lines)
	{
		foreach (var line in lines)
			player.handle(line);
	}

	[Fact]
	public void WirePointsLieOnRadiusOne()
	{
		var line = player.wire.GetComponent<LineRenderer>();
		Assert.Equal(63, line.positionCount);
		for (int i = 0; i < line.positionCount; i++)
			Assert.Equal(1, line.GetPosition(i).magnitude, 5);
	}

	[Fact]
	public void TypedInitialPositionIsWhereTheNextStartPutsTheBead()
	{
		handle("type 2 0", "type 3 -1", "space", "run 1");
		Assert.Equal(new Vector3(0, -1, 0), bead);
	}

	[Fact]
	public void SpaceStartsStopsAndRestarts()
	{
		// a press is taken by the next frame's fixed step
		handle("space", "run 10", "space", "run 1");
		Vector3 stopped = bead;
		Assert.True(stopped.y < -0.01f);
		handle("run 10");
		Assert.Equal(stopped, bead);
		handle("space", "run 1");
		Assert.Equal(1, bead.x, 2);
		Assert.Equal(0, bead.y, 2);
	}

	[Fact]
	public void SpaceTogglesOnceWhateverTheFixedStepsOfItsFrame()
	{
		// Zero fixed steps still sees the press, because Input.buttonDown stays set through the
		// frame's Update and is cleared only after it.
		player.handle("space", 0);
		handle("run 5");
		Vector3 started = bead;
		Assert.True(started.y < -0.001f);
		player.handle("space", 2);
		Assert.NotEqual(started, bead);
		Vector3 stopped = bead;
		handle("run 5");
		Assert.Equal(stopped, bead);
	}

	[Fact]
	public void StartedBeadFallsAndStaysNearTheWireWithStrongFeedback()
	{
		handle("type 6 50", "type 7 10", "space");
		for (int i = 0; i < 50; i++)
		{
			handle("run 1");
			Assert.Equal(1, bead.magnitude, 1);
		}
		Assert.True(bead.y < -0.5f);
	}

	[Fact]
	public void DragOnTheBeadPullsItTowardTheCursorUntilUp()
	{
		// the bead rests at the top of the wire, screen pixel (320, 400); pixel (160, 400) is world (-1, 1)
		handle("type 2 0", "type 3 1", "type 8 50", "space");
		handle("mouse 160 400", "down", "run 20");
		Assert.Equal(0, bead.x); // a press beside the bead does nothing
		// Each line runs its own frame: down grabs the bead under the cursor, the move drags it,
		// and up sends OnMouseUp before its frame.
		handle("up", "mouse 320 400", "down", "mouse 160 400", "up", "run 20");
		Assert.Equal(0, bead.x); // up ends the pull
		handle("mouse 320 400", "down", "mouse 160 400", "run 20");
		Assert.True(bead.x < -0.1f);
	}

	[Fact]
	public void RunLeavesTrajectoryVelocityAndLog()
	{
		handle("space", "run 1");
		Vector3 first = bead;
		handle("run 3", "space", "run 1");
		string[] trajectory = File.ReadAllLines(Directory.GetFiles("results", "beadTrajectory-*.txt")[0]);
		Assert.Equal(5, trajectory.Length);
		Assert.Equal(first.x + " " + first.y, trajectory[0]);
		Assert.Equal(5, File.ReadAllLines(Directory.GetFiles("results", "beadVelocity-*.txt")[0]).Length);
		string log = File.ReadAllText("results/log.txt");
		Assert.Contains("mass 1", log);
		Assert.Contains("Time Step 0.01", log);
	}

	[Fact]
	public void QuitWhileRunningKeepsTheRecordedSteps()
	{
		handle("space", "run 3");
		player.quit();
		// quit only sends OnDestroy, so the three steps of run 3 must already be in the files.
		Assert.Equal(3, File.ReadAllLines(Directory.GetFiles("results", "beadTrajectory-*.txt")[0]).Length);
		Assert.Equal(3, File.ReadAllLines(Directory.GetFiles("results", "beadVelocity-*.txt")[0]).Length);
		Assert.Contains("mass 1", File.ReadAllText("results/log.txt"));
	}
}
