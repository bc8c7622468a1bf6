using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's screen and mouse: objects found by path, as its tree and click commands do.
/// </summary>
static class Ui
{
	public const string List = "GameMain/PageTaskLists/";
	public const string Rows = List + "page/Scroll View/Grid/";
	public const string Bar = List + "PageTitle/page/";

	public static bool Click(string path)
	{
		return NGUIHost.Click(NGUIHost.Find(path));
	}

	/// <summary>The label's text, or null when the object is not shown.</summary>
	public static string Text(string path)
	{
		GameObject go = NGUIHost.Find(path);
		return go == null ? null : go.GetComponent<UILabel>().text;
	}

	/// <summary>The task rows shown, in the grid's order, by their texts.</summary>
	public static List<string> RowNames()
	{
		List<string> names = new List<string>();
		for (string name; (name = Text(Rows + "TaskItem[" + names.Count + "]/labname")) != null; )
		{
			names.Add(name);
		}
		return names;
	}

	/// <summary>The rows' heights, in the grid's order.</summary>
	public static List<float> RowYs()
	{
		List<float> ys = new List<float>();
		for (int i = 0; i < RowNames().Count; i++)
		{
			ys.Add(NGUIHost.Find(Rows + "TaskItem[" + i + "]").transform.localPosition.y);
		}
		return ys;
	}

	/// <summary>The text of the table's task row i.</summary>
	public static string Task(int i)
	{
		return TaskInfoDef.datas[i].getcontent();
	}
}

/// <summary>
/// The task list and its title bar as the start opens them (Sea.NewGame), driven by clicks.
/// </summary>
public class TaskListTests
{
	/// <summary>The start, and the frame on which the pages it opened start (their Start).</summary>
	static GameData Open()
	{
		GameData g = Sea.NewGame();
		Engine.Advance(0.1f);
		return g;
	}

	[Fact]
	public void ClaimingTheFinishedRowPaysFliesToTheBarAndTheRowsCloseUp()
	{
		GameData g = Open();
		Assert.Equal(Ui.Task(0), Ui.RowNames()[0]);
		Assert.Equal(("100", "1"), (Ui.Text(Ui.Rows + "TaskItem[0]/goldobj/labmoney"), Ui.Text(Ui.Rows + "TaskItem[0]/energyobj/labenergy")));
		Assert.True(Ui.Click(Ui.Rows + "TaskItem[0]/btnfinish"));
		Ui.Click(Ui.Rows + "TaskItem[0]/btnfinish");
		Engine.Advance(0.1f);
		Assert.NotNull(NGUIHost.Find(Ui.List + "PageTitle/Imgprefabs"));
		Engine.Advance(3f);
		Assert.Null(NGUIHost.Find(Ui.List + "PageTitle/Imgprefabs"));
		Assert.Equal(("200", "11/10"), (Ui.Text(Ui.Bar + "moneyobj/labmoney"), Ui.Text(Ui.Bar + "energyobj/labenergy")));
		g = Sea.Restart();
		Assert.Equal((200, 11f, 1), (g.getGold(), g.getEnergy(), g.getTaskPro(11).getValue()));
		Assert.DoesNotContain(Ui.Task(0), Ui.RowNames());
		Assert.Contains(Ui.Task(1), Ui.RowNames());
		// The rows left stand one row height (280) apart in the grid's order, none over another.
		Assert.Equal(new[] { 0f, -280f, -560f, -840f }, Ui.RowYs());
	}

