/*
 * Each test resets the world with World.Fresh, then loads a prefab or builds a GameObject by hand,
 * runs frames with Engine.Frame or Engine.Advance, and reads sprites, positions and shader
 * properties. The tests cover looping spine views, the panel depth a spine view restores, the
 * two-image scrolling waves and how they leapfrog, and UISprite_shader's material switching,
 * hiding and timed flow-light sweep.
 */
using UnityEngine;
using Xunit;

public class EffectsTests
{
	/// <summary>
	/// Instantiates a new copy of the named prefab from the Prefabs resource folder and returns its
	/// component of type T.
	/// </summary>
	static T Load<T>(string prefab) where T : Component
	{
		return Object.Instantiate(Resources.Load<GameObject>("Prefabs/" + prefab)).GetComponent<T>();
	}

	[Fact]
	public void UispinetestLoopsTheSmokeOnItsFourViews()
	{
		World.Fresh();
		uispinetest test = Load<uispinetest>("uispinetest");
		Engine.Advance(2.5f);
		UISpineAni[] views = test.GetComponentsInChildren<UISpineAni>();
		Assert.Equal(4, views.Length);
		foreach (UISpineAni view in views)
		{
			Assert.Equal(spinetype.title, view.type);
			Assert.True(view.animation.loop);
			Assert.Equal("Eff01_Smoke", view.animation.AnimationName);
			Assert.True(view.animation.state.GetCurrent(0).Loop);
		}
	}

	[Fact]
	public void UISpineAniKeepsItsDepth()
	{
		World.Fresh();
		GameObject go = new GameObject("spine");
		UIPanel panel = go.AddComponent<UIPanel>();
		UISpineAni ani = go.AddComponent<UISpineAni>();
		// setdep stores 7 and writes it to the panel; refredep puts the stored 7 back after the
		// panel was changed to 2.
		ani.setdep(7);
		Assert.Equal(7, panel.depth);
		panel.depth = 2;
		ani.refredep();
		Assert.Equal(7, panel.depth);
	}

	[Fact]
	public void WavesSetTheirImagesAndScroll()
	{
		World.Fresh();
		waves w = Load<waves>("waves");
		w.setimg("wave2");
		// With x scale 0.5 the second image sits one scaled width along: 3026 × 0.5 = 1513.
		w.setScaleWidth(new Vector3(0.5f, 1f, 1f), 2000);
		w.setdep(4);
		w.setpos(new Vector3(10, 20, 0));
		w.setspeed(20);
		Assert.Equal(new[] { "wave2", "wave2" }, new[] { w.img1.spriteName, w.img2.spriteName });
		Assert.Equal(new[] { 3026, 3026, 4, 4 }, new[] { w.img1.width, w.img2.width, w.img1.depth, w.img2.depth });
		Assert.Equal(new Vector3(0.5f, 1f, 1f), w.img2.transform.localScale);
		Assert.Equal(new Vector3(1513, 0, 0), w.img2.transform.localPosition);
		Assert.Equal(new Vector3(10, 20, 0), w.transform.localPosition);
		for (int i = 0; i < 10; i++)
		{
			Engine.Frame(0.02f);
		}
		// Five moves of 20 / 10.
		Assert.Equal(new Vector3(-10, 0, 0), w.transform.Find("aniobj").localPosition);
	}

	/// <summary>
	/// The images sit at -(offim - 1) and -offim widths, offim being the widths scrolled, rounded up.
	/// </summary>
	[Theory]
	[InlineData(1, 0f, 0f, 3026f)]
	[InlineData(2, -1513f, 3026f, 0f)]
	[InlineData(4, -3026f, 6052f, 3026f)]
	[InlineData(6, -4539f, 6052f, 3026f)]
	[InlineData(8, -6052f, 9078f, 6052f)]
	public void WavesLeapfrogEveryWidthScrolled(int frames, float offx, float img1x, float img2x)
	{
		World.Fresh();
		waves w = Load<waves>("waves");
		// Scale one keeps the width at 3026, and speed 15130 moves 1513, half a width, every
		// second frame, so 8 frames scroll two widths.
		w.setScaleWidth(Vector3.one, 2000);
		w.setspeed(15130);
		for (int i = 0; i < frames; i++)
		{
			Engine.Frame(0.02f);
		}
		Assert.Equal(new Vector3(offx, 0, 0), w.transform.Find("aniobj").localPosition);
		Assert.Equal(new Vector3(img1x, 0, 0), w.img1.transform.localPosition);
		Assert.Equal(new Vector3(img2x, 0, 0), w.img2.transform.localPosition);
	}

