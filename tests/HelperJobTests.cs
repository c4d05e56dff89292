/*
 * Exercises small components one at a time. Place and Make build bare objects, so that a component
 * runs in the next Engine.Frame, while helpers that live in a scene are reached by loading the
 * menu or match scenes and finding them by path. Statics a test changes, such as screen scale,
 * screen width, memory size and phone level, are set before the frame, and some are put back at
 * the end. Results are read from transforms, camera settings, labels and the captured Console
 * output.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The view helpers and the debug ones. Those that sit in a scene are taken from the host's
/// scenes; those that no scene holds are put on plain objects, as the editor would.
/// </summary>
public class HelperJobTests : GameTest
{
	/// <summary>
	/// Creates an empty object at a world position and returns its transform.
	/// </summary>
	static Transform Place(string name, Vector3 position)
	{
		var go = new GameObject(name);
		go.transform.position = position;
		return go.transform;
	}

	/// <summary>
	/// Adds the component to a freshly placed object; the default position is the origin.
	/// </summary>
	static T Make<T>(string name, Vector3 position = default(Vector3)) where T : Component
	{
		return Place(name, position).gameObject.AddComponent<T>();
	}

	[Fact]
	public void FollowTransformCopiesTheTargetsPlaceAndFacing()
	{
		Transform target = Place("Target", new Vector3(1, 2, 3));
		target.rotation = Quaternion.Euler(0, 90, 0);
		FollowTransform follow = Make<FollowTransform>("Follower");
		follow.targetTransform = target;
		follow.faceForward = true;

		// One frame lets the follower copy the target's position. With faceForward on, it also
		// turns so its forward matches the target's, checked to within 0.001.
		Engine.Frame();

		Assert.Equal(target.position, follow.transform.position);
		Assert.True(Vector3.Distance(target.forward, follow.transform.forward) < 0.001f);
	}

	[Fact]
	public void SmoothFollow2DEasesTowardTheTargetInXAndYOnly()
	{
		Transform target = Place("Target", new Vector3(10, 5, 0));
		SmoothFollow2D follow = Make<SmoothFollow2D>("Follower", new Vector3(0, 0, -3));
		follow.target = target;

		// After 0.05 seconds x must have moved but not yet arrived. After 3 more seconds it is
		// within 0.1 of the target, while z keeps its own -3.
		Engine.Run(0.05f);
		Assert.InRange(follow.transform.position.x, 0.01f, 9f);
		Engine.Run(3);

		Assert.Equal(10f, follow.transform.position.x, 1);
		Assert.Equal(5f, follow.transform.position.y, 1);
		Assert.Equal(-3f, follow.transform.position.z);
	}

	[Fact]
	public void UIViewportFitsTheCameraBetweenTheCorners()
	{
		Camera source = Make<Camera>("Source");
		source.orthographic = true;
		source.orthographicSize = 5;
		UIViewport viewport = Make<UIViewport>("Viewport");
		viewport.sourceCamera = source;
		// The left edge of the source's view, three quarters up, and the centre, a quarter up.
		viewport.topLeft = Place("TopLeft", new Vector3(-5f * Screen.width / Screen.height, 2.5f, 10));
		viewport.bottomRight = Place("BottomRight", new Vector3(0, -2.5f, 10));
		// The source's view is 10 high, and the corners span half its width and half its height.
		// That gives rect x 0, y 0.25 and a size of 0.5 by 0.5, and orthographicSize becomes
		// fullSize × 0.5 = 2 × 0.5 = 1.
		viewport.fullSize = 2;

		Engine.Frame();

		Camera cam = viewport.GetComponent<Camera>();
		Assert.Equal(0f, cam.rect.x, 3);
		Assert.Equal(0.25f, cam.rect.y, 3);
		Assert.Equal(0.5f, cam.rect.width, 3);
		Assert.Equal(0.5f, cam.rect.height, 3);
		Assert.Equal(1f, cam.orthographicSize, 3);
	}

	[Fact]
	public void ObliqueNearPutsTheNearPlaneOnTheGivenPlane()
	{
		ObliqueNear oblique = Make<ObliqueNear>("Camera");
		Camera cam = oblique.gameObject.AddComponent<Camera>();
		// A 90 degree perspective with near 0.1 and far 100, looking down -z from the origin.
		Matrix4x4 projection = new Matrix4x4();
		projection[0, 0] = 1;
		projection[1, 1] = 1;
		// These entries follow the usual perspective form: -(far + near)/(far − near) and -2 × far
		// × near/(far − near).
		projection[2, 2] = -100.1f / 99.9f;
		projection[2, 3] = -20f / 99.9f;
		projection[3, 2] = -1;
		cam.projectionMatrix = projection;
		cam.worldToCameraMatrix = Matrix4x4.identity;
		oblique.plane = Place("Water", new Vector3(0, -1, 0));

		Engine.Frame();

		// The point lies on the plane y = -1, five units ahead. A clip-space depth of -1 after
		// division by w means it sits on the near plane.
		Vector4 onPlane = cam.projectionMatrix * new Vector4(0.5f, -1, -5, 1);
		Assert.Equal(-1f, onPlane.z / onPlane.w, 3);
	}

	[Fact]
	public void ScreenAdaptorScalesByTheWidthFactorWhenOpen()
	{
		GlobalDefine.screenScale = new Vector2(1.1f, 1f);
		SELDANIA.ScreenAdaptor closed = Make<SELDANIA.ScreenAdaptor>("Closed", new Vector3(10, 20, 0));
		SELDANIA.ScreenAdaptor open = Make<SELDANIA.ScreenAdaptor>("Open", new Vector3(10, 20, 0));
		// Only the adaptor with openAdptor, adjustPos and adjustAnchors all set is changed; the
		// closed one keeps a scale of one.
		open.openAdptor = open.adjustPos = open.adjustAnchors = true;
		UIWidget widget = open.gameObject.AddComponent<UIWidget>();
		widget.topAnchor.relative = 1;

		Engine.Frame();

		Assert.Equal(Vector3.one, closed.transform.localScale);
		Assert.Equal(1.1f, open.transform.localScale.x, 3);
		Assert.Equal(1.1f, open.transform.localScale.y, 3);
		// With a width factor of 1.1, scale x and y and local y (20 to 22) are multiplied by it,
		// and the top anchor's relative value goes from 1 to 0.9.
		Assert.Equal(22f, open.transform.localPosition.y, 3);
		Assert.Equal(0.9f, widget.topAnchor.relative, 3);
		// screenScale is static and the fixture does not reset it, so the test sets it back to
		// zero.
		GlobalDefine.screenScale = Vector2.zero;
	}

	[Theory]
	[InlineData(1024, 1024, 2)]
	[InlineData(1000, 845, 1)]
	[InlineData(512, 800, 0)]
	[InlineData(511, 1280, -1)]
	public void DevicesAreRatedByMemoryAndScreenWidth(int memory, int width, int level)
	{
		int screenWidth = Screen.width;
		SystemInfo.systemMemorySize = memory;
		Screen.width = width;

		// property rates the device from SystemInfo.systemMemorySize and Screen.width. The cases:
		// 1024 of memory at width 1024 gives 2, 1000 at 845 gives 1, 512 at 800 gives 0, and 511
		// at 1280 gives -1.
		GlobalDefine.property();

		Assert.Equal(level, GlobalDefine.PhoneLevel);
		// Both are statics shared with later tests. The width is restored to its earlier value and
		// the memory size to 1024.
		Screen.width = screenWidth;
		SystemInfo.systemMemorySize = 1024;
	}

	[Fact]
	public void SetScrollViewSizeTakesTheWidthOfItsParentWidget()
	{
		Engine.LoadScene(SceneSwitch.mainMenu);
		Engine.Frame();

		// The scroll panel's clip region takes its size, 800 by 400, from the widget above it.
		Assert.Equal(new Vector4(0, 0, 800, 400), Get<UIPanel>("AchieveScroll").baseClipRegion);
	}

	[Fact]
	public void ShadowOfTheControlledPlayerTurnsAndPulses()
	{
		StartMatch(1);
		// This is set after StartMatch so the scene's own rating does not replace it.
		GlobalDefine.PhoneLevel = 0;
		Transform shadow = Obj("PlayerR1/Shadow").transform;
		float turnedFrom = shadow.localRotation.eulerAngles.y;

		// Half a second in, the shadow's x scale is 0.9. At 1.25 seconds its z scale is between
		// 0.83 and 0.86, and it has turned 37.5 degrees, which is 30 degrees a second.
		Type("wait 0.5");
		Assert.Equal(0.9f, shadow.localScale.x, 2);
		Type("wait 0.75");
		// Back on the way up from 0.8; the turn may come a frame or two late.
		Assert.InRange(shadow.localScale.z, 0.83f, 0.86f);
		Assert.Equal(37.5f, shadow.localRotation.eulerAngles.y - turnedFrom, 1);
	}

	[Fact]
	public void RollABallRollsAsFarAsItMovesUnderTheTilt()
	{
		RollABall ball = Make<RollABall>("Ball");
		ball.gameObject.AddComponent<SphereCollider>().radius = 0.5f;
		ball.GetComponent<Rigidbody>().useGravity = false;
		ball.speed = 60;
		// A tilt along x is expected to push the ball along +z.
		Input.acceleration = new Vector3(1, 0, 0);

		Engine.Run(0.5f);

		float moved = ball.transform.position.z;
		Assert.True(moved > 0);
		// A ball of radius 0.5 has a circumference of π, so each unit rolled turns it 360/π
		// degrees about x. Both sides are compared modulo 360, to whole degrees.
		float turned = moved / (2 * Mathf.PI * 0.5f) * 360;
		Assert.Equal(turned % 360, ball.transform.rotation.eulerAngles.x % 360, 0);
	}

	[Fact]
	public void ShooterFiresAPushedCopyTenUnitsAheadOnRelease()
	{
		Rigidbody bullet = Make<Rigidbody>("Bullet");
		bullet.useGravity = false;
		Engine.MakeAsset(bullet.gameObject);
		Shooter shooter = Make<Shooter>("Shooter", new Vector3(1, 0, 0));
		shooter.bullet = bullet;

		// The first frame lets the shooter start before the release is seen. Releasing Fire1 in
		// the next frame fires, and one more frame lets the copy move.
		Engine.Frame();
		Input.buttonsUp.Add("Fire1");
		Engine.Frame();
		Engine.Frame();

		// The copy carries Unity's (Clone) suffix. It keeps the shooter's x of 1, sits at least 10
		// along z, and moves forward.
		GameObject shot = Engine.AllObjects.Single(go => go.name == "Bullet(Clone)");
		Assert.Equal(1f, shot.transform.position.x, 3);
		Assert.True(shot.transform.position.z >= 10);
		Assert.True(shot.GetComponent<Rigidbody>().velocity.z > 0);
	}

	[Fact]
	public void PersonStandsWhereItsShadowIsOnScreen()
	{
		Engine.LoadScene(SceneSwitch.chooseMenu);
		// The shadow is placed in the NGUI world. After a frame, the person at depth 4 must land
		// on the same screen point through the 3D camera.
		Obj("PersonShadow").transform.position = new Vector3(1.5f, -2f, 0);
		// The person's own z is the depth it stands at in front of the 3D camera.
		Obj("Person").transform.position = new Vector3(0, 0, 4);
		Engine.Frame();

		Person person = Get<Person>("Person");
		Vector3 shadowOnScreen = person.cameraNGUI.WorldToScreenPoint(person.personShadow.transform.position);
		Vector3 personOnScreen = person.camera3D.WorldToScreenPoint(person.transform.position);
		Assert.Equal(shadowOnScreen.x, personOnScreen.x, 2);
		Assert.Equal(shadowOnScreen.y, personOnScreen.y, 2);
	}

	[Fact]
	public void EnglishWomanClothDressesItsRendererFromResources()
	{
		SkinnedMeshRenderer cloth = Make<SkinnedMeshRenderer>("Cloth");
		cloth.material.mainTexture = new Texture2D(4, 4);
		cloth.gameObject.AddComponent<EnglishWomanCloth>();

		Engine.Frame();

		// The same loaded texture object must replace the one set on the material.
		Assert.Same(Resources.Load("womenCloth/yingguo"), cloth.material.mainTexture);
	}

	[Fact]
	public void PercentSetterShowsTheBarOnItsGroupsScale()
	{
		Engine.LoadScene(SceneSwitch.chooseMenu);
		Engine.Frame();

		// Half-way on each bar reads 100 for attack and 50 for speed, so attack is shown on a
		// scale of 200 and speed on a scale of 100.
		Get<UISlider>("AttackGroup/ProgressBar").value = 0.5f;
		Get<UISlider>("SpeedGroup/ProgressBar").value = 0.5f;

		Assert.Equal("100", Text("AttackGroup/ProgressBar/Value"));
		Assert.Equal("50", Text("SpeedGroup/ProgressBar/Value"));
	}

	[Fact]
	public void EventTestLogsPressesAndDrags()
	{
		EventTest test = Make<EventTest>("Pad");
		Engine.Frame();

		// Pressing and dragging write to Console, which the fixture captures as Output, with the
		// object's name and the drag delta.
		Engine.Send(test.gameObject, "OnPress", true);
		Engine.Send(test.gameObject, "OnDrag", new Vector2(3, 4));

		Assert.Contains("Pad onPress happened  pressState:True", Output);
		Assert.Contains("onDrag: delta " + new Vector2(3, 4), Output);
	}

	[Fact]
	public void StickBarListsTheTouchesOnEachDragEvent()
	{
		StickBar bar = Make<StickBar>("Bar");
		bar.gameObject.AddComponent<UISprite>();
		bar.uiLabel = Make<UILabel>("Info");
		StickBG background = Make<StickBG>("Stick");
		background.bar = bar;
		Engine.Frame();
		// One touch is faked. Each drag on the stick writes every touch's finger id, position and
		// phase on its own line under "dragging".
		Input.touches = new[] { new Touch { fingerId = 2, position = new Vector2(5, 6), phase = TouchPhase.Moved } };

		Engine.Send(background.gameObject, "OnDrag", new Vector2(1, 0));
		Assert.Equal("dragging \nfingerId:2  position:" + new Vector2(5, 6) + "  touch.phase:Moved\n", bar.uiLabel.text);
		Engine.Send(background.gameObject, "OnDragEnd");
		Assert.StartsWith("dragEnd \n", bar.uiLabel.text);
	}

	[Fact]
	public void PositionTrackerOnAHandLogsWhereAHeldBallSits()
	{
		StartMatch(1);
		PositionTracker hand = Get<Player>("PlayerR1").rightHandTracker;

		// The log reports the hand's position raised by the ball's radius, under the finger's
		// name.
		hand.logPosition();

		Vector3 ball = hand.transform.position + new Vector3(0, VolleyBall.BALL_RADIS, 0);
		Assert.Contains("log MiddleFinger1_R finger position. " + ball, Output);
	}

	[Fact]
	public void PerformanceTestTimesEachFunction()
	{
		// Each function is run and reported with its name and a time in two-digit groups.
		PerformanceTest.test(new PerformanceTest.Fun[] { PerformanceTest.mutl });

		Assert.Matches(@"performaceTest:mutl fun: \d\d:\d\d:\d\d", Output);
	}
}
