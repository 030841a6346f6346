/*
 * Plays the gameplay and tutorial scenes frame by frame under xUnit and checks bosses, sub-bosses,
 * hit damage, pools, effects, map themes and the win and lose flows. Play boots the world, sets
 * attack, energy and level, loads a scene and steps once; Arena then switches off WaveControl so
 * only what a test spawns is in play. RunUntil steps frames until a condition holds or a time
 * budget runs out, and ShootDown uses it while dragging the ship under a target. Constants and the
 * controllers' instances are shared static state, so every test starts by booting or resetting the
 * world.
 */
using System;
using System.Linq;
using ProgressBar;
using Spine.Unity;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The gameplay scene as the host builds it: level map, bosses, sub-boss, tutorial, pools, popups.
public class GameplayTests
{
	/// <summary>
	/// These are read afresh on each use, so after a scene reload they give the new scene's
	/// instances.
	/// </summary>
	static MyPlaneController Player => MyPlaneController.instance;
	static GameManager Pools => GameManager.Instance;
	/// <summary>
	/// Indices 1, 5, 6 and 19 below are the shot controllers a boss, a Boss 3 wing or a sub-boss
	/// must switch on while it fires.
	/// </summary>
	static GameObject[] Slots => UbhShowcaseCtrl.instance._GoShotCtrlList;

	static void Play(int level, string scene = "GamePlay")
	{
		World.Boot();
		// Attack and energy are fixed before the load so the ship starts with known stats; J42
		// relies on the 135 when a resume refills it. The single Step lets the scene's start-up
		// run first.
		Constants.attackPlane.Value = 105;
		Constants.energyPlane.Value = 135;
		Constants.currentLevel.Value = level;
		Engine.LoadScene(scene);
		Engine.Step();
	}

	// The gameplay scene with no waves running, for what a caller spawns itself.
	static void Arena()
	{
		Play(1);
		WaveControl.instance.gameObject.SetActive(false);
	}

	/// <summary>
	/// Time is counted as Engine.FrameDelta per step, so the budget is in game seconds, not wall
	/// time. done is checked before each step and again on return, so a condition reached on the
	/// last step still counts and one already true takes no step.
	/// </summary>
	static bool RunUntil(Func<bool> done, float seconds)
	{
		for (float t = 0; t < seconds && !done(); t += Engine.FrameDelta) Engine.Step();
		return done();
	}

	// Drags the ship under a target (dx beside it) until it is down.
	static bool ShootDown(GameObject target, float seconds = 20, float dx = 0)
	{
		return RunUntil(() =>
		{
			// The drag is repeated every step because the target keeps moving; y -3 is the ship's
			// height throughout these tests.
			Engine.Drag(target.transform.position.x + dx, -3);
			return !target.activeInHierarchy;
		}, seconds);
	}

	[Fact]
	public void J35_FightThenLevelShowsItsThemeScrollsAndPlaysToTheWin()
	{
		World.Boot();
		World.Click("fight");
		Engine.Run(2);
		World.Click("level1");
		Engine.Run(1);
		Assert.True(World.Find("machine").activeSelf);
		Assert.Equal(1, LoadJson.instance.level.subBoss);
		Material quad = World.Find("Quad").GetComponent<Renderer>().sharedMaterial;
		// Map height and texture offset are taken now so the later checks can show both moved
		// during the five seconds of play.
		float mapY = World.Find("Map").transform.position.y, offset = quad.GetTextureOffset("_MainTex").y;
		Engine.Drag(2, -3);
		Engine.Run(5);
		// The drag asked for x 2, yet the ship must end at 1.56 and the camera rig at 0.9.
		Assert.Equal(new Vector3(1.56f, -3), Player.transform.position);
		Assert.Contains(Object.FindObjectsOfType<EnemyControl>(), e => Math.Abs(e.transform.position.x) < 3 && e.transform.position.y < 4);
		Assert.True(World.Find("Map").transform.position.y < mapY - 3);
		Assert.NotEqual(offset, quad.GetTextureOffset("_MainTex").y);
		Assert.Equal(0.9f, World.Find("CameraRig").transform.position.x, 2);
		Assert.InRange(Math.Abs(Object.FindObjectOfType<Rock>().transform.position.x), 2.5f, 3.5f);
		Engine.Drag(0, -3);
		// Once the win has paid out, lastCoin must exceed this value by exactly currentCoin, the
		// coins of this level.
		int coins = Constants.lastCoin.Value;
		// After the waves WaveControl asks InitBoss for the sub-boss.
		Assert.True(RunUntil(() => Constants.countMiniBoss == 1, 30));
		Assert.True(RunUntil(() => World.Find("winPopup").activeSelf, 90));
		Engine.Run(1.5f);
		Assert.True(Constants.currentScore.Value > 500);
		Assert.Equal(coins + Constants.currentCoin.Value, Constants.lastCoin.Value);
		Assert.True(Constants.GetLevelCompleted() >= 1);
	}

