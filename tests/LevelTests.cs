/*
 * Plays each level through Player.Run and Player.Do with the text commands a player would type,
 * capturing all that is printed, then checks both the printed lines and the state left on the
 * objects and on GameManager. Play loads a level afresh, while More sends further commands to the
 * level already loaded, so within a test the calls run in order against whatever the previous call
 * left. GameManager is kept across loads and its fields carry over from test to test, which is why
 * some tests set a field before they play.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The engine's state is static, as Unity's is: one level plays at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each level played through the player host with a player's commands.
/// </summary>
public class LevelTests
{
	/// <summary>
	/// Every Engine.Say and Player echo line is written to Console.Out, so swapping it gathers them
	/// into the returned string. The finally block restores the console even when play throws;
	/// without it, later tests would keep writing into this writer.
	/// </summary>
	static string Capture (Action play)
	{
		TextWriter console = Console.Out;
		StringWriter shown = new StringWriter ();
		Console.SetOut (shown);
		try
		{
			play ();
		}
		finally
		{
			Console.SetOut (console);
		}
		return shown.ToString ();
	}

	/// <summary>
	/// Player.Run loads the level and runs one frame before the first command, so Build has already
	/// placed the objects. Commands are separated by "\n", one per ReadLine.
	/// </summary>
	static string Play (int level, string commands)
	{
		return Capture (() => Player.Run (level, new StringReader (commands)));
	}

	/// <summary>Goes on in the level that is loaded.</summary>
	static string More (string commands)
	{
		// No load happens here, so objects and GameManager fields stay as the last call left them.
		// A trailing "\n" splits into an empty last entry, which Player.Do ignores.
		return Capture (() => Array.ForEach (commands.Split ('\n'), Player.Do));
	}

	static Transform Find (string name)
	{
		// A name that is not in the level makes GameObject.Find return null, so this throws a
		// NullReferenceException rather than failing an assertion.
		return GameObject.Find (name).transform;
	}

	static void At (float x, float y, string name)
	{
		// With precision 2, xUnit rounds both values to two decimals before comparing, so an
		// actual -2.194 passes against an expected -2.19.
		Assert.Equal (x, Find (name).position.x, 2);
		Assert.Equal (y, Find (name).position.y, 2);
	}

	static bool Shows (string name, string sprite)
	{
		tk2dSprite s = GameObject.Find (name).GetComponent<tk2dSprite> ();
		// GetSpriteIdByName adds a name it has not seen, so a sprite name that was never looked up
		// gets a fresh id and this simply returns false.
		return s.spriteId == s.Collection.GetSpriteIdByName (sprite);
	}

	static int Count (string shown, string pattern)
	{
		// The pattern is a regular expression, so the dots in "x 0.18 y -1.69" match any character
		// and brackets or parentheses need escaping.
		return Regex.Matches (shown, pattern).Count;
	}

	static void EndsWithNext (string shown, string slide, int nextLevel)
	{
		// The slide text is only the start of the "moves to" line; Launch appends the time and any
		// delay after it.
		Assert.Contains ("next moves to " + slide, shown);
		Assert.Contains ("final_stars particles play", shown);
		Assert.Contains ("final_sound plays", shown);
		Assert.NotNull (GameObject.Find ("next").GetComponent<LeftArrowEffect> ());
		// The tap runs inside one frame, and a LoadLevel made in that frame is carried out at the
		// frame's end, so loadedLevel is already nextLevel below. Levels missing from the build
		// list still set it: Build only reports them empty.
		More ("tap next");
		Assert.Equal (nextLevel, Application.loadedLevel);
	}

	[Fact]
	public void MainMenu_FirstVisitPlaysTheLogo_LaterVisitGoesStraightToTheMenu ()
	{
		// GameManager outlives loads and tests, so the flag is cleared here to make this count as
		// a first visit.
		GameManager.Instance.b_LogoPlayed = false;
		string shown = Play (0, "wait 6\ntap rate\n");
		Assert.Contains ("bg_sound plays", shown);
		Assert.Contains ("LogoObject scales", shown);
		Assert.Contains ("Fireworks particles play", shown);
		At (0, 0, "MainMenu");
		At (0.07f, 0.76f, "title");
		Assert.Contains ("play scales to x 1 y 1", shown);
		Assert.NotNull (GameObject.Find ("play").GetComponent<ButtonEffect> ());
		Assert.NotNull (GameObject.Find ("rate").GetComponent<ButtonEffect> ());
		Assert.Contains ("open URL market://details?id=" + Application.identifier, shown);

		// Nothing is reset here: GameManager carries over from the visit above, so this load
		// counts as a later visit.
		shown = Play (0, "wait 3\ntap play\n");
		Assert.DoesNotContain ("LogoObject", shown);
		Assert.Contains ("title moves to x 0.07 y 0.76", shown);
		// Play asks for level 1. It is not in the build list, so it loads empty, but loadedLevel
		// still reads 1.
		Assert.Equal (1, Application.loadedLevel);
	}

	[Fact]
	public void Level2_ThreePoursAndThreeSpoonfulsBringNext ()
	{
		string pours = "", spoonfuls = "";
		foreach (string trolley in new[] { "trolley1", "trolley2", "trolley3" })
		{
			// "show honey" comes 1.5 s into each pour, so the three pose lines matched below catch
			// the honey mid-pour, one per trolley.
			pours += "drag honey " + trolley + "\nwait 1.5\nshow honey\nwait 3.5\n";
			spoonfuls += "drag spoon mix\nwait 1\ndrag spoon " + trolley + "\nwait 5\n";
		}
		string shown = Play (2, "wait 3\n" + pours + spoonfuls + "wait 1\n");
		Assert.Contains ("AdMob stand-in: interstitial load requested", shown);
		Assert.Matches (@"honey at \(3\.14, 0\.29\).* turn 283 .* order 10", shown);
		Assert.Matches (@"honey at \(2\.39, -0\.66\).* turn 283 .* order 13", shown);
		Assert.Matches (@"honey at \(2\.53, -1\.39\).* turn 283 .* order 16", shown);
		Assert.Equal (3, Count (shown, "honeyb particles play"));
		Assert.Equal (3, Count (shown, "spoon animation plays"));
		Assert.Equal (3, Count (shown, "doughp particles play"));
		// A cheer after each pour and spoonful but the last of each.
		Assert.Equal (4, Count (shown, @"voice[1-5] plays"));
		Assert.Equal (0.7f, Find ("mix").localScale.x, 2);
		for (int i = 1; i <= 3; i++)
			Assert.Equal (1, Find ("mix" + i).localScale.x, 2);
		EndsWithNext (shown, "x 3.84 y 0.03", 3);
	}

	[Fact]
	public void Level2_DropsAwayFromTheirTargetsChangeNothing ()
	{
		// The honey only pours when a trolley is within reach (s2_drag.dropped), so a drop at the
		// mix sends it back to where it was picked up, and it keeps its drag.
		string shown = Play (2, "wait 3\ndrag honey mix\nwait 3\n");
		At (-3.72f, -2.19f, "honey");
		Assert.DoesNotContain ("honey turns", shown);
		Assert.NotNull (GameObject.Find ("honey").GetComponent<s2_drag> ());

		// After three pours, the spoon taken to a trolley before any scoop fails the spoon_check2
		// condition, so it goes back; spoon_check1 stays set for the scoop.
		shown = More ("drag honey trolley1\nwait 5\ndrag honey trolley2\nwait 5\ndrag honey trolley3\nwait 5\ndrag spoon trolley1\nwait 3");
		At (-4.92f, -2.2f, "spoon");
		Assert.DoesNotContain ("spoon turns", shown);
		Assert.True (GameManager.Instance.spoon_check1);

		// A spoon that holds batter takes no second scoop.
		shown = More ("drag spoon mix\nwait 1\ndrag spoon mix\nwait 3");
		Assert.Equal (1, Count (shown, "spoon animation plays"));
		Assert.Equal (0.9f, Find ("mix").localScale.x, 2);
		Assert.True (GameManager.Instance.spoon_check2);
	}

	[Fact]
	public void Level4_FourValvesFillFourTinsThenAnAdAndNext ()
	{
		string shown = Play (4, "wait 6\ntap valve1\ntap valve2\ntap valve3\ntap valve4\nwait 12\n");
		Assert.True (GameObject.Find ("dough1").GetComponent<tk2dTiledSprite> ().dimensions.x > 694.33f);
		for (int i = 1; i <= 4; i++)
		{
			Assert.True (GameObject.Find ("dough" + (i + 1)).GetComponent<tk2dTiledSprite> ().dimensions.y > 141.82f);
			Assert.Equal (1, Find ("mix" + i).localScale.x, 2);
			Assert.Contains ("p" + i + " particles stop", shown);
		}
		Assert.Contains ("Arrow1 moves to y -0.2", shown);
		At (6.8f, -1.73f, "box1");
		Assert.Contains ("wheel1 stops", shown);
		Assert.Contains ("Unity Ads stand-in: ad show requested", shown);
		EndsWithNext (shown, "x 3.88 y -0.75", 5);
	}

	[Fact]
	public void Level4_ValvesAnswerOnlyOnceThePipeIsFullAndOnlyOnce ()
	{
		// The tap falls in the first frame after the load, before the valve is enabled, so Player
		// reports the refusal and the valve does not turn.
		string shown = Play (4, "tap valve1\nwait 4\n");
		Assert.Contains ("valve1 does not respond now", shown);
		Assert.Equal (0, Find ("valve1").localEulerAngles.z);

		// The first tap after the wait turns valve1. The second, in the very next frame, is
		// refused, so there is exactly one "valve1 turns" line and only box1_check is set.
		shown = More ("wait 2\ntap valve1\ntap valve1\nwait 4");
		Assert.Contains ("valve1 does not respond now", shown);
		Assert.Equal (1, Count (shown, "valve1 turns"));
		Assert.True (GameManager.Instance.box1_check);
		Assert.False (GameManager.Instance.box2_check);
	}

	[Fact]
	public void Level5_FourTinsGoIntoTheOvenSlotsInTheOrderDropped ()
	{
		string shown = Play (5, "wait 2\ndrag box3 oven\nwait 1\ndrag box1 oven\nwait 1\ndrag box4 oven\nwait 1\ndrag box2 oven\nwait 2\n");
		// The slots follow drop order, not tin number. Box3, dropped first, takes (-1.18, 0.22)
		// and sorting order 9; box1, dropped second, takes (1.74, 0.24) and order 10; and so on.
		At (-1.18f, 0.22f, "box3");
		At (1.74f, 0.24f, "box1");
		At (1.29f, 1.02f, "box4");
		At (-0.83f, 1.02f, "box2");
		Assert.Equal (9, GameObject.Find ("box3").GetComponent<tk2dSprite> ().SortingOrder);
		Assert.Equal (10, GameObject.Find ("box1").GetComponent<tk2dSprite> ().SortingOrder);
		Assert.Equal (11, GameObject.Find ("box4").GetComponent<tk2dSprite> ().SortingOrder);
		Assert.Contains ("wheel1 pauses", shown);
		EndsWithNext (shown, "x 3.97 y -1.85", 6);
	}

	[Fact]
	public void Level5_ATinAwayFromTheOvenGoesBack_APlacedTinStays ()
	{
		Play (5, "wait 2\ndrag box2 box1\n");
		// Box2 was dropped on box1, away from the oven, so s5_drag.dropped returns false and it
		// returns to its start. The counter stays 0.
		At (-1.23f, -1.73f, "box2");
		Assert.Equal (0, GameManager.Instance.counter);

		string shown = More ("drag box2 oven\nwait 1\ndrag box2 box1");
		// The first drop puts box2 in the oven, and s5_oven.drop removes the drags, so the later
		// drag fails Player's s2_drag check and box2 stays in its slot.
		Assert.Contains ("box2 can't be dragged now", shown);
		At (-1.18f, 0.22f, "box2");
		Assert.Equal (1, GameManager.Instance.counter);
	}

	[Fact]
	public void Level6_BothHandlesStartTheBeltAndFourLoavesArePacked ()
	{
		string shown = Play (6, "wait 1\ntap handle1\ntap handle2\nwait 20\n");
		Assert.Equal (-180, Find ("handle1").localEulerAngles.z, 2);
		Assert.True (Shows ("handle2", "on"));
		Assert.True (Shows ("off", "light_on"));
		Assert.Equal (4, GameManager.Instance.bread_count);
		Assert.Equal (4, Count (shown, "bread moves to x 0.18 y -1.69"));
		Assert.Equal (4, Count (shown, "bread moves to x 6.45"));
		Assert.True (Shows ("bread", "packed"));
		Assert.Contains ("wheel1 pauses", shown);
		EndsWithNext (shown, "x 3.97 y -1.85", 7);
	}

	[Fact]
	public void Level6_OneHandleAloneStartsNothing_ASecondTapDoesNothing ()
	{
		string shown = Play (6, "wait 1\ntap handle1\nwait 4\ntap handle1\n");
		Assert.Contains ("handle1 does not respond now", shown);
		Assert.False (Shows ("off", "light_on"));
		Assert.DoesNotContain ("bread moves", shown);

		shown = More ("tap handle2\ntap handle2\nwait 1");
		Assert.Contains ("handle2 does not respond now", shown);
		Assert.Equal (1, Count (shown, "bread moves"));
	}

	static string FourLoaves = "wait 2\ndrag bread1 box\nwait 2\ndrag bread2 box\nwait 2\ndrag bread3 box\nwait 2\ndrag bread4 box\n";

	[Fact]
	public void Level7_FourLoavesInTheBoxAndTheBoxIntoTheVan ()
	{
		string shown = Play (7, FourLoaves + "wait 4\ntap door\nwait 2\ndrag box van\nwait 6\n");
		// Five children: front, made by the build list, plus the four loaves that s7_drag.dropped
		// reparented under the box.
		Assert.Equal (5, Find ("box").childCount);
		Assert.True (Shows ("box", "close_box"));
		Assert.Equal (0, GameObject.Find ("front").GetComponent<tk2dSprite> ().color.a);
		Assert.Contains ("wheel1 stops", shown);
		Assert.Contains ("van moves to x 3.17 y -0.32", shown);
		Assert.Same (Find ("van"), Find ("box").parent);
		At (9.69f, -0.32f, "van");
		EndsWithNext (shown, "x 3.97 y -1.85", 8);
	}

	[Fact]
	public void Level7_OnlyTheOfferedLoafDrags_MissedDropsGoBack_DoorWaitsForTheVan ()
	{
		// Bread1 released at the van is not near the box, so it goes back. It stays under objs
		// because reparenting happens only on a successful drop.
		string shown = Play (7, "wait 2\ndrag bread2 box\ndrag bread1 van\ntap door\n");
		Assert.Contains ("bread2 can't be dragged now", shown);
		Assert.Same (Find ("objs"), Find ("bread1").parent);
		At (-2, -1.78f, "bread1");
		Assert.Contains ("door does not respond now", shown);

		// The first door tap, 1 s after the fourth loaf, is refused and the later one is taken,
		// hence a single refusal. The box released at "next" is not near the van, so it returns to
		// the floor with no parent.
		shown = More (FourLoaves + "wait 1\ntap door\nwait 3\ntap door\nwait 2\ndrag box next\nwait 1");
		Assert.Equal (1, Count (shown, "door does not respond now"));
		Assert.Null (Find ("box").parent);
		At (1.04f, -2.18f, "box");
		Assert.DoesNotContain ("box moves", shown);
	}

	[Fact]
	public void Level8_TheStoreShowsItsButtons_HomeReplayAndRateWork ()
	{
		// The flag is cleared so that the menu visit before "load 8" plays as a first visit and
		// sets up the later home check.
		GameManager.Instance.b_LogoPlayed = false;
		string shown = Play (0, "wait 4\nload 8\nwait 6\ntap rate\n");
		At (-0.97f, -0.78f, "van");
		At (9.6f, 0, "tk2dCamera");
		foreach (string button in new[] { "home", "replay", "rate" })
		{
			Assert.Equal (13.25f, Find (button).position.x, 2);
			Assert.NotNull (GameObject.Find (button).GetComponent<ButtonEffect> ());
		}
		Assert.Contains ("tire1 stops", shown);
		Assert.Contains ("Chartboost stand-in: interstitial show requested", shown);
		Assert.Contains ("open URL market://details?id=", shown);

		// Home brings back the menu. GameManager carries over from the first visit, so the logo is
		// not shown again.
		shown = More ("tap home\nwait 3");
		Assert.Equal (0, Application.loadedLevel);
		Assert.DoesNotContain ("LogoObject", shown);
		At (0, 0, "MainMenu");

		// The load completes in its own frame, so the tap that follows is delivered to level 8's
		// replay button, which loads level 1.
		More ("load 8\ntap replay");
		Assert.Equal (1, Application.loadedLevel);
	}
}