	[Fact]
	public void RowsComeClaimableFirstThenMostDoneAndAnUnfinishedRowPaysNothing()
	{
		GameData g = Open();
		// Ship level 1 can be claimed; goods and pirates, both 0 done; ports, a fixed type, last.
		Assert.Equal(new[] { Ui.Task(0), Ui.Task(4), Ui.Task(5), Ui.Task(2) }, Ui.RowNames());
		g.PortNum = 2;
		g.GoodsNum = new AntiCrackNum(2);
		g.killPirateNum = new AntiCrackNum(3);
		NGUIHost.Find("GameMain/PageTaskLists").GetComponent<PageTaskLists>().initData(null);
		Engine.Advance(0.1f);
		// Two claimable (by type), then pirates 3/5 before goods 2/10.
		Assert.Equal(new[] { Ui.Task(2), Ui.Task(0), Ui.Task(5), Ui.Task(4) }, Ui.RowNames());

		Ui.Click(Ui.Rows + "TaskItem[3]/btnfinish");
		Engine.Advance(2f);
		Assert.Equal((100, 10f), (g.getGold(), g.getEnergy()));
		Assert.Equal(Ui.Task(4), Ui.RowNames()[3]);
		// Ship level 1's next step goes to the bottom; ports, above it, then closes up over it.
		Ui.Click(Ui.Rows + "TaskItem[1]/btnfinish");
		Engine.Advance(3f);
		Ui.Click(Ui.Rows + "TaskItem[0]/btnfinish");
		Engine.Advance(3f);
		Assert.Equal(new[] { Ui.Task(5), Ui.Task(4), Ui.Task(1), Ui.Task(3) }, Ui.RowNames());
		Assert.Equal(new[] { 0f, -280f, -560f, -840f }, Ui.RowYs());

		Assert.True(Ui.Click(Ui.List + "page/btnback"));
		Engine.Advance(0.6f);
		Assert.Null(NGUIHost.Find("GameMain/PageTaskLists"));
	}

	[Fact]
	public void TitleBarFollowsGoldCupsEnergyAndVip()
	{
		GameData g = Open();
		Assert.Equal(("100", "10/10", ""), (Ui.Text(Ui.Bar + "moneyobj/labmoney"), Ui.Text(Ui.Bar + "energyobj/labenergy"), Ui.Text(Ui.Bar + "labtime")));
		LocalDataPrefs.AddGold(new AntiCrackNum(25));
		g.HeroCup.addValue(3);
		EventUtil.Instance.RefreHeroGoldEvent();
		g.subEnergy();
		Engine.Advance(1.1f);
		Assert.Equal(("125", "9/10"), (Ui.Text(Ui.Bar + "moneyobj/labmoney"), Ui.Text(Ui.Bar + "energyobj/labenergy")));
		Assert.Equal(g.HeroCup.getValue().ToString(), NGUIHost.Find(Ui.List + "PageTitle").transform.Find("page/cupobj/labcup").GetComponent<UILabel>().text);
		Assert.Matches("^09:5[0-9]$", Ui.Text(Ui.Bar + "labtime"));
		g.isvip = true;
		Engine.Advance(0.1f);
		Assert.Null(NGUIHost.Find(Ui.Bar + "energyobj"));
		Assert.Null(NGUIHost.Find(Ui.Bar + "labtime"));
	}

	static void Rename(string name)
	{
		Assert.True(Ui.Click(Ui.Bar + "btnedit"));
		Engine.Advance(0.4f);
		NGUIHost.Find("GameMain/PageNewName/page/input").GetComponent<UIInput>().value = name;
		Assert.True(Ui.Click("GameMain/PageNewName/page/btnok"));
		Engine.Advance(0.4f);
		Assert.Null(NGUIHost.Find("GameMain/PageNewName"));
	}

	[Fact]
	public void PageNewNameRenamesThePlayerOnTheBarAndAnEmptyNameHidesIt()
	{
		Open();
		Assert.Null(NGUIHost.Find(Ui.Bar + "nameobj"));
		Rename("Ann");
		Assert.Equal(("Ann", "Ann"), (LocalDataPrefs.getName(), Ui.Text(Ui.Bar + "nameobj/labname")));
		Rename(string.Empty);
		Assert.Null(NGUIHost.Find(Ui.Bar + "nameobj"));
	}

	[Theory]
	[InlineData(3, "3/10", false, false)]
	[InlineData(10, "10/10", true, true)]
	[InlineData(12, "10/10", true, true)]
	public void TaskInfoItemShowsDoneOverTotalGreenAndTickedWhenComplete(int done, string text, bool green, bool ticked)
	{
		Sea.NewGame().getTaskBean(1).lists[1].value = done;
		Prefabs.addObj(GameMain.instance.gameObject, "TaskInfoItem").GetComponent<TaskInfoItem>().setTaskInfo((LevelTaskType)1, 1);
		Assert.Equal(text, Ui.Text("GameMain/TaskInfoItem/labpro"));
		Assert.Equal(green, NGUIHost.Find("GameMain/TaskInfoItem/labpro").GetComponent<UILabel>().color == Color.green);
		Assert.Equal(ticked, NGUIHost.Find("GameMain/TaskInfoItem/imgselect") != null);
	}
}
