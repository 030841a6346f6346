/*
 * Builds the gameplay scene and its tutorial variant, plus three boss prefabs, out of plain
 * GameObjects and components. RegisterGame hands the builders to Build. Scene builders record
 * every object they create in Build.All, so Build's FillAll later fills whatever fields they leave
 * unset. Prefab builders create assets outside that list, so they call FillTree themselves before
 * returning. GamePlay lays out the camera, map, player, pools, bullets and UI, then either hands
 * the Tutorial iterator's paths to PathGroup or sets up WaveControl. Objects under the inactive
 * Templates root are the ones handed to pools and controllers as their prefab fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProgressBar;
using Spine.Unity;
using UnityEngine;
using static Build;

// The gameplay scene "GamePlay" (variant "Tutorial": TutorialManager instead of the level's waves) and the boss prefabs WaveControl loads.
public static partial class Scenes
{
	/// <summary>
	/// Both scenes share GamePlay and differ only in the flag. Boss3 and Boss4 share one builder,
	/// which takes the boss number.
	/// </summary>
	static void RegisterGame()
	{
		Scene(SelectLevelControl.GAME_SCENE, () => GamePlay(false));
		Scene("Tutorial", () => GamePlay(true));
		Prefab("Boss2", Boss2);
		Prefab("Boss3", () => WingedBoss(3));
		Prefab("Boss4", () => WingedBoss(4));
	}

	/// <summary>
	/// Sets the local position, so for a parented object the numbers are relative to the parent. It
	/// returns the same object so the call can nest inside others.
	/// </summary>
	static GameObject At(GameObject g, float x, float y, float z = 0)
	{
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	// A sprite with a box trigger.
	static GameObject Body(string name, GameObject parent, string tag = "Untagged", float w = 1, float h = 1, bool active = true)
	{
		GameObject g = Go(name, parent, active);
		g.tag = tag;
		Add<SpriteRenderer>(g);
		Add<BoxCollider2D>(g).size = new Vector2(w, h);
		return g;
	}

	static GameObject Path(string name, GameObject parent, params Vector3[] nodes)
	{
		// The path's object name, its pathName and the string enemies later put in their own
		// pathName are all the same value, which is what pairs them.
		iTweenPath p = Add<iTweenPath>(name, parent);
		p.pathName = name;
		p.nodes = nodes.ToList();
		return p.gameObject;
	}

	static void FillTree(GameObject g)
	{
		// Passing true includes inactive children, which matters because several boss parts start
		// hidden. Each component is filled with its own object as owner, so any GameObject field
		// it lacks becomes a child of that part.
		foreach (MonoBehaviour c in g.GetComponentsInChildren<MonoBehaviour>(true)) Fill(c, c.gameObject);
	}

	public static void GamePlay(bool tutorial)
	{
		// The camera is a child of the rig at z −10. CamiAni, FPSController and FollowGameObject
		// go on the rig, not on the camera.
		GameObject rig = Go("CameraRig"), cam = At(Go("Main Camera", rig), 0, 0, -10);
		cam.tag = "MainCamera";
		Add<Camera>(cam);
		CameraShake shake = Add<CameraShake>(cam);
		shake.camTransform = cam.transform;
		shake.shakeAmount = 0.2f;
		shake.decreaseFactor = 1;
		Add<CamiAni>(rig)._ani = Add<Animation>(rig);
		Add<FPSController>(rig);
		// Built hidden, but its name holds neither "popup" nor "panel", so Go gives it no
		// PopupLayer and it never blocks presses.
		Add<StarCollect>("starCollect", rig, false).cameraObject = cam;
		Add<LoadJson>("LoadJson");

		GameObject map = Go("Map");
		MapControll mc = Add<MapControll>(map);
		// Each listed MapControll field gets a hidden child of Map named after the field, assigned
		// through G's reflective Set.
		foreach (string f in new[] { "machine", "darkSky", "jungle", "volcano", "meadow", "desert", "galaxy", "sea", "rainEffect" }) G(mc, f, map, false);
		Add<MapController>(map).bg1 = Go("bg1", map);
		QuadControl quad = Add<QuadControl>("Quad", map);
		quad.speed = 0.1f;
		Add<MeshRenderer>(quad.gameObject).sharedMaterial = new Material((Shader)null);
		// Templates is created inactive, so everything built under it stays inactive in the
		// hierarchy. It is still a scene object in Build.All, so FillAll fills the templates'
		// unset fields too.
		GameObject tpl = Go("Templates", null, false);
		RockController rocks = Add<RockController>(At(Go("RockController"), 0, 6));
		// The names rock1..rock3 are 1-based, while the array slots are 0..2.
		rocks.rock = Enumerable.Range(1, 3).Select(i => { GameObject r = Go("rock" + i, tpl); Add<SpriteRenderer>(r); Add<Rock>(r); return r; }).ToArray();

		GameObject player = Body("Player", null, ListTag.TAG_PLAYER, 0.8f, 0.8f);
		MyPlaneController p = Add<MyPlaneController>(player);
		// Reuses the 0.8×0.8 box that Body already added rather than creating a second collider.
		p.colliderPlayer = player.GetComponent<BoxCollider2D>();
		p.boundary = new Boundary { myCamera = cam };
		// In the tutorial the plane starts with firing off; GamePlay(false) starts it on.
		p.isFire = !tutorial;
		p.bullet = Body("bullet", tpl, ListTag.TAG_DANTA, 0.2f, 0.4f);
		Add<Dan1Controller>(p.bullet);
		p.rocket = Body("rocket", tpl, ListTag.TAG_DAN5, 0.3f, 0.6f);
		Add<Dan4Controller>(p.rocket);
		Add<DestroyRocket>(p.rocket).timeDes = 1;
		GameObject skin = Go("planeSkin", player);
		Add<SkeletonAnimation>(skin);
		FourLevelAnimCharacter look = Add<FourLevelAnimCharacter>(skin);
		// Sets anim1..anim4 to "level1".."level4" through reflection, which also reaches
		// non-public fields.
		for (int i = 1; i <= 4; i++) Set(look, "anim" + i, "level" + i);
		Add<ItemCollisEffect>("itemCollisEffect", player, false);
		// support is hidden under the player. shield is hidden at the root and gets the player as
		// FollowObject's target instead of being parented to it.
		GameObject support = Go("support", player, false), shield = Go("shield", null, false);
		Add<FollowObject>(shield).target = player.transform;
		Add<RotateObj>(shield).speed = 3;
		// Positioned only after its children exist. With no parent, the local position (0, −3.5)
		// is also the world position.
		At(player, 0, -3.5f);
		FollowGameObject follow = Add<FollowGameObject>(rig);
		follow.targetObj = player.transform;
		follow.camera = cam.GetComponent<Camera>();
		Add<SpineTextEff>("spineTextEff", null, false);

		GameManager gm = Add<GameManager>("GameManager");
		// Index i is both the ExplosionType value, cast from 0..3, and the pool it feeds below: 0
		// E01, 1 Fix1, 2 Fix2, 3 Boss. Reordering either side breaks that pairing.
		ExplosionControl[] ex = Enumerable.Range(0, 4).Select(i => { ExplosionControl e = Add<ExplosionControl>("explosion" + i, tpl); e.type = (ExplosionType)i; return e; }).ToArray();
		gm.explosionE01Pool.prefab = ex[0];
		gm.explosionFix1Pool.prefab = ex[1];
		gm.explosionFix2Pool.prefab = ex[2];
		gm.explosionBossPool.prefab = ex[3];
		GameObject coin = Go("coin", tpl);
		coin.tag = ListTag.TAG_ITEMGOLD;
		Add<Rotate>(coin);
		gm.goldPool.prefab = Add<CoinEffControl>(coin);
		gm.itemPool.prefab = Add<Itemcontroller>(Body("item", tpl, "Untagged", 0.5f, 0.5f));
		// Seven item kinds, each an ItemType holding only its tag.
		gm.itemPool.prefab.items = new[] { ListTag.TAG_ITEM3, ListTag.TAG_ITEM5, ListTag.TAG_ITEM6, ListTag.TAG_ITEMCRYSTAL, ListTag.TAG_ITEMSHIELD,
			ListTag.TAG_ITEMSPEED, ListTag.TAG_ITEMENERGY }.Select(t => new ItemType { tag = t }).ToArray();
		gm.scoreAddedPool.prefab = Add<ShowScoreText>("scoreText", tpl);
		gm.scoreAddedPool.prefab.scoreText = Add<TextMesh>(gm.scoreAddedPool.prefab.gameObject);
		gm.NotiPool.prefab = Add<TestEffText>("notice", tpl);
		gm.NotiPool.prefab.spriteRender = Add<SpriteRenderer>(gm.NotiPool.prefab.gameObject);

		UbhShowcaseCtrl ubh = Add<UbhShowcaseCtrl>("UbhShowcaseCtrl");
		// Twenty hidden slots named shot1..shot20 fill array positions 0..19, so list index i is
		// the object shot(i+1).
		ubh._GoShotCtrlList = Many("shot", 20, ubh.gameObject, false);
		// Slots fire from where their shooter fights: 1-3 Boss 2 (body, wings), 5-6 Boss 3's wings; the sub-boss moves its own.
		GameObject enemyBullet = Add<Rigidbody2D>(Go("enemyBullet", tpl)).gameObject;
		enemyBullet.tag = ListTag.TAG_DANDICH;
		Add<CircleCollider2D>(enemyBullet).radius = 0.15f;
		foreach (GameObject slot in ubh._GoShotCtrlList) Add<UbhShotCtrl>(slot).bullet = enemyBullet;
		// Only indexes 1, 2, 3, 5 and 6 are moved, all to y 2.2. For example, index 2 (object
		// shot3) sits at (−1.3, 2.2), matching Boss 2's wing1 x. The other fifteen slots stay at
		// the controller's origin.
		foreach (var (i, x) in new[] { (1, 0f), (2, -1.3f), (3, 1.3f), (5, -1.5f), (6, 1.5f) }) At(ubh._GoShotCtrlList[i], x, 2.2f);
		Add<InitBoss>(At(Go("InitBoss"), 0, 6)).myCam = cam;
		// Three 10×1 boxes: the top one at y 6.5, the bottom one at −6.5, and boundary3 above the
		// top at 7.5. With no parent, the world position set here equals the local one.
		Add<BoundaryControll>(Body("boundaryTop", null, "Untagged", 10, 1)).transform.position = new Vector3(0, 6.5f);
		Add<BoundaryControll>(Body("boundaryBottom", null, "Untagged", 10, 1)).transform.position = new Vector3(0, -6.5f);
		Add<Boundary3Control>(Body("boundary3", null, "Untagged", 10, 1)).transform.position = new Vector3(0, 7.5f);

		GameObject canvas = Go("Canvas");
		GamePlayEventListener gl = Add<GamePlayEventListener>(canvas);
		// Twelve hidden children, supportPlane1..12, placed under the player so they move with it.
		gl.supportPlane = Many("supportPlane", 12, player, false);
		GameObject paths = Go("PathGroup");
		List<GameObject> pathList = new List<GameObject>
		{
			Path("path1", paths, new Vector3(-3.5f, 6), new Vector3(-1, 2), new Vector3(1, 2), new Vector3(3.5f, 6)),
			Path("path2", paths, new Vector3(3.5f, 6), new Vector3(1, 1), new Vector3(-1, 1), new Vector3(-3.5f, 6)),
			Path("path3", paths, new Vector3(0, 7), new Vector3(0, 3), new Vector3(-2, 2), new Vector3(-3.5f, 6)),
		};
		// Tutorial is an iterator, so none of its objects, TutorialManager included, exist until
		// AddRange enumerates it here. Its paths follow the three shared ones and so start at
		// pathList index 3.
		if (tutorial) pathList.AddRange(Tutorial(canvas, support, shield, paths));
		else
		{
			WaveControl w = Add<WaveControl>(At(Go("WaveControl"), 0, 6));
			// Nine enemy templates named enemy0..enemy8 (0-based, unlike Many), each tagged as an
			// enemy and given a circle collider.
			w.enemies = Enumerable.Range(0, 9).Select(i =>
			{
				GameObject e = Go("enemy" + i, tpl);
				e.tag = ListTag.TAG_ENEMY;
				Add<SpriteRenderer>(e);
				Add<CircleCollider2D>(e);
				return Add<EnemyControl>(e);
			}).ToArray();
		}
		// Assigned after the branch, so the array holds the shared paths plus any tutorial ones.
		Add<PathGroup>(paths).pathList = pathList.ToArray();
		// winPopup and losePopup are built hidden with "popup" in their names, so Go attaches a
		// PopupLayer. Once shown, Build.Press blocks buttons outside them, while buttons inside
		// them are not blocked by them.
		gl.winPopup = Go("winPopup", canvas, false);
		Add<WinControl>(gl.winPopup).Add2Crystal = Btn("Add2Crystal", gl.winPopup, () => SocialController.instance.ChoseShare()).gameObject;
		Btn("btnHome", gl.winPopup, Add<Ads>(gl.winPopup).Game);
		Btn("GetleaderBoardSpecial", gl.winPopup, () => SocialController.instance.GetleaderBoardSpecial());
		gl.losePopup = Go("losePopup", canvas, false);
		Add<PopupLoseControl>(gl.losePopup);
		Btn("btnResume", gl.losePopup, Add<SaveMeDone>(gl.losePopup).ClickResume);
		Btn("btnHome", gl.losePopup, Add<Ads>(gl.losePopup).Game);

	}

	// Six waves of EnemyTutorial (as many as each step's kills), each flying straight down its own path to a row; popups with OK.
	static IEnumerable<GameObject> Tutorial(GameObject canvas, GameObject support, GameObject shield, GameObject paths)
	{
		TutorialManager t = Add<TutorialManager>("TutorialManager");
		t.support = support;
		t.shield = shield;
		(t.panelRight = Go("panelRight", canvas)).SetActive(false); // the item bar beside the tutorial's popups: not a popup
		// Set converts each Button's GameObject to whatever type the named field has.
		foreach (string f in new[] { "buttonRocket", "buttonSupport", "buttonShield" }) Set(t, f, Btn(f, t.panelRight).gameObject);
		t.groupHand = Go("groupHand", canvas);
		t.groupPopup = Go("groupPopup", canvas);
		t.hand = Many("hand", 6, t.groupHand, false);
		t.effGood = Many("effGood", 6, canvas, false);
		foreach (GameObject g in t.effGood) Add<DestroyObject>(g).timeDes = 1;
		t.bgBlack = Enumerable.Range(0, 7).Select(i =>
		{
			// bgBlack1..6 sit under groupPopup and bgBlack7 sits directly on the canvas. Their
			// names hold neither "popup" nor "panel", so Go gives them no PopupLayer and Press
			// does not treat them as covers.
			PopupTutorial pt = Add<PopupTutorial>("bgBlack" + (i + 1), i < 6 ? t.groupPopup : canvas, false);
			// Math.Min caps the index at 5, so bgBlack7 shares the sixth hand with bgBlack6.
			pt.hand = t.hand[Math.Min(i, 5)];
			Btn("btnOK", pt.gameObject, pt.ClickOK);
			return pt.gameObject;
		}).ToArray();
		GameObject waves = Go("waves");
		// Enemies per wave, 42 in all. Each count also sets how many paths that wave adds.
		int[] counts = { 2, 4, 6, 6, 6, 18 };
		t.listWave = Enumerable.Range(0, 6).Select(w => Go("wave" + (w + 1), waves, false)).ToArray();
		for (int w = 0; w < 6; w++)
			for (int k = 0; k < counts[w]; k++)
			{
				// Six enemies per row, 0.6 apart starting at x −1.5; every six enemies start a new
				// row 1.2 higher. For k = 7: x = −1.5 + 1×0.6 = −0.9 and y = 1 + 1×1.2 = 2.2. Wave
				// 6's 18 enemies fill rows at y 1, 2.2 and 3.4.
				float x = -1.5f + k % 6 * 0.6f, y = 1 + k / 6 * 1.2f;
				string name = "tut" + (w + 1) + "_" + (k + 1);
				// Spawned at y 7 in its wave's local space, the same point its path starts from.
				EnemyTutorial e = Add<EnemyTutorial>(At(Body("enemyTutorial", t.listWave[w], ListTag.TAG_ENEMY, 0.6f, 0.6f), x, 7));
				e.pathName = name;
				e.typeMove = 1;
				e.timeRun = 2;
				// Start times step by 0.2 per index, so enemy k = 5 starts 1.0 after the first.
				e.timeStart = 0.2f * k;
				e.target = Go("target", e.gameObject, false);
				// One path per enemy, yielded right after the enemy is made: a vertical line from
				// (x, 7) down to its row.
				yield return Path(name, paths, new Vector3(x, 7), new Vector3(x, y));
			}
	}

	static GameObject Boss2()
	{
		// Runs with Build's asset flag set, so none of these objects enter Build.All and FillAll
		// never sees them. The FillTree call at the end takes its place.
		GameObject g = Body("Boss2", null, ListTag.TAG_BOSS2, 1.6f, 1.2f);
		Boss2Control b = Add<Boss2Control>(g);
		for (int i = 1; i <= 2; i++)
		{
			// wing1 at x −1.3 and wing2 at +1.3, the offsets shot slots 2 and 3 use. The guns sit
			// at ±0.5, 0.6 below, and the tongggle objects at ±1.8.
			GameObject wing = At(Body("wing" + i, g, ListTag.TAG_BOSS2), i == 1 ? -1.3f : 1.3f, 0);
			Add<Boss2Wing>(wing).id = i;
			Set(b, "wing" + i, wing);
			// Set passes either the renderer or its GameObject, depending on the gun field's type.
			Set(b, "gun" + i, Add<SpriteRenderer>(At(Go("gun" + i, g), i == 1 ? -0.5f : 0.5f, -0.6f)));
			Set(b, "tongggle" + i, At(Go("tongggle" + i, g), i == 1 ? -1.8f : 1.8f, 0.3f));
		}
		Add<SkeletonAnimation>(b.spineBoss = Go("spineBoss", g, false));
		Add<ProgressBarBehaviour>(b.heathBar = Go("heathBar", g));
		b.laser = Go("laser", g, false);
		b.warningBanner = Go("warningBanner", g, false);
		Add<SkeletonAnimation>(b.warningBanner);
		WarningControl warn = Add<WarningControl>(b.warningBanner);
		warn.Anim1 = "warning";
		warn.Anim2 = "warningLoop";
		b.changeAnim = "change";
		b.shot1Anim = "shot1";
		b.shot2Anim = "shot2";
		// Fills what is still unset across the whole tree, inactive parts included. Any
		// game-component field is linked to a matching component already in Build.All, which means
		// a scene object, because prefab objects are not listed there.
		FillTree(g);
		return g;
	}

	// Boss 3 or 4: the body (Boss4Control, which ends the fight once both wings are down) and its two wings.
	static GameObject WingedBoss(int n)
	{
		GameObject g = Go("Boss" + n);
		// The wings below reuse this tag through g.tag.
		g.tag = n == 3 ? ListTag.TAG_BOSS3 : ListTag.TAG_BOSS4;
		Add<SpriteRenderer>(g);
		// Boss 3 and Boss 4 share Boss4Control; this number is what tells them apart.
		Add<Boss4Control>(g).boss = n;
		for (int i = 1; i <= 2; i++)
		{
			// Wings at x ±1.5, matching shot slots 5 and 6.
			GameObject wing = At(Body("wing" + i, g, g.tag, 1.2f, 1.2f), i == 1 ? -1.5f : 1.5f, 0);
			// Boss 4's wings get only Boss4Wing; Boss 3's get an id and a health-bar child
			// instead.
			if (n == 4) Add<Boss4Wing>(wing);
			else
			{
				Boss3Wing w = Add<Boss3Wing>(wing);
				w.id = i;
				Add<ProgressBarBehaviour>(w.heathbar = Go("heathbar", wing));
			}
		}
		FillTree(g);
		return g;
	}
}
