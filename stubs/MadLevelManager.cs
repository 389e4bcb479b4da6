// Stand-in for the level-select plug-in, which cannot be had here: what it hands to the level it loads, and
// the level's completed flag, kept in PlayerPrefs so that it lasts like the score.
using UnityEngine;

namespace MadLevelManager
{
	public static class MadLevel
	{
		/// <summary>What the level select hands to the level it loads: "L1".."L10".</summary>
		public static string arguments;
		public static string currentLevelName;
	}

	public static class MadLevelProfile
	{
		public static void SetCompleted(string levelName, bool completed) => PlayerPrefs.SetInt(levelName + "_completed", completed ? 1 : 0);
	}
}
