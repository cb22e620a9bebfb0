/*
 * Scene-level tests drive a set of UI, camera, input and helper components through the Host frame
 * loop and check positions, states and side effects after each step. Every test starts from
 * Host.Clear or Fresh.Quiz, so scene objects and input from earlier tests don't leak in. Input, GL
 * and GUILayout are set or read directly to stand in for player actions and drawn output.
 */
using System.Linq;
using UnityEngine;
using ZALLENIX;
using Xunit;

public class SceneToolTests
{
	/// <summary>
	/// Each Host.Step(Frame) advances the scene by one frame of this length.
	/// </summary>
	const float Frame = QuizScene.Frame;

	/// <summary>A StateSprite whose state objects are children named after the states.</summary>
	static StateSprite Sprite(string name, params string[] states)
	{
		var go = new GameObject(name);
		var sprite = go.AddComponent<StateSprite>();
		sprite.StateObjs = states.Select(s => QuizScene.Child(go, s)).ToArray();
		return sprite;
	}

	/// <summary>
	/// Unit vector from one point to another; the camera tests compare it with a camera's forward
	/// to check that the camera looks at a point.
	/// </summary>
	static Vector3 Direction(Vector3 from, Vector3 to)
	{
		return (to - from).normalized;
	}

	[Fact]
	public void LevelPagesAreLaidOutWithDotsAndArrowsFollowADragAndClear()
	{
		Host.Clear();
		var root = new GameObject("Levels");
		var clip = root.AddComponent<LevelPageClip>();
		var dots = QuizScene.Child(root, "Dots");
		dots.AddComponent<Dots>();
		dots.AddComponent<ObjectTable>()._ObjectWidth = 20;
		QuizScene.Child(root, "Pages");
		clip.view = root.AddComponent<UIDraggablePanel>();
		clip.leftArrow = Sprite("Left", "Arrow", "Arrow-inactive");
		clip.rightArrow = Sprite("Right", "Arrow", "Arrow-inactive");
		Host.Step(Frame);
		var pages = Enumerable.Range(0, 3).Select(i => new GameObject("Page" + i)).ToArray();
		foreach (var page in pages) clip.AddPage(page, page.name, Sprite("Dot", "Dot", "Dot-inactive").gameObject);
		clip.Process(2);
		Host.Step(Frame);

		// Pages are spaced 1136 apart, so page index 2 sits at 2 × 1136 = 2272.
		Assert.Equal(new Vector3(2272, 0, 0), pages[2].transform.localPosition);
		// Three dots 20 wide are centred on the strip, so the first is at -20 and the others at 0
		// and 20.
		Assert.Equal(new Vector3(-20, 0, 0), dots.transform.GetChild(0).localPosition);
		Assert.Equal(new[] { "Dot-inactive", "Dot", "Dot-inactive" }, Enumerable.Range(0, 3).Select(i => dots.transform.GetChild(i).GetComponent<StateSprite>().CurrentState));
		Assert.True(dots.transform.GetChild(1).GetChild(0).gameObject.activeSelf);
		// The expected page index is negative: with the middle page shown it is -1, and the last
		// page is -2.
		Assert.Equal(-1, clip.view.PageIndex.x);
		Assert.Equal("Arrow", clip.leftArrow.CurrentState);
		Assert.Equal("Arrow", clip.rightArrow.CurrentState);

		// A drag of -5 overshoots three pages but stops at -2, the last page, which turns the
		// right arrow inactive; the later drag of 2 likewise stops at the first page.
		clip.view.Drag(-5);
		Assert.Equal(-2, clip.view.PageIndex.x);
		Assert.Equal("Arrow-inactive", clip.rightArrow.CurrentState);
		clip.view.Drag(2);
		Assert.Equal("Arrow-inactive", clip.leftArrow.CurrentState);

		clip.view.Drag(-1);
		clip.ClearListViewPages();
		Host.Step(Frame);
		// The pages are expected to be destroyed after one frame, and the view goes back to page
		// 0.
		Assert.True(pages[0] == null);
		Assert.False(clip.isBuild);
		Assert.Equal(0, clip.view.PageIndex.x);
	}