	[Fact]
	public void MapThemeAndRainFollowTheLevelRanges()
	{
		// Levels sit on both sides of each theme boundary, such as 8 and 9 or 53 and 54; comparing
		// with a one-item array proves the expected theme is on and every other is off.
		foreach (var (level, theme, rain) in new[] { (8, "machine", false), (9, "darkSky", false), (23, "jungle", true), (24, "volcano", true),
			(38, "meadow", false), (45, "desert", false), (53, "galaxy", false), (54, "sea", true) })
		{
			World.Reset();
			Constants.currentLevel.Value = level;
			Engine.LoadScene("GamePlay");
			Engine.Step();
			Assert.Equal(new[] { theme }, new[] { "machine", "darkSky", "jungle", "volcano", "meadow", "desert", "galaxy", "sea" }.Where(t => World.Find(t).activeSelf));
			Assert.Equal(rain, World.Find("rainEffect").activeSelf);
		}
	}

	[Fact]
	public void J36_Boss2EntersFightsOffBulletsAndDropsGold()
	{
		Play(5);
		Assert.True(RunUntil(() => Boss2Control.instance != null && Boss2Control.instance.gameObject.activeSelf, 90));
		Boss2Control boss = Boss2Control.instance;
		Assert.True(boss.warningBanner.activeSelf);
		Assert.False(Player.isFire);
		Assert.True(RunUntil(() => Player.isFire, 10));
		Engine.Drag(0.65f, -3); // beside the body's and the wings' fire
		Assert.True(Slots[1].activeSelf);
		Assert.True(Constants.isFire);
		Engine.Run(2.5f);
		Assert.Equal("shot1", boss.spineBoss.GetComponent<SkeletonAnimation>().AnimationName);
		Assert.False(boss.warningBanner.activeSelf);
		int coins = Constants.currentCoin.Value;
		// Once the health bar reads 30 or less, the boss must switch from shot1 to shot2 within
		// 0.6 seconds.
		Assert.True(RunUntil(() => boss.heathBar.GetComponent<ProgressBarBehaviour>().Value <= 30, 120));
		Engine.Run(0.6f);
		Assert.Equal("shot2", boss.spineBoss.GetComponent<SkeletonAnimation>().AnimationName);
		Assert.True(RunUntil(() => !boss.gameObject.activeSelf, 120));
		// When the boss goes, countBoss is back to 0 and slot 1 is off; at least 60 coins arrive
		// within 1.5 seconds.
		Assert.Equal(0, Constants.countBoss);
		Assert.False(Slots[1].activeSelf);
		Engine.Run(1.5f);
		Assert.True(Constants.currentCoin.Value >= coins + 60);
		Assert.True(RunUntil(() => World.Find("winPopup").activeSelf, 3));
	}

	[Fact]
	public void Boss2HitHardRightAfterItsEntryStillChangesForm()
	{
		Arena();
		Object.Instantiate(Resources.Load("Boss2"), new Vector3(0, 6), Quaternion.identity);
		Assert.True(RunUntil(() => Constants.isFire, 10));
		// Attack 4050 brings the form change within a second of the boss starting to fire; the
		// change animation must still play, then shot2 two seconds later with firing back on.
		Player.att = 4050;
		Assert.True(RunUntil(() => Constants.isFire == false, 1));
		SkeletonAnimation spine = Boss2Control.instance.spineBoss.GetComponent<SkeletonAnimation>();
		Assert.Equal("change", spine.AnimationName);
		Player.att = 0;
		Engine.Run(2);
		Assert.Equal("shot2", spine.AnimationName);
		Assert.True(Constants.isFire);
	}

