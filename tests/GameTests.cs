using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game's jobs, played through the example's scenes and the engine stand-in's frame loop.</summary>
public class GameTests
{
	readonly StringWriter output = new();

	public GameTests()
	{
		Console.SetOut(output);
		Scenes.Open();
	}

	static void Play(params string[] steps)
	{
		foreach (var step in steps) Scenes.Step(step);
	}

	[Fact]
	public void G3_after_the_cutscene_the_player_stands_at_the_level_start_and_the_start_panel_pauses()
	{
		Play("L1", "wait:9");
		var gm = Scenes.GM;
		Assert.Equal(gm.PlayerPositions[0].transform.position, gm.player.transform.position);
		Assert.True(gm.start.activeSelf);
		Assert.Equal(0, Time.timeScale);
	}
}