	[Fact]
	public void TimedObjectGoesBackToThePoolAfterItsLifetime()
	{
		Host.Clear();
		var pool = new ObjPoolManager();
		var prefab = new GameObject("Spark");
		prefab.AddComponent<SelfDestoryObj>().LifeTime = 1;
		Resources.Add("Spark", prefab);
		var spark = pool.CreateGameObjectFromPrefab(new GameObject("Root").transform, "", "Spark");
		// LifeTime is 1, and the object is expected to still be active after 18 steps and back in
		// the pool (inactive) after 22 in all.
		Fresh.Steps(18);
		Assert.True(spark.activeSelf);
		Fresh.Steps(4);
		Assert.False(spark.activeSelf);
		Assert.Equal(1, spark.GetComponent<SelfDestoryObj>().CurrentLiftTime);
	}

	[Fact]
	public void FollowAndFreeCamerasSitBackAndUpFromTheTargetAndLookAtIt()
	{
		Host.Clear();
		var target = new GameObject("Car").transform;
		target.localPosition = new Vector3(1, 0, 0);
		var follow = new GameObject("Follow").AddComponent<FollowCamera>();
		var free = new GameObject("Free").AddComponent<FreeCamera>();
		follow.obj = free.obj = target;
		follow.distance = free.distance = 4;
		follow.height = free.height = 2;
		Host.Step(Frame);
		foreach (var camera in new[] { follow.transform, free.transform })
		{
			// The target is at x = 1, so a distance of 4 puts the camera at x = 1 - 4 = -3, and a
			// height of 2 puts it at y = 2.
			Assert.Equal(new Vector3(-3, 2, 0), camera.position);
			Assert.Equal(Direction(camera.position, target.position), camera.forward);
		}
	}

	[Fact]
	public void ShowCarCameraOrbitsByDragCoastsZoomsResetsAndTurnsTheCar()
	{
		Host.Clear();
		var camera = new GameObject("Main Camera").AddComponent<Camera>();
		var orbit = new GameObject("Orbit").AddComponent<ShowCarCamera>();
		orbit.target = new GameObject("Car").transform;
		Host.Step(Frame);
		// The starting orbit angles are 270 and 25.
		Assert.Equal(270, orbit.x);
		Assert.Equal(25, orbit.y);
		// The expected camera-to-target distance treats 2.95 and the 0.3 height of the look point
		// as two sides of a right triangle, checked to 3 decimals.
		Assert.Equal(System.Math.Sqrt(0.09 + 2.95 * 2.95), (camera.transform.position - orbit.target.position).magnitude, 3);
		Assert.Equal(Direction(camera.transform.position, new Vector3(0, 0.3f, 0)), camera.transform.forward);

		Input.SetMouseButton(0, true);
		Input.SetAxis("Mouse X", 10);
		Input.SetAxis("Mouse Y", 5);
		// While the button is held, Mouse X 10 and Mouse Y 5 add 10 and 5 to the angles in one
		// frame.
		Host.Step(Frame);
		Assert.Equal(280, orbit.x);
		Assert.Equal(30, orbit.y);
		var dragged = camera.transform.position;
		Input.SetMouseButton(0, false);
		// After release the orbit keeps coasting: the next frame adds the same 10 and 5 again.
		Host.Step(Frame);
		Assert.Equal(290, orbit.x);
		Assert.Equal(35, orbit.y);
		Assert.NotEqual(dragged, camera.transform.position);
		// Over 60 more frames x rises only 30 and y only 15, so the coasting has to slow down and
		// stop instead of adding 10 each frame.
		Fresh.Steps(60);
		Assert.Equal(320, orbit.x);
		Assert.Equal(50, orbit.y);

		Input.SetAxis("Mouse ScrollWheel", 0.5f);
		Host.Step(Frame);
		// A scroll of 0.5 pulls the distance in from 2.95 to 2.45.
		Assert.Equal(2.45f, orbit.distance, 4);
		orbit.reset();
		Assert.Equal(270, orbit.x);
		Assert.Equal(2.95f, orbit.distance, 4);
		// Turning the car by 90 points it along +x.
		orbit.CarMove(90);
		Assert.Equal(new Vector3(1, 0, 0), orbit.target.forward);
	}