	[Fact]
	public void J37_Boss3AndBoss4WingsTakeHitsAndFallInTurn()
	{
		Arena();
		Object.Instantiate(Resources.Load("Boss4"), new Vector3(0, 6), Quaternion.identity);
		Assert.True(RunUntil(() => Constants.isFire, 10));
		Boss4Wing[] wings = Object.FindObjectsOfType<Boss4Wing>();
		// At attack 1080 one hit brings the wing's bar from 1 to 6/7, a seventh of its health.
		Player.att = 1080;
		Engine.Drag(wings[0].transform.position.x, -3);
		Assert.True(RunUntil(() => wings[0].hpBar.localScale.x < 1, 3));
		Assert.Equal(6f / 7, wings[0].hpBar.localScale.x, 2);
		int score = Constants.currentScore.Value;
		Assert.True(ShootDown(wings[0].gameObject));
		// The first wing down sets boss4State to 1 and leaves the body up; the second takes the
		// body down a step later, with 5000 added to the score read before the first wing fell.
		Assert.Equal(1, Constants.boss4State);
		Assert.True(Boss4Control.instance.gameObject.activeSelf);
		Assert.True(ShootDown(wings[1].gameObject));
		Engine.Step();
		Assert.False(Boss4Control.instance.gameObject.activeSelf);
		Assert.Equal(score + 5000, Constants.currentScore.Value);
		Assert.Equal(0, Constants.countBoss);

		// Boss 3: each wing fires straight down; under it the ship is hit and the camera shakes, beside it the ship hits it.
		Arena();
		Object.Instantiate(Resources.Load("Boss3"), new Vector3(0, 6), Quaternion.identity);
		Engine.Drag(1.5f, -3);
		Assert.True(RunUntil(() => Player.energy < 135, 5));
		Assert.True(Constants.shakeDuration > 0);
		int energy = Player.energy;
		foreach (Boss3Wing w in Object.FindObjectsOfType<Boss3Wing>())
		{
			Assert.True(Slots[w.id == 1 ? 5 : 6].activeSelf);
			// The offset is -0.65 times the wing's side, so for a wing at positive x the ship sits
			// 0.65 nearer the middle, out of that wing's fire; unchanged energy afterwards proves
			// it.
			Assert.True(ShootDown(w.gameObject, 40, -0.65f * Math.Sign(w.transform.position.x)));
			Assert.False(Slots[w.id == 1 ? 5 : 6].activeSelf);
		}
		Assert.Equal(energy, Player.energy);
		Assert.Equal(2, Constants.boss3State);
		Engine.Step();
		Assert.False(Boss4Control.instance.gameObject.activeSelf);
		Assert.Equal(0, Constants.countBoss);
	}

	[Fact]
	public void J38_SubBossEntersFiresAndPaysGoldAndScore()
	{
		Arena();
		// The sub-boss is made inactive before SetInfo gives it SubBoss2 and the start point (0,
		// 6); countMiniBoss at 1 shows it registered.
		NPCMain1Controll npc = ((GameObject)Object.Instantiate(Resources.Load("SubBoss2"))).GetComponent<NPCMain1Controll>();
		npc.gameObject.SetActive(false);
		npc.SetInfo(SubBossType.SubBoss2, new Vector3(0, 6));
		Assert.Equal(1, Constants.countMiniBoss);
		Engine.Run(5.1f);
		// At 5.1 seconds it fires from slot 19 with its collider still off, so it can't be hit;
		// the collider comes on within 20 seconds, at about y 2.6.
		Assert.True(Slots[19].activeSelf);
		Assert.False(npc.GetComponent<CircleCollider2D>().enabled);
		Assert.True(RunUntil(() => npc.GetComponent<CircleCollider2D>().enabled, 20));
		Assert.Equal(2.6f, npc.transform.position.y, 1);
		// At attack 790 the kill adds 800 score, shown by its score text, and one to totalHit; 15
		// to 24 coins follow within 1.1 seconds.
		Player.att = 790;
		int score = Constants.currentScore.Value, coins = Constants.currentCoin.Value, hits = Constants.totalHit.Value;
		Assert.True(ShootDown(npc.gameObject));
		Assert.Equal(score + 800, Constants.currentScore.Value);
		Assert.Equal(hits + 1, Constants.totalHit.Value);
		Assert.Equal(0, Constants.countMiniBoss);
		Assert.False(Slots[19].activeSelf);
		Assert.Equal("800", Object.FindObjectOfType<ShowScoreText>().scoreText.text);
		Engine.Run(1.1f);
		Assert.InRange(Constants.currentCoin.Value - coins, 15, 24);
	}

