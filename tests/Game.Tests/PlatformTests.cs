using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class PlatformTests
{
	static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>
	/// A 400 square view whose grid cells are 100 apart (downward, or rightward), scrolled by
	/// scroll; the spring's target puts the item on the edge it stuck out of (NaN: no spring).
	/// A horizontal grid's item index lies at +index cells (the code had -index, a sign slip).
	/// </summary>
	[Theory]
	[InlineData(false, 0f, 1, float.NaN)]
	[InlineData(false, 0f, 3, 150f)]
	[InlineData(false, 300f, 0, 150f)]
	[InlineData(true, -300f, 1, -250f)]
	[InlineData(true, 0f, 3, -150f)]
	public void CorrectScrollViewPutsTheItemOnTheEdgeItStuckOutOf(bool horizontal, float scroll, int index, float target)
	{
		World.Fresh();
		GameObject view = new GameObject("scroll");
		UIScrollView scrollView = view.AddComponent<UIScrollView>();
		scrollView.movement = horizontal ? UIScrollView.Movement.Horizontal : UIScrollView.Movement.Vertical;
		UIPanel panel = view.AddComponent<UIPanel>();
		panel.baseClipRegion = new Vector4(0, 0, 400, 400);
		Vector3 axis = horizontal ? Vector3.right : Vector3.up;
		view.transform.localPosition = axis * scroll;
		panel.clipOffset = axis * -scroll;
		UIGrid grid = Child(view, "grid").AddComponent<UIGrid>();
		grid.cellWidth = 100;
		grid.cellHeight = 100;
		GameObject item = Child(grid.gameObject, "item");
		item.transform.localPosition = horizontal ? Vector3.right * (index * 100f) : Vector3.up * (-index * 100f);

		PlatformTools.correctScrollView_Item(view, item, index);
		SpringPanel spring = view.GetComponent<SpringPanel>();
		if (float.IsNaN(target))
		{
			Assert.Null(spring);
			return;
		}
		Assert.True(spring.enabled);
		Assert.Equal(axis * target, spring.target);
	}
}