	/// <summary>
	/// Presses at fromX for one frame, moves to toX and releases, then runs 60 frames so the lane
	/// change can finish.
	/// </summary>
	static void Swipe(float fromX, float toX)
	{
		Input.mousePosition = new Vector3(fromX, 100, 0);
		Input.SetMouseButton(0, true);
		Host.Step(Frame);
		Input.mousePosition = new Vector3(toX, 100, 0);
		Input.SetMouseButton(0, false);
		Fresh.Steps(60);
	}

	[Fact]
	public void ASwipeMovesTheCharacterToTheLaneOnThatSide()
	{
		Host.Clear();
		var runner = new GameObject("Runner");
		runner.AddComponent<CharctarContorl>();
		// A swipe with no sideways movement still ends in the lane at z = 2; a leftward swipe
		// gives z = -2 and a rightward one z = 2 again.
		Swipe(500, 500);
		Assert.Equal(new Vector3(0, 0, 2), runner.transform.position);
		Swipe(900, 600);
		Assert.Equal(new Vector3(0, 0, -2), runner.transform.position);
		Swipe(300, 500);
		Assert.Equal(new Vector3(0, 0, 2), runner.transform.position);
	}

	[Fact]
	public void AClickOnTheObjectCallsTheNamedMethodOnce()
	{
		var quiz = Fresh.Quiz();
		var button = new GameObject("Button");
		button.transform.position = new Vector3(0, 0, 5);
		button.AddComponent<Collider>();
		var click = button.AddComponent<ClickCallFun>();
		click.camera = new GameObject("Camera").AddComponent<Camera>();
		click.Function = quiz.Bullets;
		click.FunctionName = "ShowOneLetter";

		// This first press happens before the mouse is placed over the button, and the coin check
		// after it expects no charge yet.
		Input.SetMouseButton(0, true);
		Fresh.Steps(2);
		Input.SetMouseButton(0, false);
		// 568, 320 is the screen centre, where the camera ray meets the button 5 units in front.
		Input.mousePosition = new Vector3(568, 320, 0);
		Host.Step(Frame);
		Assert.Equal(5000, LevelSvc.instance.Coin);
		Input.SetMouseButton(0, true);
		Fresh.Steps(3);
		// Holding the button for three frames costs 10 coins only once, so the named method runs
		// once per press and not once per frame.
		Assert.Equal(4990, LevelSvc.instance.Coin);
	}

	[Fact]
	public void MouseStrokesAreDrawnAsLinesAndOnePointStrokesDropped()
	{
		Host.Clear();
		new GameObject("Pad").AddComponent<GLLineRender>().material = new Material();
		Input.mousePosition = new Vector3(100, 320, 0);
		Input.SetMouseButton(0, true);
		Host.Step(Frame);
		Input.mousePosition = new Vector3(568, 160, 0);
		Host.Step(Frame);
		Input.SetMouseButton(0, false);
		Host.Step(Frame);
		// Screen points are scaled to 0..1 over a 1136 × 640 screen: 100 becomes 100/1136, and y
		// 320 becomes 320/640 = 0.5.
		Assert.Contains(new Vector3(100 / 1136f, 0.5f, 0), GL.Vertices);
		Assert.Contains(new Vector3(0.5f, 0.25f, 0), GL.Vertices);
		// The pad also shows a label with the current mouse x, here 568.
		Assert.Contains("当前鼠标x的位置：568", GUILayout.Labels);

		Input.SetMouseButton(0, true);
		Host.Step(Frame);
		Input.SetMouseButton(0, false);
		Host.Step(Frame);
		// The second press is released on the next frame without any movement, so that stroke has
		// a single point and adds no vertices; the count stays at the 2 from the first stroke.
		Assert.Equal(2, GL.Vertices.Count);
	}