	[Fact]
	public void SubBossBulletDamageFollowsAttackAgainstDefence()
	{
		Arena();
		// With the ship's own fire off, the test bullet is the only shot that reaches the
		// sub-boss.
		Player.isFire = false;
		World.Find("boundaryTop").SetActive(false);
		World.Find("boundary3").SetActive(false);
		GameObject bullet = Build.Go("bullet");
		bullet.tag = ListTag.TAG_DANTA;
		Build.Add<BoxCollider2D>(bullet).size = new Vector2(3, 3);
		// SubBoss1: 1000 health, defence 30.
		foreach (var (att, hits) in new[] { (30, 34), (20, 50), (40, 34), (41, 91) })
		{
			NPCMain1Controll npc = ((GameObject)Object.Instantiate(Resources.Load("SubBoss1"))).GetComponent<NPCMain1Controll>();
			npc.SetInfo(SubBossType.SubBoss1, Vector3.zero);
			npc.GetComponent<CircleCollider2D>().enabled = true;
			Player.att = att;
			for (int i = 1; i <= hits; i++)
			{
				// The sub-boss must be up before each hit, so a kill one hit early fails with the
				// attack and hit number; two steps let each hit land.
				Assert.True(npc.gameObject.activeSelf, att + ": " + i);
				bullet.SetActive(true);
				bullet.transform.position = npc.transform.position;
				Engine.Step(2);
			}
			Assert.False(npc.gameObject.activeSelf, att + " survived");
		}
	}

	[Fact]
	public void RocketAndSupportHitsDealTheItemTablesDamageAtTheSavedItemLevels()
	{
		World.Boot();
		// The missile and support levels are set before the scene loads, so the hits below use
		// them.
		Constants.SetLevelMissile(3);
		Constants.SetLevelSupport(5);
		Engine.LoadScene("GamePlay");
		Engine.Step();
		WaveControl.instance.gameObject.SetActive(false);
		Player.isFire = false;
		NPCMain1Controll npc = ((GameObject)Object.Instantiate(Resources.Load("SubBoss1"))).GetComponent<NPCMain1Controll>();
		npc.SetInfo(SubBossType.SubBoss1, Vector3.zero);
		npc.GetComponent<CircleCollider2D>().enabled = true;
		// SubBoss1: 1000 health; missile level 3 attacks 40, support level 5 attacks 30 (a quarter per bullet).
		foreach (var (tag, damage) in new[] { (ListTag.TAG_DAN5, 40), (ListTag.TAG_DANTA2, 7) })
		{
			// The bar's x scale is health over 1000, so a 40-point rocket hit shortens it by 0.04
			// and a 7-point support hit by 0.007.
			float before = npc.hpBar.localScale.x;
			GameObject shot = Build.Go(tag);
			shot.tag = tag;
			Build.Add<BoxCollider2D>(shot).size = new Vector2(3, 3);
			shot.transform.position = npc.transform.position;
			Engine.Step(2);
			Assert.Equal(before - damage / 1000f, npc.hpBar.localScale.x, 4);
		}
	}

	[Fact]
	public void J39_TutorialStepsAdvanceByKillsAndEndInAWin()
	{
		Play(1, "Tutorial");
		TutorialManager t = TutorialManager.instance;
		// Each step's popup, bgBlack[step - 1], pauses the tutorial until btnOK; shooting down
		// that wave moves t.step to step + 1, or to 9 after the sixth.
		for (int step = 1; step <= 6; step++)
		{
			GameObject popup = t.bgBlack[step - 1];
			Assert.True(RunUntil(() => popup.activeSelf, 10), "popup " + step);
			Assert.True(Constants.isTutorialPause);
			Engine.Run(1); // the popup is read
			World.Click("btnOK");
			Assert.False(popup.activeSelf);
			Assert.True(Player.isFire);
			if (step == 6) Assert.True(Player.fireRocket && t.support.activeSelf);
			foreach (EnemyTutorial e in t.listWave[step - 1].GetComponentsInChildren<EnemyTutorial>())
				Assert.True(ShootDown(e.gameObject), "step " + step);
			Assert.Equal(step == 6 ? 9 : step + 1, t.step);
			if (step < 6) Assert.True(t.effGood[step - 1].activeSelf);
		}
		Assert.False(t.effGood[0].activeSelf);
		Assert.Equal(8, Player.level);
		Assert.True(RunUntil(() => World.Find("winPopup").activeSelf, 6));
		Assert.False(t.groupPopup.activeSelf);
	}

