using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The engine stand-in and LevelDatabase keep static state, so no two tests run at once.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// Single throws unless exactly one ShipBehavior is in the scene, so a ship left over from an
	/// earlier scene fails the test instead of being picked silently.
	/// </summary>
	static ShipBehavior Ship { get { return Object.FindObjectsOfType<ShipBehavior>().Single(); } }

	/// <summary>
	/// Each entry is the position followed by the layer number; Game names layers 1, 2 and 3 Upper,
	/// Middle and Lower Lane, so "(0.00, 2.00, -4.00) 1" is an object in the upper lane.
	/// </summary>
	static string[] Places<T> () where T : Component {
		return Object.FindObjectsOfType<T>().Select(o => o.transform.position + " " + o.gameObject.layer).ToArray();
	}

	static Game Play (string levelID, params string[] commands) {
		Game game = new Game();
		game.Run("click " + levelID);
		foreach (string command in commands) {
			game.Run(command);
		}
		return game;
	}

	[Fact]
	public void StartKeepsTheScreenBorderSetsTheSpeedAndOpensTheLevelMap () {
		Game game = new Game();
		Assert.Equal("Level Map", Application.loadedLevelName);
		Assert.Equal(4, UniversalParameters.levelSpeed);
		game.Run("click L1");
		// AddPrefab took the Screen Border prefab out of the scene, so a Transform of that name
		// after the move to Space Run is a copy made by the scripts that outlived the scene load.
		Assert.Contains(Object.FindObjectsOfType<Transform>(), t => t.name == "Screen Border");
	}

	[Fact]
	public void LevelDatabaseReadsTheSectorsAndTheirLevelsAndMakesTheFirstCurrent () {
		// Clearing current makes the final check prove that starting the game sets L1, not that
		// the value was kept from an earlier test.
		LevelDatabase.current = null;
		new Game();
		LevelDatabase.Sector sector = (LevelDatabase.Sector)LevelDatabase.sectors[1];
		Assert.Equal(new object[] { "S2", 100, "Outer Rim Drift", new Color32(0xFF, 0x99, 0x33, 0xFF) },
			new object[] { sector.ID, sector.minScore, sector.name, sector.color });
		Assert.Equal(new[] { "L1 First Flight S1", "L2 Narrow Pass S1", "L3 Long Way Home S2" },
			LevelDatabase.levels.Cast<LevelDatabase.Level>().Select(l => l.ID + " " + l.name + " " + l.sector.ID));
		Assert.Equal("L1", LevelDatabase.current.ID);
	}

	[Fact]
	public void LevelRulesHalfRowsDepthSwitchesChecksEndMissingFileAndUnknownChoice () {
		new Game();
		Assert.Equal(new[] { "START 0", "TOKEN 1.0 1.0 0.0", "TOKEN 1.0 1.0 -1.0", "ROCK 0.0 2.0 0.0", "CHECK 2",
			"ROCK 1.0 4.0 0.0", "ROCK 1.0 4.0 1.0", "ROCK 0.5 4.5 0.0", "ROCK 0.0 6.0 0.0", "TOKEN 2.0 6.0 0.0",
			"ROCK 1.0 8.0 0.0", "ROCK 0.0 8.0 -1.0", "ROCK 0.0 10.0 -1.0", "ROCK 2.0 10.0 1.0", "END 10" },
			LevelDatabase.current.levelLayout.Cast<string>());
		LevelDatabase.Level missing = new LevelDatabase.Level("none", null, "None");
		missing.parse();
		Assert.Empty(missing.levelLayout);
		// Resources.Load reads Resources/<path>.txt under the test binary's folder, so the level
		// "gaps" finds this file, whose rows are mixed with lines that hold only spaces or a
		// carriage return.
		System.IO.File.WriteAllText(System.IO.Path.Combine(System.AppContext.BaseDirectory, "Resources/Data/Levels/gaps.txt"), "1 #\n  \n\r\n!3");
		LevelDatabase.Level gaps = new LevelDatabase.Level("gaps", null, "Gaps");
		gaps.parse();
		Assert.Equal(new[] { "START 0", "ROCK 0.0 1.0 0.0", "CHECK 3", "END 3" }, gaps.levelLayout.Cast<string>());
		LevelDatabase.Choose("L2");
		// An ID with no level must leave the current level as it was, L2.
		LevelDatabase.Choose("none");
		Assert.Equal("L2", LevelDatabase.current.ID);
	}

	[Fact]
	public void LevelMapTintsAndSpinsTheStarsShowsTheNameAndOpensTheChosenLevel () {
		Game game = new Game();
		Transform marker = Object.FindObjectsOfType<LevelMarkerBehavior>().Single(m => m.levelID == "L3").transform;
		// The tint is the S2 sector colour checked above, since L3 lies in S2: 0x99 / 255 = 0.6
		// and 0x33 / 255 = 0.2.
		Assert.Equal("RGBA(1.000, 0.600, 0.200, 1.000)", marker.FindChild("star_0").GetComponent<SpriteRenderer>().color.ToString());
		float angle = marker.FindChild("star_2").eulerAngles.z;
		// The hover runs one frame, during which star_2's z angle must fall below the value read
		// before it.
		Assert.Equal("Level Map: label \"Long Way Home\"", game.Run("hover L3"));
		Assert.True(marker.FindChild("star_2").eulerAngles.z < angle);
		Assert.Equal("Level Map: label \"\"", game.Run("leave L3"));
		Assert.StartsWith("Space Run", game.Run("click L3"));
		Assert.Equal("L3", LevelDatabase.current.ID);
	}

	[Fact]
	public void LevelLoaderBuildsTheShipCheckpointsMeteorsAndPieces () {
		Play("L1");
		Assert.Equal("Player Ship", Ship.name);
		// Only x and z are checked because the click already ran frames in which the ship moves
		// along y; x 0 and z 0 are the middle lane.
		Assert.Equal((0f, 0f), (Ship.transform.position.x, Ship.transform.position.z));
		Assert.Equal(new[] { "START (0.00, 0.00, 0.00) RGBA(1.500, 0.500, 0.500, 2.000)", "Checkpoint (0.00, 4.00, 0.00) RGBA(1.000, 1.000, 1.000, 1.000)",
			"END (0.00, 20.00, 0.00) RGBA(0.500, 1.500, 0.500, 2.000)" }, Object.FindObjectsOfType<CheckpointBehavior>().Select(
			c => c.name + " " + c.transform.position + " " + c.transform.FindChild("line_1").GetComponent<SpriteRenderer>().color));
		Assert.Equal(new[] { "(-4.00, 4.00, 0.00) 2", "(0.00, 8.00, 0.00) 2", "(0.00, 8.00, 4.00) 3", "(-2.00, 9.00, 0.00) 2", "(-4.00, 12.00, 0.00) 2",
			"(0.00, 16.00, 0.00) 2", "(-4.00, 16.00, -4.00) 1", "(-4.00, 20.00, -4.00) 1", "(4.00, 20.00, 4.00) 3" }, Places<MeteorBehavior>());
		Assert.Equal(new[] { "(0.00, 2.00, 0.00) 2", "(0.00, 2.00, -4.00) 1", "(4.00, 12.00, 0.00) 2" }, Places<CollectableBehavior>());
	}

	[Fact]
	public void ShipFliesForwardAndMovesOneLaneAtATime () {
		// The up comes one frame after right, while that lane move is under way, and is expected
		// to be dropped: after 30 frames x is 4 but z is still 0.
		Game game = Play("L1", "right", "up", "wait 0.6");
		Assert.Equal((4f, 0f), (Ship.transform.position.x, Ship.transform.position.z));
		game.Run("up");
		game.Run("wait 0.6");
		// The second up comes with no move under way and takes the ship to z -4, the upper lane.
		Assert.Equal("(4.00, 5.12, -4.00)", Ship.transform.position.ToString());
		Assert.Equal(4, Ship.GetComponent<SpriteRenderer>().sortingOrder);
	}

	[Fact]
	public void LaneMovesStopAtTheOuterLanes () {
		// Each direction is pressed twice with 30 frames between presses, yet the ship is expected
		// to end only one lane out in each, at x 4 and z -4.
		Play("L1", "right", "wait 0.6", "right", "wait 0.6", "up", "wait 0.6", "up", "wait 0.6");
		Assert.Equal((4f, -4f), (Ship.transform.position.x, Ship.transform.position.z));
	}

	[Fact]
	public void CamerasTrailTheShipAndFocusOnItsLane () {
		Play("L1", "wait 0.5");
		CameraControl control = Camera.main.GetComponent<CameraControl>();
		foreach (Camera cam in new[] { Camera.main, control.topCam, control.midCam, control.lowCam }) {
			Assert.Equal(new Vector3(0, Ship.transform.position.y, -6), cam.transform.position);
		}
		// With the ship in the middle lane, that lane's image stays fully white, while the lower
		// lane's camera is widened to size 10 and its image faded to alpha 0.5.
		Assert.Equal(Color.white, control.midCam.GetComponent<CameraFocusBehavior>().renderLane.color);
		Assert.Equal(10, control.lowCam.orthographicSize);
		Assert.Equal(0.5f, control.lowCam.GetComponent<CameraFocusBehavior>().renderLane.color.a);
	}

	[Fact]
	public void MeteorInTheShipsDepthSendsItBackAndStopsItsLaneMoveAndOneInAnotherDepthDoesNothing () {
		// L2 has no CHECK before its rock at (0, 8), so the ship goes back to START.
		Play("L2", "wait 1.72", "right", "wait 1");
		Assert.Equal("(0.00, 4.00, 0.00)", Ship.transform.position.ToString());
		// The upper lane takes the ship past the middle-lane meteor at (0, 8, 0) listed above, so
		// a y beyond 8 after 100 frames shows that meteor did nothing.
		Play("L1", "up", "wait 2");
		Assert.True(Ship.transform.position.y > 8);
	}

	[Fact]
	public void CrossingACheckLineMakesItTheRespawnPoint () {
		// After 87 frames the ship has crossed the Checkpoint at y 4 and met the middle-lane
		// meteor at y 8, so it is expected back on that checkpoint, not at START.
		Play("L1", "wait 1.74");
		Assert.Equal("(0.00, 4.00, 0.00)", Ship.transform.position.ToString());
	}

	[Fact]
	public void PieceInTheShipsDepthIsCollectedAndOneInAnotherDepthStays () {
		Play("L1", "wait 0.5");
		// After 25 frames only the middle-lane piece at (0, 2, 0) is gone; the upper-lane piece at
		// the same x and y remains.
		Assert.Equal(new[] { "(0.00, 2.00, -4.00) 1", "(4.00, 12.00, 0.00) 2" }, Places<CollectableBehavior>());
	}

	[Fact]
	public void CrossingTheEndLineSpeedsTheShipUpWithATrailAndReturnsToTheLevelMap () {
		// Moving right to x 4 keeps the middle-lane ship clear of every z 0 meteor listed above,
		// since none of them has x 4, so the 260 frames of wait 5.2 carry it over the END line at
		// y 20.
		Game game = Play("L1", "right", "wait 5.2");
		Assert.NotNull(Ship.GetComponent<TrailRenderer>());
		Assert.InRange(Ship.GetComponent<Rigidbody2D>().velocity.magnitude, 5, 50);
		Assert.True(Camera.main.fieldOfView > 60);
		// One more second, 50 frames, is expected to end the run and load the Level Map.
		Assert.StartsWith("Level Map", game.Run("wait 1"));
	}
}