	[Fact]
	public void ResetButtonReplaysEveryParticleSystemBelow()
	{
		Host.Clear();
		var effects = new GameObject("Effects");
		effects.AddComponent<ResetAllEffect>();
		var smoke = QuizScene.Child(effects, "Smoke").AddComponent<ParticleSystem>();
		var spark = QuizScene.Child(smoke.gameObject, "Spark").AddComponent<ParticleSystem>();
		Host.Step(Frame);
		// The nested system is not playing before the button is pressed, so any playing afterwards
		// comes from the reset.
		Assert.False(spark.isPlaying);
		GUILayout.Press("Reset");
		Host.Step(Frame);
		Assert.True(smoke.isPlaying && spark.isPlaying);
	}

	[Fact]
	public void AnimationHelpersSetSpeedPlayStopAndTellPlaying()
	{
		Host.Clear();
		var role = new GameObject("Role");
		var arm = QuizScene.Child(role, "Arm").AddComponent<Animation>();
		var hand = QuizScene.Child(arm.gameObject, "Hand").AddComponent<Animation>();
		foreach (var anim in new[] { arm, hand }) anim.AddClip(new AnimationClip { length = 1 }, "Wave");
		AnimationControl.ChangeAnimationSpeed(role.transform, 2);
		// The speed change also reaches the Animation on the grandchild.
		Assert.Equal(2, hand["Wave"].speed);
		AnimationControl.AnimationEnable(role.transform, false);
		// Disabling sets the speed to 0.3; the clip is not stopped.
		Assert.Equal(0.3f, hand["Wave"].speed);
		AnimationControl.AnimationEnable(role.transform, true);

		AnimationControl.PlayAnimWithEvent(role, "Wave");
		Assert.True(AnimationControl.AnimWithEventIsPlaying(role, "Wave"));
		// Only the Animation on Arm starts playing; the one on Hand below it does not.
		Assert.False(hand.IsPlaying("Wave"));
		// After 21 frames the clip, which is 1 long, has ended.
		Fresh.Steps(21);
		Assert.False(AnimationControl.AnimWithEventIsPlaying(role, "Wave"));

		AnimationControl.PlayAnimWithEvent(role, "Wave", WrapMode.Loop);
		Fresh.Steps(21);
		Assert.True(arm.IsPlaying("Wave"));
		AnimationControl.StopAnmiWithEvent(role, "Wave");
		Assert.False(arm.IsPlaying("Wave"));

		AnimationControl.PlayAnimationWithEvent(role, "Wave");
		Assert.True(hand.IsPlaying("Wave"));
		// Stopping everything reaches Arm but leaves the clip on Hand playing.
		AnimationControl.StopAllAnimWithEvent(role);
		Assert.False(arm.IsPlaying("Wave"));
		Assert.True(hand.IsPlaying("Wave"));
	}