	[Fact]
	public void J40_EffectsReturnToTheirPools()
	{
		Arena();
		Vector3 at = new Vector3(1, 1);
		// After 2.1 seconds the coin and crystal item have each added one, the one-shot effects
		// are off, and the explosion and score objects come back from their pools as the same
		// instances.
		ExplosionControl boom = Pools.explosionBossPool.New();
		boom.SetInfo(at);
		ShowScoreText score = Pools.scoreAddedPool.New();
		score.SetInfo(50, at);
		TestEffText notice = Pools.NotiPool.New();
		notice.SetInfo(null, at);
		notice.gameObject.SetActive(true);
		CoinEffControl coin = Pools.goldPool.New();
		coin.SetInfo(at);
		Itemcontroller item = Pools.itemPool.New();
		item.SetInfo(3, Player.transform.position + Vector3.up);
		World.Find("spineTextEff").GetComponent<SpineTextEff>().SetInfo(at);
		World.Find("itemCollisEffect").GetComponent<ItemCollisEffect>().SetInfo(at);
		Assert.Equal("50", score.scoreText.text);
		Assert.Equal(ListTag.TAG_ITEMCRYSTAL, item.tag);
		int coins = Constants.currentCoin.Value, crystals = Constants.currentCrystal.Value;
		Engine.Run(2.1f);
		Assert.Equal(coins + 1, Constants.currentCoin.Value);
		Assert.Equal(crystals + 1, Constants.currentCrystal.Value);
		Assert.False(World.Find("spineTextEff").activeSelf);
		Assert.False(World.Find("itemCollisEffect").activeSelf);
		Assert.Same(boom, Pools.explosionBossPool.New());
		Assert.Same(score, Pools.scoreAddedPool.New());

		// Setting fireRocket launches a rocket on the next step; it is still up at 0.9 seconds and
		// gone by 1.05, leaving an ExplosionFix1 explosion above y 4.
		Player.fireRocket = true;
		Engine.Step();
		GameObject rocket = Object.FindObjectOfType<DestroyRocket>().gameObject;
		Engine.Run(0.9f);
		Assert.True(rocket.activeSelf);
		Engine.Run(0.15f);
		Assert.False(rocket.activeSelf);
		Assert.Contains(Object.FindObjectsOfType<ExplosionControl>(), e => e.type == ExplosionType.ExplosionFix1 && e.transform.position.y > 4);
	}

