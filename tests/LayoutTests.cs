/*
 * Checks three layout helpers in a built scene: side docking under the tagged main camera at a
 * 1136×640 screen, TextMesh rescaling that applies once per work request, and timed
 * self-destruction.
 */
using UnityEngine;
using Xunit;
using static RaceScene;

public class LayoutTests : SceneTest
{
	[Fact]
	public void DockingMovesObjectsForTheScreensAspect()
	{
		Screen.width = 1136;
		Screen.height = 640;
		// The ui object starts inactive so the camera tag and both docking components are in place
		// before SetActive(true) starts them.
		GameObject ui = Go("ui", null, false);
		ui.AddComponent<Camera>().tag = "MainCamera";
		DockToSides left = Go("back", ui.transform).AddComponent<DockToSides>();
		left.transform.position = new Vector3(0, 0, 10);
		DockToSide wide = Go("wide", ui.transform).AddComponent<DockToSide>();
		wide.aspectMove = new Vector2(16, 9);
		wide.moveOffset = new Vector3(1, 0, 0);
		ui.SetActive(true);
		Scene.Frame();
		Assert.Equal(-1.70f, left.transform.position.x, 2);
		Assert.Equal(1, wide.transform.position.x);
	}

	[Fact]
	public void FixAllTextMeshScalesOncePerTick()
	{
		FixAllTextMesh fix = Go("ui").AddComponent<FixAllTextMesh>();
		TextMesh text = Text("label", fix.transform);
		text.fontSize = 10;
		text.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);
		text.gameObject.AddComponent<BoxCollider>().size = new Vector3(2, 1, 1);
		fix.work = true;
		fix.gameObject.SendMessage("OnDrawGizmos");
		fix.gameObject.SendMessage("OnDrawGizmos");
		// Two gizmo passes still give a single tripling: fontSize 10 becomes 30, scale 0.3 becomes
		// 0.1 and collider size 2,1,1 becomes 6,3,3, so the second pass must not scale again.
		Assert.Equal(30, text.fontSize);
		Assert.Equal(new Vector3(0.1f, 0.1f, 0.1f), text.transform.localScale);
		Assert.Equal(new Vector3(6, 3, 3), text.GetComponent<BoxCollider>().size);
	}

	[Fact]
	public void DestroyAfterTimeRemovesTheObject()
	{
		GameObject smoke = Go("smoke");
		smoke.AddComponent<DestroyAfterTime>().time = 0.5f;
		Scene.Run(0.45f);
		// Unity's object bool turns false once the object is destroyed; 0.45 s falls short of the
		// 0.5 s time, while 0.55 s in total passes it.
		Assert.True(smoke);
		Scene.Run(0.1f);
		Assert.False(smoke);
	}
}