	[Fact]
	public void SceneHelpersFindAttachListSetLayersAndDestroyChildren()
	{
		Host.Clear();
		var root = new GameObject("Root");
		var body = QuizScene.Child(root, "Body");
		var wheel = QuizScene.Child(body, "Wheel");
		var light = new GameObject("Light");
		// The search goes below direct children, so the grandchild is found; an unknown name gives
		// null.
		Assert.Same(wheel, GameObjectUtil.Find(root.transform, "Wheel"));
		Assert.Null(GameObjectUtil.Find(root.transform, "Door"));

		GameObjectUtil.AttachToRoot(root.transform, light.transform, new Vector3(1, 2, 3));
		Assert.Equal(new Vector3(1, 2, 3), light.transform.localPosition);
		// Only direct children are listed, in order, so Wheel under Body is left out.
		Assert.Equal(new[] { body.transform, light.transform }, ModelUtility.getChildList(root.transform));

		RenderControl.SetObjectLayer(root.transform, 9);
		Assert.Equal(9, wheel.layer);
		// The layer is set on the root as well as on every object below it.
		Assert.Equal(9, root.layer);

		GameObjectUtil.DestoryAllChildren(root.transform);
		// Removal needs a frame to take effect; until then childCount still counts the children.
		Host.Step(Frame);
		Assert.Equal(0, root.transform.childCount);
		Assert.True(wheel == null);
	}

	[Fact]
	public void PanelHelpersShowHideFindSetTextDeleteAndFormat()
	{
		Host.Clear();
		var panel = new GameObject("Panel");
		panel.AddComponent<UIPanel>();
		var title = QuizScene.Child(panel, "Title");
		var text = title.AddComponent<TextMesh>();
		var shade = title.AddComponent<Renderer>();
		var hit = panel.AddComponent<Collider>();
		QuizScene.Child(panel, "OK").AddComponent<UIButton>();

		EZUIUtility.HidePanel("Panel");
		Assert.Equal(GameDefines.HidePanelPos, panel.transform.localPosition);
		// Hiding moves the panel to HidePanelPos and also turns off its renderers and colliders,
		// child ones included.
		Assert.False(shade.enabled || hit.enabled);
		Assert.False(EZUIUtility.IsShow("Panel"));
		EZUIUtility.ShowPanel("Panel");
		Assert.True(shade.enabled && hit.enabled);
		Assert.True(EZUIUtility.IsShow("Panel"));

		Assert.Same(panel.GetComponent<UIPanel>(), EZUIUtility.FindPanel("Panel"));
		Assert.Same(title, EZUIUtility.FindControlObject("Panel", "Title"));
		Assert.NotNull(EZUIUtility.FindButton("Panel", "OK"));
		Assert.Null(EZUIUtility.FindButton("Panel", "Cancel"));
		EZUIUtility.SetControlText("Panel", "Title", "Level 2");
		Assert.Equal("Level 2", EZUIUtility.FindTextMeshComponent(panel, "Title").text);
		Assert.Same(text, EZUIUtility.FindTextMeshComponent(panel, "Title"));

		Assert.Equal("[" + GameDefines.OrangeColor + "]2", EZUIUtility.FormatSpriteText("2", GameDefines.OrangeColor));
		Assert.Equal("<color=\"red\">2</color>", EZUIUtility.FormatTextMeshContent("2", "red"));
		EZUIUtility.DeleteGameObjectAllChildren(panel.transform);
		// Unlike DestoryAllChildren, this delete leaves childCount at 0 at once, with no frame
		// step.
		Assert.Equal(0, panel.transform.childCount);
	}

	[Fact]
	public void StateSpriteShowsOneStateAtATimeAndAppliesAnEarlyStateOnTheFirstFrame()
	{
		Host.Clear();
		var sprite = Sprite("Button", "Normal", "Pressed");
		// A state set before the first frame is kept and applied once that frame runs.
		sprite.CurrentState = "Pressed";
		Host.Step(Frame);
		Assert.False(sprite.StateObjs[0].activeSelf);
		Assert.True(sprite.StateObjs[1].activeSelf);
		sprite.CurrentState = "Normal";
		Assert.True(sprite.StateObjs[0].activeSelf);
		Assert.False(sprite.StateObjs[1].activeSelf);
		// A name that matches no state object turns all of them off.
		sprite.CurrentState = "Hidden";
		Assert.False(sprite.StateObjs[0].activeSelf || sprite.StateObjs[1].activeSelf);
	}
}
