/*
 * Tests the PlatformTools helpers on objects made in a fresh world. The helpers scroll a list so
 * an item fits its clip window, restack NGUI panel depths above another tree, and parent, find and
 * clear objects. Others merge child meshes, load textures, read and copy StreamingAssets and
 * Resources files, capture the screen to PNG, and create directories and files through FileTool.
 * Several helpers report through the log, which AnalyticsTests.Logged collects so the tests can
 * compare the lines.
 */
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
		panel.baseClipRegion = new Vector4 { z = 400, w = 400 };
		Vector3 axis = horizontal ? Vector3.right : Vector3.up;
		view.transform.localPosition = axis * scroll;
		// Position and clip offset move by the same amount in opposite directions, as a scrolled
		// panel does. So the 400 window stays at -200 to 200, and an item shows at its local
		// position plus scroll.
		panel.clipOffset = new Vector2(axis.x * -scroll, axis.y * -scroll);
		UIGrid grid = Child(view, "grid").AddComponent<UIGrid>();
		grid.cellWidth = 100;
		grid.cellHeight = 100;
		GameObject item = Child(grid.gameObject, "item");
		// Vertical grids run downward, putting item i at y = -100·i; horizontal ones put it at x =
		// +100·i.
		item.transform.localPosition = horizontal ? Vector3.right * (index * 100f) : Vector3.up * (-index * 100f);

		PlatformTools.correctScrollView_Item(view, item, index);
		SpringPanel spring = view.GetComponent<SpringPanel>();
		// Worked case, vertical with scroll 0 and index 3: the item's cell spans -350 to -250, so
		// moving the view to 150 brings it to -200 to -100, flush with the bottom. Index 1 spans
		// -150 to -50, fully inside, so no SpringPanel is added.
		if (float.IsNaN(target))
		{
			Assert.Null(spring);
			return;
		}
		// Scroll 300 with index 0 goes the other way: the target 150 leaves the cell at 100 to
		// 200, flush with the top edge.
		Assert.True(spring.enabled);
		Assert.Equal(axis * target, spring.target);
	}

	static UIPanel Panel(GameObject parent, string name, int depth, bool active = true)
	{
		GameObject go = parent == null ? new GameObject(name) : Child(parent, name);
		go.SetActive(active);
		UIPanel panel = go.AddComponent<UIPanel>();
		panel.depth = depth;
		return panel;
	}

	[Fact]
	public void PanelsGoAboveTheHighestPanelOfTheBaseInTheirOwnOrder()
	{
		World.Fresh();
		GameObject baseObj = Panel(null, "base", 3).gameObject;
		Panel(baseObj, "hidden", 9, false);
		GameObject top = Panel(null, "top", 5).gameObject;
		UIPanel a = Panel(top, "a", 2), b = Panel(top, "b", 5), c = Panel(top, "c", 1);
		// The inactive child still counts, giving 9; an object without panels gives int.MinValue.
		Assert.Equal(9, PlatformTools.getPanelMaxDeath(baseObj));
		Assert.Equal(int.MinValue, PlatformTools.getPanelMaxDeath(new GameObject("none")));

		// Panels under top are renumbered from 10 upward in order of their old depths 1, 2, 5, 5.
		// On the tie, top goes ahead of its child b.
		PlatformTools.addObjTopObj(top, baseObj);
		Assert.Equal(new[] { 10, 11, 12, 13 }, new[] { c.depth, a.depth, top.GetComponent<UIPanel>().depth, b.depth });

		GameObject noPanel = new GameObject("plain");
		UIPanel inside = Panel(noPanel, "inside", 4);
		// An object with no UIPanel of its own only logs one message and leaves its child panels'
		// depths alone.
		Assert.Equal(new[] { "传入参数非UIPanel" }, AnalyticsTests.Logged(() => PlatformTools.orderPanelDeath(noPanel, 100)));
		Assert.Equal(4, inside.depth);
	}

	[Fact]
	public void SceneHelpersParentFindAndClearObjects()
	{
		World.Fresh();
		GameObject parent = new GameObject("parent");
		parent.layer = 5;
		GameObject go = new GameObject("go");
		go.transform.localPosition = new Vector3(3, 4, 5);
		go.transform.localScale = Vector3.zero;
		// setPresent returns the child it parents. It resets local position to zero and scale to
		// one, and takes the parent's layer.
		Assert.Same(go, PlatformTools.setPresent(parent, go));
		Assert.Same(parent.transform, go.transform.parent);
		Assert.Equal((Vector3.zero, Vector3.one, 5), (go.transform.localPosition, go.transform.localScale, go.layer));
		Assert.Equal(new Vector3(1, 2, 3), PlatformTools.copyVector3(new Vector3(1, 2, 3)));

		new GameObject("hidden").hideFlags = HideFlags.HideAndDontSave;
		// Only the visible scene object is logged; the HideAndDontSave one is skipped.
		Assert.Equal(new[] { "parent" }, AnalyticsTests.Logged(PlatformTools.FindGameObject));

		Child(parent, "off").SetActive(false);
		// With false only active children go, so the inactive one stays; with true it goes as
		// well.
		PlatformTools.clearChildImmediate(parent, false);
		Assert.Equal("off", parent.transform.GetChild(0).name);
		Assert.Equal(1, parent.transform.childCount);
		PlatformTools.clearChildImmediate(parent, true);
		Assert.Equal(0, parent.transform.childCount);
		Child(parent, "a");
		Child(parent, "b");
		// clearChild leaves the children in place until a frame runs.
		PlatformTools.clearChild(parent);
		Assert.Equal(2, parent.transform.childCount);
		Engine.Frame(0.1f);
		Assert.Equal(0, parent.transform.childCount);
	}

	[Fact]
	public void CombineMeshJoinsTheChildMeshesUnderTheRoot()
	{
		World.Fresh();
		GameObject root = new GameObject("root");
		BaseObject owner = root.AddComponent<BaseObject>();
		Mesh[] meshes = { new Mesh(), new Mesh() };
		Material[] mats = { new Material(Shader.Find("A")), new Material(Shader.Find("B")) };
		for (int i = 0; i < 2; i++)
		{
			GameObject part = Child(root, "part" + i);
			part.transform.localPosition = new Vector3(i * 10, 0, 0);
			part.AddComponent<MeshFilter>().sharedMesh = meshes[i];
			part.AddComponent<MeshRenderer>().sharedMaterial = mats[i];
		}
		// The part objects are switched off. The root takes their materials in child order, and
		// the combined mesh keeps each child's mesh with its offset from the root.
		PlatformTools.combineMesh(owner);
		Assert.False(root.transform.GetChild(1).gameObject.activeSelf);
		Assert.Equal(mats, root.GetComponent<MeshRenderer>().sharedMaterials);
		List<CombineInstance> parts = root.GetComponent<MeshFilter>().mesh.parts;
		Assert.Equal(meshes, new[] { parts[0].mesh, parts[1].mesh });
		Assert.Equal(Matrix4x4.TS(new Vector3(10, 0, 0), Vector3.one), parts[1].transform);
	}

	[Fact]
	public void LoadImageFromBytesAndFromAnAddress()
	{
		string dir = World.Fresh();
		UITexture head = new GameObject("head").AddComponent<UITexture>();
		byte[] raw = { 1, 2, 3, 4, 5, 6 };
		// The raw bytes go unchanged into a 2 by 1 DXT1 texture set on head.
		PlatformTools.loadImage(raw, 2, 1, head);
		Texture2D tex = (Texture2D)head.mainTexture;
		Assert.Equal((2, 1, TextureFormat.DXT1), (tex.width, tex.height, tex.format));
		Assert.Equal(raw, tex.GetRawTextureData());

		string file = Path.Combine(dir, "flag.png");
		File.WriteAllBytes(file, new Texture2D(3, 5, TextureFormat.RGB24, false).EncodeToPNG());
		object loaded = null;
		// The file variant is a coroutine, so the callback waits a frame. The texture's size comes
		// from the PNG, 3 by 5, not from the 1 and 1 passed in.
		head.StartCoroutine(PlatformTools.loadImage(file, 1, 1, obj => loaded = obj));
		Engine.Frame(0.1f);
		Assert.Equal((3, 5), (((Texture2D)loaded).width, ((Texture2D)loaded).height));
	}

	[Fact]
	public void StreamingAssetsAndResourcesAreReadCopiedOnceAndMissingOnesGiveNull()
	{
		string dir = World.Fresh();
		// The path is dataPath, then /StreamingAssets, then the argument as given.
		Assert.Equal(Application.dataPath + "/StreamingAssets/def/Build.bin", PlatformTools.getStreamingAssets("/def/Build.bin"));
		string file = Path.Combine(Application.streamingAssetsPath, "platformtest.bin");
		string resource = Path.Combine(Application.dataPath, "Resources", "platformtest.bytes");
		string copy = Path.Combine(dir, "copy.bin"), kept = Path.Combine(dir, "kept.bin");
		byte[] data = { 0, 0, 0, 42 };
		// These files go into the shared StreamingAssets and Resources folders, so finally deletes
		// them even when an assertion fails.
		try
		{
			File.WriteAllBytes(file, data);
			File.WriteAllBytes(resource, new byte[] { 1, 2 });
			// getStreamingAssetsBytes takes the name without a leading slash, and
			// getStreamingAssetsData takes it with one. getDataInputStream reads the Resources
			// asset by name, without .bytes.
			Assert.Equal(data, PlatformTools.getStreamingAssetsBytes("platformtest.bin"));
			Assert.Equal(4, PlatformTools.getStreamingAssetsData("/platformtest.bin").available());
			Assert.Equal(2, PlatformTools.getDataInputStream("platformtest").available());
			File.WriteAllBytes(kept, new byte[] { 9 });
			PlatformTools.StreamingAssetsCopyTo("platformtest.bin", copy);
			// Copying onto an existing file leaves it as it was, so kept still holds 9.
			PlatformTools.StreamingAssetsCopyTo("platformtest.bin", kept);
		}
		finally
		{
			File.Delete(file);
			File.Delete(resource);
		}
		Assert.Equal(data, File.ReadAllBytes(copy));
		Assert.Equal(new byte[] { 9 }, File.ReadAllBytes(kept));
		string missing = Application.streamingAssetsPath + "/missing.bin";
		// Each missing file gives null and logs one line with the full path.
		Assert.Equal(new[] { "未读取到文件=" + missing, "未读取到文件=" + missing }, AnalyticsTests.Logged(() =>
		{
			Assert.Null(PlatformTools.getStreamingAssetsBytes("missing.bin"));
			Assert.Null(PlatformTools.getStreamingAssetsData("/missing.bin"));
		}));
	}

	[Fact]
	public void CutScreenCaptureWritesAPngOfTheSizeAndHandsOverTheTexture()
	{
		World.Fresh();
		object shot = null;
		MonoBehaviour host = new GameObject("host").AddComponent<BaseObject>();
		List<string> log = AnalyticsTests.Logged(() =>
		{
			host.StartCoroutine(PlatformTools.CutScreenCapture(0, 0, 6, 4, obj => shot = obj, null));
			Engine.Frame(0.1f);
		});
		// The capture logs the PNG's path after a fixed prefix, which is how the test finds the
		// file.
		string png = log[0].Substring("imgPath====".Length);
		byte[] bytes = File.ReadAllBytes(png);
		File.Delete(png);
		Assert.StartsWith(Application.persistentDataPath + "/screencapture", png);
		Assert.Equal(new byte[] { 0x89, (byte)'P', (byte)'N', (byte)'G' }, bytes[0..4]);
		// In a PNG, bytes 16 to 23 hold the IHDR width and height as big-endian 32-bit numbers,
		// here 6 and 4.
		Assert.Equal(new byte[] { 0, 0, 0, 6, 0, 0, 0, 4 }, bytes[16..24]);
		Assert.Equal((6, 4), (((Texture2D)shot).width, ((Texture2D)shot).height));
	}

	[Fact]
	public void FileToolMakesDirectoriesAndFiles()
	{
		string file = Path.Combine(World.Fresh(), "a", "b", "data.bin");
		// CreateDirectory is given a file path and makes only the folders above it.
		FileTool.CreateDirectory(file);
		Assert.True(Directory.Exists(Path.GetDirectoryName(file)));
		Assert.False(FileTool.isExist(file));
		Assert.Equal(new[] { "文件位置：" + file }, AnalyticsTests.Logged(() => FileTool.CreatFile(file, new byte[] { 7, 8 })));
		Assert.True(FileTool.isExist(file));
		Assert.Equal(new byte[] { 7, 8 }, File.ReadAllBytes(file));
	}
}
