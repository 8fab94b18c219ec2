/*
 * Drives the game through Program's command lines and checks what the scene holds afterwards: tile
 * numbers, positions, angles, text colours and flags. The constructor calls Program.Build, which
 * clears Engine.Scene, resets the quit flag and runs one frame, so each test starts from a new
 * scene. Tiles are read from the puck container's children in their list order.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that no two tests run at once over the engine's static state.
public class GameTests {

	public GameTests(){ Program.Build(); }

	static EnvelopePuck[] Tiles => Program.Game.PuckContainer.transform.Children.Select(Child => Child.GetComponent<EnvelopePuck>()).ToArray();

	static EnvelopePuck Tile(int Number) => Tiles.Single(Puck => Puck.Number == Number);

	static Color Shade(Component Part) => Part.GetComponentInChildren<TextMesh>().color;

	/// <summary>
	/// Sums the absolute differences on the three axes and asserts that the sum rounds to 0 at two
	/// decimals, so an x off by 0.004 passes while one off by 0.006 fails.
	/// </summary>
	static void At(Vector3 Point, float x, float y, float z) => Assert.Equal(0, Math.Abs(Point.x - x) + Math.Abs(Point.y - y) + Math.Abs(Point.z - z), 2);

	/// <summary>
	/// A wait of n seconds runs round(n / 0.02) frames, so wait 1.5 is 75 frames; every other line
	/// runs one frame.
	/// </summary>
	static void Run(params string[] Lines) => Array.ForEach(Lines, Program.Do);

	[Fact]
	public void StartLaysOutThirtyTilesThatSpinIn(){
		Run("wait 2");
		Assert.Equal(Enumerable.Range(1, 30), Tiles.Select(Puck => Puck.Number));
		At(Tile(1).transform.position, -2.5f, 2, 0);
		At(Tile(30).transform.position, 2.5f, -2, 0);
		Assert.All(Tiles, Puck => At(Puck.transform.eulerAngles, 360, 0, 0));
	}

	[Fact]
	public void PickZoomsInTurnsTheTileOverAndZoomsBack(){
		Run("wait 1", "click 8", "wait 1.5");
		At(Program.Game.transform.position, -1.5f, 1, -2);
		Run("wait 2.5");
		At(Program.Game.transform.position, 0, 0, -10);
		Assert.True(Tile(8).Flipped);
		At(Tile(8).transform.eulerAngles, 540, 0, 0);
		Assert.Equal(new Color(0, 0, 0), Shade(Tile(8)));
	}

	[Fact]
	public void PickAgainTurnsBackOnlyAfterTheCooldown(){
		Run("wait 1", "click 8", "wait 1.5", "click 8", "wait 3.9");
		Assert.True(Tile(8).Flipped);
		Run("click 8", "wait 1.5");
		At(Program.Game.transform.position, 0, 0, -10);
		Assert.False(Tile(8).Flipped);
		At(Tile(8).transform.eulerAngles, 360, 0, 0);
		Assert.Equal(new Color(1, 1, 1), Shade(Tile(8)));
	}

	[Fact]
	public void TouchPicksTheLastTileThatWasHit(){
		// Both ended touches are queued before the single frame runs.
		Run("touch 8 9");
		Assert.False(Tile(8).Flipped);
		Assert.True(Tile(9).Flipped);
	}

	[Fact]
	public void RoundSwitchesToTheFinalRoundAndBack(){
		// Found before the click; Shade then takes this TextMesh itself, as GetComponentInChildren
		// checks the object before its children.
		TextMesh Label = Engine.Scene.Select(Thing => Thing.GetComponent<TextMesh>()).First(Text => Text?.text == "Round");
		Run("click Round", "wait 0.7");
		Assert.True(Program.Game.FinalRound);
		Assert.Equal(Enumerable.Range(1, 5), Tiles.Select(Puck => Puck.Number));
		Assert.Single(Tiles.Select(Puck => Puck.transform.position.y).Distinct());
		Assert.Equal(new Color(1, 0, 0), Shade(Label));
		Run("wait 1", "click Round");
		Assert.Equal(new Color(1, 1, 1), Shade(Label));
		Assert.False(Program.Game.FinalRound);
		Assert.Equal(30, Tiles.Length);
	}

	[Fact]
	public void ResetLaysOutTheRoundAgainFaceUp(){
		Run("click Round", "wait 1.1", "click 2", "wait 1.1", "click Reset");
		Assert.Equal(5, Tiles.Length);
		Assert.DoesNotContain(Tiles, Puck => Puck.Flipped);
	}

	[Fact]
	public void QuitQuits(){
		Run("quit");
		Assert.True(Application.HasQuit);
	}

	[Fact]
	public void FigureWobblesAndComesBack(){
		Transform Figure = Program.Figure.transform;
		// Steps until the figure first leaves angle 0, for at most 250 frames, or 5 seconds.
		for(int i = 0; i < 250 && Figure.eulerAngles.z == 0; i++){
			Run("wait 0.02");
		}
		float Furthest = 0;
		for(int i = 0; i < 175; i++){
			Run("wait 0.02");
			Furthest = Math.Max(Furthest, Math.Abs(Figure.eulerAngles.z));
		}
		Assert.True(Furthest > 107.9f);
		At(Figure.eulerAngles, 0, 0, 0);
	}

	[Fact]
	public void ClicksOnEmptySpaceOrWithinTheTouchTimerAreIgnored(){
		// No label reads "nothing", so that click lands at world (-100, -100), far from every
		// tile.
		Run("click nothing", "click 8", "click 9");
		Assert.True(Tile(8).Flipped);
		Assert.False(Tile(9).Flipped);
	}
}