	[Fact]
	public void J41_BoundariesCameraPathsAndVisuals()
	{
		Arena();
		Engine.Run(3);
		Assert.InRange(Object.FindObjectsOfType<Dan1Controller>().Length, 5, 10);
		Assert.Equal(1.5f, Object.FindObjectOfType<Dan1Controller>().transform.localScale.y, 3);
		// Within two steps the TAG_DANDICH object below the screen is switched off and the
		// TAG_DANTA object above it loses its collider.
		GameObject enemyShot = Build.Go("enemyShot"), stray = Build.Go("stray");
		enemyShot.tag = ListTag.TAG_DANDICH;
		Build.Add<CircleCollider2D>(enemyShot).transform.position = new Vector3(0, -6.5f);
		stray.tag = ListTag.TAG_DANTA;
		Build.Add<BoxCollider2D>(stray).transform.position = new Vector3(0, 7.5f);
		Engine.Step(2);
		Assert.False(enemyShot.activeSelf);
		Assert.False(stray.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(new Vector3(-3.5f, 6), PathGroup.instance.posPathList[0]);

		Transform cam = Camera.main.transform;
		// A 0.3-second shake moves the camera off (0, 0, -10) next step and puts it back exactly
		// within 0.4 seconds.
		Constants.shakeDuration = 0.3f;
		Engine.Step();
		Assert.NotEqual(new Vector3(0, 0, -10), cam.localPosition);
		Engine.Run(0.4f);
		Assert.Equal(new Vector3(0, 0, -10), cam.localPosition);
		CamiAni.instance.shakeCam = true;
		Engine.Step();
		Assert.True(CamiAni.instance._ani.enabled);
		CamiAni.instance.stopShare();
		Assert.False(CamiAni.instance._ani.enabled);
		// Switching starCollect on sets the camera size to 3.9 at once; it is back to 4 within 0.3
		// seconds.
		World.Find("starCollect").SetActive(true);
		Assert.Equal(3.9f, Camera.main.orthographicSize);
		Engine.Run(0.3f);
		Assert.Equal(4f, Camera.main.orthographicSize);

		Assert.Equal("level1", World.Find("planeSkin").GetComponent<SkeletonAnimation>().AnimationName);
		GameObject shield = World.Find("shield");
		shield.SetActive(true);
		Engine.Drag(1, -3);
		Engine.Step(10);
		Assert.Equal(Player.transform.position, shield.transform.position);
		Assert.NotEqual(0, shield.transform.eulerAngles.z);
		CoinEffControl coin = Pools.goldPool.New();
		coin.SetInfo(Vector3.zero);
		Engine.Step(5);
		Assert.Equal(10, coin.transform.eulerAngles.y, 0);
	}

	[Fact]
	public void J41_LooseVisualsGrowSpinFollowAndExpire()
	{
		Arena();
		// fx and bar are built inactive and switched on only after their components are added and
		// wired.
		GameObject fx = Build.Go("fx", null, false);
		Build.Add<TestRotate>(fx);
		Build.Add<DuoiDan6Control>(fx);
		GameObject shot = Build.Go("testBullet");
		Build.Add<Rigidbody2D>(shot);
		Build.Add<TestBulletController>(shot);
		GameObject bar = Build.Go("bar", null, false);
		HeathBarControll hp = Build.Add<HeathBarControll>(bar);
		hp.healthBar = Build.Add<SpriteRenderer>(Build.Go("fill", bar));
		bar.SetActive(true);
		CoinControl coin = Build.Add<CoinControl>(Build.Go("coin"));
		Build.Set(coin, "inside", true);
		fx.SetActive(true);
		// Sixty steps grow fx to a scale of 5 to 5.11, lift the test bullet above y 1 and scale it
		// to 2.
		Engine.Step(60);
		Assert.InRange(fx.transform.localScale.x, 5f, 5.11f);
		Assert.True(shot.transform.position.y > 1);
		Assert.Equal(2f, shot.transform.localScale.x, 1);
		// One Space press cuts the fill's x scale to 0.39, and forty more bring it to 0.
		Engine.PressKey(KeyCode.Space);
		Engine.Step();
		Assert.Equal(0.39f, hp.healthBar.transform.localScale.x, 2);
		for (int i = 0; i < 40; i++)
		{
			Engine.PressKey(KeyCode.Space);
			Engine.Step();
		}
		Assert.Equal(0f, hp.healthBar.transform.localScale.x);
		Engine.Run(1.5f);
		// fx has been destroyed by now, so it compares equal to null.
		Assert.True(fx == null);
		Assert.Equal(Player.transform.position, coin.transform.position);
	}

	[Fact]
	public void J42_LoseResumeWinAndDoubleTheRewardByShare()
	{
		// Staying under a Boss 3 wing's fire.
		Arena();
		Object.Instantiate(Resources.Load("Boss3"), new Vector3(0, 6), Quaternion.identity);
		Engine.Drag(1.5f, -3);
		Assert.True(RunUntil(() => World.Find("losePopup").activeSelf, 10));
		Engine.Step();
		Assert.True(Constants.isGamePaused);
		Assert.False(Player.colliderPlayer.enabled);
		// btnResume closes the popup, unpauses, refills energy to 135 and restores the collider; a
		// second loss then sets Constants.lose.
		World.Click("btnResume");
		Engine.Step();
		Assert.False(World.Find("losePopup").activeSelf);
		Assert.False(Constants.isGamePaused || Constants.lose);
		Assert.Equal(135, Player.energy);
		Assert.True(Player.colliderPlayer.enabled);
		Assert.True(RunUntil(() => World.Find("losePopup").activeSelf, 10));
		Assert.True(Constants.lose);
		Assert.False(Player.colliderPlayer.enabled);

		Arena();
		Constants.currentCoin.Value = 30;
		Constants.currentCrystal.Value = 2;
		int coins = Constants.lastCoin.Value, crystals = Constants.lastCrystal.Value;
		// Setting won makes the next step pay this level's 30 coins and 2 crystals into lastCoin
		// and lastCrystal.
		Constants.won = true;
		Engine.Step();
		Assert.Equal(coins + 30, Constants.lastCoin.Value);
		Assert.Equal(crystals + 2, Constants.lastCrystal.Value);
		// Add2Crystal, the capture and the share lead to isX2Reward, leaving both totals twice the
		// reward above the start.
		World.Click("Add2Crystal");
		World.Click("btnCapture");
		Engine.Step(2);
		World.Click("shareScreenShootFB");
		Assert.True(RunUntil(() => Constants.isX2Reward, 5));
		Assert.Equal(coins + 60, Constants.lastCoin.Value);
		Assert.Equal(crystals + 4, Constants.lastCrystal.Value);
		Assert.False(World.Find("Add2Crystal").activeSelf);
		Assert.True(World.Logged("x2 reward") || World.Text("txtContent").Contains("x2 reward"));
	}
}
