/*
 * Drives each game script through one end-to-end scenario and then asserts on loaded scenes,
 * stored prefs, object states and sounds. Each test opens with Engine.Reset or a W or Level
 * builder before any other call, then moves play forward with Engine.Step and Engine.Run.
 * LevelButton, Loading and AdsAsked are shared builders that the rule tests also call, so changing
 * their wiring changes both test classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SDK.Api;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>One test for each job of JOBS.md, through the scripts as the start joins them.</summary>
public class JobTests
{
	[Fact]
	public void Splash_starts_the_sdk_asks_for_the_start_ad_and_loads_the_menu()
	{
		Engine.Reset ();
		// The ad listener is hooked before the splash object exists, so the param of every ad load
		// asked for during the run is collected in asked.
		InterstitialAdControl ads = new InterstitialAdControl ();
		ads.setAdListener ();
		List<string> asked = new List<string> ();
		ads.AdLoaded += (s, a) => asked.Add (a.param);
		W.Obj ("splash").AddComponent<splControl> ();
		// After 0.3 of run time exactly one ad, "start_app", has been asked for and an ad is
		// ready, but no scene has loaded yet; the menu appears only during the further 7.
		Engine.Run (0.3f);
		Assert.Equal (new[] { "start_app" }, asked);
		Assert.True (Advertisement.IsReady ());
		Assert.Empty (Engine.loadedScenes);
		Engine.Run (7);
		Assert.Equal (new[] { "Menu" }, Engine.loadedScenes);
	}

	[Fact]
	public void Logo_scales_to_1_15_with_an_elastic_ease()
	{
		Engine.Reset ();
		GameObject logo = W.Obj ("logo");
		logo.AddComponent<logoLoading> ();
		Animator ani = logo.AddComponent<Animator> ();
		// The "show" clip lasts 0.5 and raises a "Finish" event at its end; 60 frames are stepped
		// while the largest x scale is tracked.
		ani.AddClip ("show", 0.5f, false, (0.5f, "Finish"));
		ani.Play ("show");
		float max = 0;
		for (int i = 0; i < 60; i++) {
			Engine.Step (Level.Frame);
			max = Math.Max (max, logo.transform.localScale.x);
		}
		// A peak above 1.2 followed by a rest at 1.15, to three places, is what shows the scale
		// overshooting, as an elastic ease does, rather than a plain approach.
		Assert.True (max > 1.2f);
		Assert.Equal (1.15f, logo.transform.localScale.x, 3);
	}

	[Fact]
	public void Sound_button_flips_sound_and_icon_and_OpenSound_follows()
	{
		Engine.Reset ();
		AudioControl audio = W.Obj ("audio").AddComponent<AudioControl> ();
		AudioSource luc = W.Obj ("luc").AddComponent<AudioSource> ();
		// OpenSound and StopSound find the source in _sounds by its name, "luc".
		audio._sounds = new[] { luc };
		GameObject icon = W.Obj ("icon");
		UISprite spr = icon.AddComponent<UISprite> ();
		// The icon script gets its sprite before the first frame, so that first step already shows
		// "bt-volumeon".
		icon.AddComponent<soundimgcontrol> ()._spr = spr;
		Engine.Step (Level.Frame);
		Assert.Equal ("bt-volumeon", spr.spriteName);
		audio.OpenSound ("luc");
		Assert.True (luc.isPlaying);
		audio.StopSound ("luc");
		Assert.False (luc.isPlaying);
		// One ChangSound call flips the icon, sets the "sound" pref to 0 (it reads as 1 while
		// unset) and makes OpenSound leave the source silent; a second call brings the icon back.
		audio.ChangSound ();
		Assert.Equal ("bt-volumeoff", spr.spriteName);
		Assert.Equal (0, PlayerPrefs.GetInt ("sound", 1));
		audio.OpenSound ("luc");
		Assert.False (luc.isPlaying);
		audio.ChangSound ();
		Assert.Equal ("bt-volumeon", spr.spriteName);
	}

	/// <summary>
	/// Builds a level button with a UI2DSprite, two sprites ordered locked then open, and a lock
	/// object named after the level; ScreenRules reuses it.
	/// </summary>
	internal static levelControl LevelButton (int level)
	{
		GameObject g = W.Obj ("level" + level);
		levelControl c = g.AddComponent<levelControl> ();
		c.level = level;
		c._spr = g.AddComponent<UI2DSprite> ();
		c._img = new[] { new Sprite ("locked"), new Sprite ("open") };
		c._Lock = W.Obj ("lock" + level);
		return c;
	}

	[Fact]
	public void Level_select_shows_locks_and_an_open_level_loads_after_its_tween()
	{
		Engine.Reset ();
		// Only level3 has a key, so after one frame level2 shows "locked" with its lock active,
		// while level3 shows "open" with its lock hidden.
		PlayerPrefs.SetInt ("level3", 1);
		levelControl two = LevelButton (2), three = LevelButton (3);
		Engine.Step (Level.Frame);
		Assert.Equal ("locked", two._spr.sprite2D.name);
		Assert.True (two._Lock.activeSelf);
		Assert.Equal ("open", three._spr.sprite2D.name);
		Assert.False (three._Lock.activeSelf);
		// ClickLV writes targetlevel at once, but the scene load waits for the tween: nothing has
		// loaded after 0.5, and "Loadding" has loaded by 0.8.
		three.ClickLV ();
		Assert.Equal (3, PlayerPrefs.GetInt ("targetlevel"));
		Engine.Run (0.5f);
		Assert.Empty (Engine.loadedScenes);
		Engine.Run (0.3f);
		Assert.Equal (new[] { "Loadding" }, Engine.loadedScenes);
	}

	/// <summary>
	/// Builds a loading screen with an empty Image bar and a RectTransform marker; ScreenRules
	/// reuses it.
	/// </summary>
	internal static Loadingcontrol Loading ()
	{
		GameObject g = W.Obj ("loading");
		Loadingcontrol c = g.AddComponent<Loadingcontrol> ();
		c._bar = g.AddComponent<UnityEngine.UI.Image> ();
		c._bar.fillAmount = 0;
		c._trol = new GameObject ("trol", typeof(RectTransform));
		return c;
	}

	[Fact]
	public void Loading_fills_the_bar_with_the_marker_then_loads_the_target_level()
	{
		Engine.Reset ();
		// The stored number names the scene, so targetlevel 4 leads to "Level4".
		PlayerPrefs.SetInt ("targetlevel", 4);
		Loadingcontrol c = Loading ();
		Engine.Run (3);
		float fill = c._bar.fillAmount;
		// Part way, after 3, the bar is partly filled and the marker x follows it as 462 times the
		// fill, e.g. fill 0.5 puts it at 231; by 8 the bar is full, the marker sits at 462 and the
		// level loads.
		Assert.InRange (fill, 0.35f, 0.95f);
		Assert.Equal (462 * fill, c._trol.transform.localPosition.x, 2);
		Engine.Run (5);
		Assert.Equal (1f, c._bar.fillAmount, 3);
		Assert.Equal (462f, c._trol.transform.localPosition.x, 2);
		Assert.Equal (new[] { "Level4" }, Engine.loadedScenes);
	}

	[Fact]
	public void Fire_button_fires_each_gun_and_release_stops_it()
	{
		Level l = W.Alone ();
		PlayerControl p = l.playerControl;
		// Holding fire on gun 0 for 0.5 must leave live bulletGun1 and effGun1 objects, the bullet
		// at the ShotPoint height, "luc" playing and the ammo text "∞".
		p.TouchFire (true);
		Engine.Run (0.5f);
		Assert.NotEmpty (W.Live ("bulletGun1"));
		Assert.NotEmpty (W.Live ("effGun1"));
		Assert.Equal (((gun1Control)p._guns [0]).ShotPoint.position.y, W.Live ("bulletGun1") [0].transform.position.y, 1);
		Assert.True (W.Sound (l, "luc").isPlaying);
		Assert.Equal ("∞", p._countBulletText.text);
		p.TouchFire (false);
		// The test stops "luc" itself after release; it must stay stopped for 0.5, which shows
		// firing no longer restarts it.
		W.Sound (l, "luc").Stop ();
		Engine.Run (0.5f);
		Assert.False (W.Sound (l, "luc").isPlaying);
		// The bullet names for guns 1 to 8 keep their mixed case exactly as written.
		string[] bullets = { "bulletgun2", "bulletgun3", "bulletGun4", "bulletGun5", "bulletGun6", "bulletGun7", "bulletGun8", "BulletFire9" };
		p.TouchFire (true);
		// Fire stays held while ChangSung walks through guns 1 to 8; each gun must make its own
		// bullet clones within 0.5 and show a count from 1 to 9998, or up to 9994 for gun 8.
		for (int i = 1; i <= 8; i++) {
			p.ChangSung (i);
			Engine.Run (0.5f);
			Assert.NotEmpty (W.Clones (bullets [i - 1]));
			Assert.InRange (int.Parse (p._countBulletText.text), 1, i == 8 ? 9994 : 9998);
		}
		// One frame after release lets the count settle; it must then hold for 0.5 while "sunglua"
		// stays silent.
		p.TouchFire (false);
		Engine.Step (Level.Frame);
		string left = p._countBulletText.text;
		Engine.Run (0.5f);
		Assert.Equal (left, p._countBulletText.text);
		Assert.False (W.Sound (l, "sunglua").isPlaying);
	}

	[Fact]
	public void An_item_drops_and_touching_the_player_switches_to_its_gun()
	{
		Level l = W.Lv ();
		// The player is hidden so the still item cannot be picked up; with gravity off it stays
		// active at 8.9 and is gone by 9.1.
		l.player.SetActive (false);
		Transform still = W.Spawn (l, "item", new Vector3 (3, 2, 0));
		still.GetComponent<Rigidbody2D> ().gravityScale = 0;
		Engine.Run (8.9f);
		Assert.True (still.gameObject.activeSelf);
		Engine.Run (0.2f);
		Assert.False (still.gameObject.activeSelf);
		// Up to 1000 frames are stepped until a new live item exists; it must appear with x in
		// -5..5 and y in 3.5..4.
		for (int i = 0; i < 1000 && W.Live ("item").Count == 0; i++) Engine.Step (Level.Frame);
		Vector3 drop = W.Live ("item") [0].transform.position;
		Assert.InRange (drop.x, -5, 5);
		Assert.InRange (drop.y, 3.5f, 4);
		l.player.SetActive (true);
		Transform item = W.Spawn (l, "item", l.player.transform.position + new Vector3 (0, 1.5f, 0));
		// The characters from index 6 onward in the item's sprite name are parsed as the gun
		// index, so six characters followed by "4" give gun 4, which must lie in 1..8.
		int gun = int.Parse (item.GetComponent<SpriteRenderer> ().sprite.name.Substring (6));
		Engine.Run (1);
		Assert.InRange (gun, 1, 8);
		// Touching the player activates _guns[gun], deactivates gun 0 and removes the item.
		Assert.True (l.playerControl._guns [gun].gameObject.activeSelf);
		Assert.False (l.playerControl._guns [0].gameObject.activeSelf);
		Assert.False (item.gameObject.activeSelf);
	}

	[Fact]
	public void Player_bullets_hurt_an_enemy_with_effect_and_sound_and_despawn_but_5_and_9_pierce()
	{
		Level l = W.Alone ();
		// Every bullet is spawned at the origin, right on the target, which starts at hp 100.
		GameObject target = Level.Obj ("target", 0, 0, null, "enemy", 10);
		target.AddComponent<BoxCollider2D> ();
		EnemyControl e = target.AddComponent<EnemyControl> ();
		e.hp = 100;
		string[] bullets = { "bulletGun1", "bulletgun2", "bulletgun3", "bulletGun4", "bulletGun5", "bulletGun6", "bulletGun7", "bulletGun8", "BulletFire9" };
		foreach (string name in bullets) {
			Transform b = W.Spawn (l, name, Vector3.zero);
			Engine.Step (Level.Frame);
			// The bullet at index k leaves hp at 100 - k - 1, so each hit takes exactly 1:
			// bulletGun1 leaves 99 and BulletFire9 leaves 91. Only bulletGun5 and BulletFire9 stay
			// active after their hit.
			Assert.Equal (100 - Array.IndexOf (bullets, name) - 1, e.hp);
			Assert.Equal (name == "bulletGun5" || name == "BulletFire9", b.gameObject.activeSelf);
		}
		// Across the nine bullets, 8 effBullet clones must exist, and "destroydan1" must be
		// playing.
		Assert.Equal (8, W.Clones ("effBullet").Count);
		Assert.True (W.Sound (l, "destroydan1").isPlaying);
	}

	[Fact]
	public void Enemy_hit_lowers_hp_and_bars_plays_its_sound_and_a_kill_scores_the_starting_hp()
	{
		Level l = W.Alone ();
		EnemyControl e = W.Obj ("enemy").AddComponent<EnemyControl> ();
		// A starting hp of 4 sets the bar ratio: a hit of 1 leaves 3, so both the bar scale and
		// the fill become 3/4 = 0.75.
		e.hp = 4;
		e._soundName = "hit";
		e.hpBar = W.Obj ("bar").transform;
		e._hpbar = W.Obj ("fill").AddComponent<UISprite> ();
		int calls = 0;
		e._CallBackToDie += pos => calls++;
		Engine.Step (Level.Frame);
		e.hit (1, Vector3.zero);
		Assert.Equal (3, e.hp);
		Assert.Equal (0.75f, e.hpBar.localScale.x, 3);
		Assert.Equal (0.75f, e._hpbar.fillAmount, 3);
		Assert.True (W.Sound (l, "hit").isPlaying);
		Assert.Equal (0, l.playerControl.score);
		// The killing hit of 3 scores 4, the starting hp rather than the damage, and the score
		// text reads "4".
		e.hit (3, Vector3.zero);
		Assert.Equal (4, l.playerControl.score);
		Assert.Equal ("4", l.playerControl._scoreText.text);
		// After two hits, the second of them fatal, the die callback has been counted twice.
		Assert.Equal (2, calls);
	}

	[Fact]
	public void Enemies_move_attack_hurt_the_player_die_and_leave_the_camera()
	{
		(string enemy, string attack)[] attacks = { ("Enemy6Control", "BulletEnemy1"), ("Enemy7Control", "bomb7"),
			("Enemy8Control", "effAttack"), ("Enemy9Control", "BulletBoss2"), ("FlowerEnemy", "BulletEnemy1") };
		// Each pair names an enemy and the clone that proves it attacked; the test waits up to 300
		// frames for that clone to appear.
		foreach ((string enemy, string attack) a in attacks) {
			Level l = W.Alone (a.enemy);
			EnemyControl e = l.enemies.First (x => x.name == a.enemy);
			for (int i = 0; i < 300 && W.Clones (a.attack).Count == 0; i++) Engine.Step (Level.Frame);
			Assert.NotEmpty (W.Clones (a.attack));
			// A hit equal to the enemy's hp kills it: one frame later it is inactive and an effDie
			// is live.
			e.hit (e.hp, Vector3.zero);
			Engine.Step (Level.Frame);
			Assert.False (e.gameObject.activeInHierarchy);
			Assert.NotEmpty (W.Live ("effDie"));
		}
		// In a full level with the boss hidden, the Enemy6Control must cross to negative x and
		// hurt the player within 4, and must be gone by 8.
		Level all = W.Lv ();
		all.bossEnemy.gameObject.SetActive (false);
		EnemyControl six = W.Enemy<Enemy6Control> (all);
		Engine.Run (4);
		Assert.True (six.transform.position.x < 0);
		Assert.True (all.playerControl.hp < 100);
		Engine.Run (4);
		Assert.False (six.gameObject.activeInHierarchy);
	}

	[Theory]
	[InlineData (1)] [InlineData (2)] [InlineData (3)] [InlineData (4)]
	[InlineData (5)] [InlineData (6)] [InlineData (7)] [InlineData (8)]
	public void Each_boss_wakes_fights_and_its_death_unlocks_the_next_level_and_wins(int n)
	{
		Level l = W.Lv (n);
		// Every enemy except the boss is destroyed, so only the boss can hurt the player or be
		// hurt.
		l.enemies.Where (e => e != l.bossEnemy).ToList ().ForEach (e => UnityEngine.Object.Destroy (e.gameObject));
		float x = l.boss.transform.position.x;
		Engine.Run (8);
		// Boss 8 is judged by having moved from its starting x; every other boss is judged by the
		// player's hp falling below 100 within 8.
		Assert.True (n == 8 ? l.boss.transform.position.x != x : l.playerControl.hp < 100);
		// Restoring hp to 100 lets Play run the fight to "WIN", passing each log line to lines.
		l.playerControl.hp = 100;
		List<string> lines = new List<string> ();
		Assert.Equal ("WIN", l.Play (lines.Add));
		// "boss hp " is 8 characters, so "boss hp 37.5" parses as 37.5; there must be more than
		// one value, each below the one before, and the last at or below 0.
		float[] hp = lines.Where (s => s.StartsWith ("boss hp ")).Select (s => float.Parse (s.Substring (8))).ToArray ();
		Assert.True (hp.Length > 1 && hp.Zip (hp.Skip (1), (a, b) => b < a).All (x => x));
		Assert.True (hp.Last () <= 0);
		Assert.True (l.bossEnemy._hpbar.gameObject.activeSelf);
		// Beating boss n sets level n+1 to 1; for n = 8, level9 reads 0. The win label shows the
		// final score.
		Assert.Equal (n < 8 ? 1 : 0, PlayerPrefs.GetInt ("level" + (n + 1)));
		Assert.Equal ("" + l.playerControl.score, l.win.GetComponent<winControl> ().lb.text);
	}

	[Fact]
	public void Enemy_bullets_hurt_the_player_and_BulletBoss9_homes_can_be_shot_and_expires()
	{
		Level l = W.Alone ();
		Vector3 at = l.player.transform.position;
		Transform b = W.Spawn (l, "BulletEnemy1", at + new Vector3 (2, 0, 0));
		// Init(7, ...) gives the bullet 7 damage and a leftward velocity; within 0.5 it reaches
		// the player, hp goes from 100 to 93 and the bullet is removed.
		b.GetComponent<BulletEnemyControl> ().Init (7, new Vector2 (-10, 0));
		Engine.Run (0.5f);
		Assert.Equal (93, l.playerControl.hp);
		Assert.False (b.gameObject.activeSelf);

		// The BulletBoss9 prefab is built here, inactive while it is added to l.pool, with a
		// trigger collider, a zero-gravity body and a 1-hp EnemyControl. Three copies follow: one
		// turned to 180 degrees near the player, one to be shot, and one 30 away.
		GameObject pre = new GameObject ("BulletBoss9") { tag = "enemy" };
		pre.SetActive (false);
		pre.AddComponent<CircleCollider2D> ().isTrigger = true;
		BulletBoss9Control c = pre.AddComponent<BulletBoss9Control> ();
		c._rig = pre.AddComponent<Rigidbody2D> ();
		c._rig.gravityScale = 0;
		c._enemy = pre.AddComponent<EnemyControl> ();
		c._enemy.hp = 1;
		l.pool.AddPrefab (pre);
		Transform homing = W.Spawn (l, "BulletBoss9", at + new Vector3 (3, 1, 0));
		homing.eulerAngles = new Vector3 (0, 0, 180);
		Transform shot = W.Spawn (l, "BulletBoss9", at + new Vector3 (4, -2, 0));
		Transform far = W.Spawn (l, "BulletBoss9", at + new Vector3 (30, 0, 0));
		Engine.Step (Level.Frame);
		W.Spawn (l, "bulletGun1", shot.position);
		// Within 3 the shot copy is gone with an effDestroyBullet4, the homing copy has hit the
		// player for 5 (93 to 88), and the far copy is still active; it is gone 2.1 later.
		Engine.Run (3);
		Assert.False (shot.gameObject.activeSelf);
		Assert.NotEmpty (W.Clones ("effDestroyBullet4"));
		Assert.False (homing.gameObject.activeSelf);
		Assert.Equal (88, l.playerControl.hp);
		Assert.True (far.gameObject.activeSelf);
		Engine.Run (2.1f);
		Assert.False (far.gameObject.activeSelf);
		// Spawned again from the pool, each can be shot down again, and each expires again.
		Transform[] again = new[] { 0, 2, 4 }.Select (y => W.Spawn (l, "BulletBoss9", at + new Vector3 (30, y, 0))).ToArray ();
		Engine.Step (Level.Frame);
		// Each respawned copy gets a bulletGun1 at its own position, and one frame later all three
		// are inactive.
		foreach (Transform t in again) W.Spawn (l, "bulletGun1", t.position);
		Engine.Step (Level.Frame);
		Assert.All (again, t => Assert.False (t.gameObject.activeSelf));
		// A fresh three left alone must all be inactive after 5.1.
		again = new[] { 0, 2, 4 }.Select (y => W.Spawn (l, "BulletBoss9", at + new Vector3 (30, y, 0))).ToArray ();
		Engine.Run (5.1f);
		Assert.All (again, t => Assert.False (t.gameObject.activeSelf));
	}

	[Fact]
	public void Player_hit_lowers_hp_and_at_zero_the_game_over_panel_opens_once()
	{
		Level l = W.Alone ();
		PlayerControl p = l.playerControl;
		// Score 12 is set before dying so the panel's score text can be checked; a hit of 30
		// leaves 70 with the panel closed, and a hit of 70 reaches 0 and opens it.
		p.ChangScore (12);
		p.hit (30);
		Assert.Equal (70, p.hp);
		Assert.False (l.gameOver.activeSelf);
		p.hit (70);
		Assert.True (l.gameOver.activeSelf);
		GameOverControl over = l.gameOver.GetComponent<GameOverControl> ();
		Assert.Equal ("12", over._ScoreText.text);
		// The text is overwritten by hand and still reads "shown" after a further hit, so the
		// panel is filled only the first time hp reaches zero.
		over._ScoreText.text = "shown";
		p.hit (5);
		Assert.Equal ("shown", over._ScoreText.text);
	}

	[Fact]
	public void Camera_follows_the_players_height_in_its_dead_zone_never_below_0_and_sorts_the_background()
	{
		Level l = W.Alone ();
		Transform cam = l.camera.transform, player = l.player.transform;
		CameraControl c = l.camera.GetComponent<CameraControl> ();
		// The background must be on sorting layer "bg" at order -9.
		Assert.Equal ("bg", c.bg.sortingLayerName);
		Assert.Equal (-9, c.bg.sortingOrder);
		// With the player at y 2 the camera stays at 0; at y 3 one frame moves it to 0.1..0.2 and
		// 2 more bring it to 4; with the player at -6 it settles back at 0, never below.
		player.position = new Vector3 (-4, 2, 0);
		Engine.Run (1);
		Assert.Equal (0, cam.position.y, 3);
		player.position = new Vector3 (-4, 3, 0);
		Engine.Step (Level.Frame);
		Assert.InRange (cam.position.y, 0.1f, 0.2f);
		Engine.Run (2);
		Assert.Equal (4, cam.position.y, 3);
		player.position = new Vector3 (-4, -6, 0);
		Engine.Run (3);
		Assert.Equal (0, cam.position.y, 3);
	}

	/// <summary>
	/// Hooks an ad listener and returns the list that gathers the param of each ad load; both
	/// game-over tests use it.
	/// </summary>
	internal static List<string> AdsAsked ()
	{
		InterstitialAdControl ads = new InterstitialAdControl ();
		ads.setAdListener ();
		List<string> asked = new List<string> ();
		ads.AdLoaded += (s, a) => asked.Add (a.param);
		return asked;
	}

	[Fact]
	public void Game_over_screen_offers_a_revive_with_an_ad_ready_and_its_buttons_load_scenes()
	{
		Level l = W.Alone ();
		List<string> asked = AdsAsked ();
		GameOverControl over = l.gameOver.GetComponent<GameOverControl> ();
		// Initialize("game") runs before death so an ad is ready and the panel shows hsl instead
		// of score.
		Advertisement.Initialize ("game");
		l.playerControl.hit (100);
		Assert.True (over.hsl.activeSelf);
		Assert.False (over.score.activeSelf);
		Engine.Run (1);
		// hsl reaches scale 1 within 1; cancle shows score at once, while hsl stays for at least
		// 0.5 more and is gone by 0.9.
		Assert.Equal (1f, over.hsl.transform.localScale.x, 3);
		over.cancle ();
		Assert.True (over.score.activeSelf);
		Engine.Run (0.5f);
		Assert.True (over.hsl.activeSelf);
		Engine.Run (0.4f);
		Assert.False (over.hsl.activeSelf);
		Assert.Equal (1f, over.score.transform.localScale.x, 3);
		// timeScale is set to 0 before each button, which shows that RePlay and Home set it back
		// to 1.
		Time.timeScale = 0;
		over.RePlay ();
		Assert.Equal (1, Time.timeScale);
		Time.timeScale = 0;
		over.Home ();
		Assert.Equal (1, Time.timeScale);
		Engine.Run (0.1f);
		// The only ad asked for in this run is "back_to_menu".
		Assert.Equal (new[] { "back_to_menu" }, asked);
		Assert.Equal (new[] { "Level1", "Level1", "SLLevel" }, Engine.loadedScenes);
	}

	[Fact]
	public void Win_screen_pops_in_with_the_score_and_its_buttons_load_scenes()
	{
		// Level.Build(3) is used directly; after a frame, ChangScore(25) and Win fill the label
		// with "25" and start win.obj at scale 0.
		Level l = Level.Build (3);
		Engine.Step (Level.Frame);
		winControl win = l.win.GetComponent<winControl> ();
		l.playerControl.ChangScore (25);
		l.playerControl.Win ();
		Assert.Equal ("25", win.lb.text);
		Assert.Equal (0, win.obj.transform.localScale.x);
		float max = 0;
		for (int i = 0; i < 30; i++) {
			Engine.Step (Level.Frame);
			max = Math.Max (max, win.obj.transform.localScale.x);
		}
		// Within 30 frames the scale peaks above 1.05 and then rests at 1.
		Assert.True (max > 1.05f);
		Assert.Equal (1, win.obj.transform.localScale.x, 3);
		win.rePlay ();
		win.NextLevel ();
		win.SLLv ();
		// NextLevel stores targetlevel as 3 + 1 = 4.
		Assert.Equal (4, PlayerPrefs.GetInt ("targetlevel"));
		Assert.Equal (new[] { "Level3", "Level3", "Loadding", "SLLevel" }, Engine.loadedScenes);
	}

	[Fact]
	public void Ads_sdk_reports_finish_interstitials_answer_with_their_param_and_banners_show()
	{
		Engine.Reset ();
		SDKControl sdk = new SDKControl ();
		int finished = 0;
		// onFinish is counted from startSDK on; it has not fired right after loadAndShowAds, only
		// after the next frame, when the ad also reports loaded and then dismissed with
		// "level_end".
		sdk.onFinish += (s, a) => finished++;
		sdk.startSDK ();
		InterstitialAdControl ads = new InterstitialAdControl ();
		ads.setAdListener ();
		List<string> events = new List<string> ();
		ads.AdLoaded += (s, a) => events.Add ("loaded " + a.param);
		ads.AdDismissed += (s, a) => events.Add ("dismissed " + a.param);
		ads.loadAndShowAds ("level_end");
		Assert.Equal (0, finished);
		Engine.Step (Level.Frame);
		Assert.Equal (1, finished);
		Assert.Equal (new[] { "loaded level_end", "dismissed level_end" }, events);
		// The text W.Log returns for a banner shown with 2 must contain "showBanner(2)".
		Assert.Contains ("showBanner(2)", W.Log (() => new BannerAdControl ().showBanner (2)));
	}

	[Fact]
	public void Ad_demo_shows_the_game_over_interstitial_numbered_banners_and_quits_on_Escape()
	{
		Engine.Reset ();
		DemoScript demo = W.Obj ("demo").AddComponent<DemoScript> ();
		Engine.Step (Level.Frame);
		// interAdControl is private, so it is read by reflection after the first frame in order to
		// hook AdLoaded.
		InterstitialAdControl ads = (InterstitialAdControl)typeof(DemoScript).GetField ("interAdControl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue (demo);
		List<string> loaded = new List<string> ();
		ads.AdLoaded += (s, a) => loaded.Add (a.param);
		demo.gamePlayOnclick ();
		Engine.Step (Level.Frame);
		Assert.Equal (new[] { "game_over" }, loaded);
		// Two ShowBanner calls must produce both "showBanner(1)" and "showBanner(2)".
		string log = W.Log (() => { demo.ShowBanner (); demo.ShowBanner (); });
		Assert.Contains ("showBanner(1)", log);
		Assert.Contains ("showBanner(2)", log);
		// Escape quits only after a frame has processed the key press.
		Assert.False (Engine.quitCalled);
		Engine.Press (KeyCode.Escape);
		Engine.Step (Level.Frame);
		Assert.True (Engine.quitCalled);
	}
}
