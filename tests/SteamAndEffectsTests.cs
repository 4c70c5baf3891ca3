using System.Collections.Generic;
using System.IO;
using System.Linq;
using ManagedSteam.CallbackStructures;
using ManagedSteam.SteamTypes;
using UnityEngine;
using Xunit;

[Collection("Engine")]
public class SteamAndEffectsTests : System.IDisposable
{
	public SteamAndEffectsTests()
	{
		Fresh.Engine();
	}

	public void Dispose()
	{
		StandIn.Reset();
	}

	static void StartSteam()
	{
		new GameObject("Steamworks").AddComponent<Steamworks>();
	}

	[Fact]
	public void PushedScoreComesBackFromTheBoardAtItsRank()
	{
		StartSteam();
		LeaderboardScoreUploaded? uploaded = null;
		SteamLeaderboards.pushLeaderboardScore("Ice canyon", 4200, "Jaltato", true, s => uploaded = s);
		for (int i = 0; i < 5 && uploaded == null; i++) StandIn.Frame();
		Assert.NotNull(uploaded);

		List<SteamLeaderboardEntry> rows = null;
		SteamLeaderboards.getGlobalLeaderboard("Ice canyon", LeaderboardDataRequest.GlobalAroundUser, 0, 10, r => rows = r);
		for (int i = 0; i < 5 && rows == null; i++) StandIn.Frame();

		SteamLeaderboardEntry row = Assert.Single(rows);
		Assert.Equal(uploaded.Value.RankNew, row.position);
		Assert.Equal(4200, row.playerScore);
		Assert.Equal("Jaltato", row.shipUsed);
		Assert.True(row.retro);
	}

	[Fact]
	public void ReportedAchievementIsStoredButPartialProgressIsNot()
	{
		Program.Start("Main");
		for (int i = 0; i < 5; i++) StandIn.Frame();
		StartSteam();

		SteamAchievementsManager.ReportAchievement("Flawless");
		SteamAchievementsManager.ReportAchievement("HeavyDuty", 99);

		Assert.True(Steamworks.SteamInterface.Stats.GetAchievement("Flawless"));
		Assert.False(Steamworks.SteamInterface.Stats.GetAchievement("HeavyDuty"));
	}

	[Fact]
	public void EvilCombineMergesTwoPlacedInstancesIntoOneMesh()
	{
		string dataPath = StandIn.DataPath;
		string dir = Directory.CreateTempSubdirectory("combine").FullName;
		try
		{
			Directory.CreateDirectory(Path.Combine(dir, "Resources"));
			File.WriteAllText(Path.Combine(dir, "Resources", "Rock.prefab"),
				"<GameObject name=\"Rock\"><Component type=\"MeshFilter\"/><Component type=\"MeshRenderer\"/></GameObject>");
			StandIn.DataPath = dir;
			GameObject rock = (GameObject)Resources.Load("Rock");
			Mesh triangle = new Mesh();
			triangle.vertices = new[] { new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(0, 1, 0) };
			triangle.uv = new[] { new Vector2(0, 0), new Vector2(1, 0), new Vector2(0, 1) };
			triangle.triangles = new[] { 0, 1, 2 };
			rock.GetComponent<MeshFilter>().sharedMesh = triangle;
			rock.GetComponent<MeshRenderer>().sharedMaterials = new[] { new Material((Shader)null) };
			GameObject field = new GameObject("Field");

			new EvilCombineChildren().EvilCombine(field.transform, "Rock",
				new List<Vector3> { Vector3.one, Vector3.one * 2 }, new List<Quaternion> { Quaternion.identity, Quaternion.identity },
				new List<Vector3> { Vector3.zero, new Vector3(10, 0, 0) }, 5000, false, 1);

			Mesh combined = Assert.Single(field.GetComponentsInChildren<MeshFilter>()).sharedMesh;
			Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, combined.triangles);
			Assert.Equal(new Vector3(12, 0, 0), combined.vertices[4]);
			Assert.Equal(new Vector2(0, 1), combined.uv[5]);
		}
		finally
		{
			StandIn.DataPath = dataPath;
			Directory.Delete(dir, true);
		}
	}
}