	[Fact]
	public void UISpriteShaderSwitchesMaterialsAndHides()
	{
		World.Fresh();
		GameObject root = new GameObject("panel");
		root.AddComponent<UIPanel>();
		GameObject go = new GameObject("button");
		go.transform.parent = root.transform;
		BoxCollider box = go.AddComponent<BoxCollider>();
		UISprite_shader s = go.AddComponent<UISprite_shader>();
		Material normal = s.material;
		// SetGray swaps in a new material on the MaskGray2 shader that keeps the original main
		// texture.
		s.SetGray();
		Assert.Equal("Custom/MaskGray2", s.material.shader.name);
		Assert.Same(normal.mainTexture, s.material.mainTexture);
		s.SetWhite();
		Assert.Equal("Custom/MaskWhite", s.material.shader.name);
		// SetNormal restores the very material instance the sprite started with.
		s.SetNormal();
		Assert.Same(normal, s.material);
		// Disabling turns off the collider and greys the sprite; enabling undoes both and brings
		// back the original material.
		s.SetEnabled(false);
		Assert.False(box.enabled);
		Assert.Equal("Custom/MaskGray2", s.material.shader.name);
		s.SetEnabled(true);
		Assert.True(box.enabled);
		Assert.Same(normal, s.material);
		// SetVisible hides by scaling to zero rather than deactivating the object.
		s.SetVisible(false);
		Assert.Equal(Vector3.zero, go.transform.localScale);
		s.SetVisible(true);
		Assert.Equal(Vector3.one, go.transform.localScale);
	}

	[Fact]
	public void UISpriteShaderFlowLightSweepsHidesAndRestarts()
	{
		World.Fresh();
		UISprite_shader s = new GameObject("button").AddComponent<UISprite_shader>();
		s.width = 64;
		s.height = 128;
		// setLiuguang writes the sprite's size and place as atlas fractions: 64/1024 = 0.0625,
		// 128/1024 = 0.125, and y offset 1 − 0.125 = 0.875.
		s.setLiuguang();
		Material m = s.material;
		Assert.Equal("Custom/TransparentMaskFlow", m.shader.name);
		// The placeholder atlas is 1024 square, with the sprite at its origin.
		Assert.Equal(new[] { 0.0625f, 0.125f, 0f, 0.875f },
			new[] { m.GetFloat("_WidthRate"), m.GetFloat("_HeightRate"), m.GetFloat("_XOffset"), m.GetFloat("_YOffset") });
		// After one 0.1 s frame the sweep is on and its offset has advanced to 0.02.
		Engine.Frame(0.1f);
		Assert.Equal(1f, m.GetFloat("_IsOpenFlowLight"));
		Assert.Equal(0.02f, m.GetFloat("_FlowLightOffset"), 4);
		// Taken together, these checks show the sweep is off at 5 s, still off at 7.4 s, and
		// running again at 8 s.
		Engine.Advance(4.9f, 0.1f);
		Assert.Equal(0f, m.GetFloat("_IsOpenFlowLight"));
		Engine.Advance(2.4f, 0.1f);
		Assert.Equal(0f, m.GetFloat("_IsOpenFlowLight"));
		Engine.Advance(0.6f, 0.1f);
		Assert.Equal(1f, m.GetFloat("_IsOpenFlowLight"));
		Assert.InRange(m.GetFloat("_FlowLightOffset"), 0.02f, 0.2f);
		// Back to normal, the sprite draws on without the sweep.
		s.SetEnabled(true);
		Engine.Frame(0.1f);
		Assert.NotEqual("Custom/TransparentMaskFlow", s.material.shader.name);
	}
}
