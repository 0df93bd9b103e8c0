/*
 * Checks the edge rules under the job tests: guns running dry, bullets piercing or being removed,
 * enemy death and reach, boss knockback and waking, and the locked, empty-pref, silent-sdk and
 * no-ad paths of the screens. Each class covers one area and builds its scene the same way
 * JobTests does, reusing JobTests.LevelButton, JobTests.Loading and JobTests.AdsAsked so both
 * files share one wiring.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class GunRules
{
	[Theory]
	[InlineData (2)] // its Bullet animation event counts down
	[InlineData (8)] // its flame coroutine counts down
	public void A_gun_running_dry_goes_back_to_gun_0_and_unhooks_its_fire(int i)
	{
		PlayerControl p = W.Alone ().playerControl;
		p.ChangSung (i);
		MonoBehaviour gun = p._guns [i];
		Assert.False (p._guns [0].gameObject.activeSelf);
		// After ChangSung, the chosen gun's _ren must be the player's HandRender.
		Assert.Same (gun.GetType ().GetField ("_ren").GetValue (gun), p.HandRender);
		// The private countBullet is set to 2 by reflection, so holding fire for 1 is enough to
		// empty the gun.
		gun.GetType ().GetField ("countBullet", BindingFlags.NonPublic | BindingFlags.Instance).SetValue (gun, 2);
		p.TouchFire (true);
		Engine.Run (1);
		// Once empty, the gun is off, gun 0 is back with "∞", and _attackCall holds a single
		// handler, so the empty gun's fire handler has been removed.
		Assert.False (gun.gameObject.activeSelf);
		Assert.True (p._guns [0].gameObject.activeSelf);
		Assert.Equal ("∞", p._countBulletText.text);
		Assert.Single (p._attackCall.GetInvocationList ());
	}
}

public class BulletRules
{
	[Fact]
	public void Piercing_bullets_stay_on_an_enemy_others_despawn_and_ground_or_camera_edge_removes_them()
	{
		Level l = W.Lv ();
		EnemyControl flower = W.Enemy<FlowerEnemy> (l);
		Vector3 at = flower.transform.position;
		// All three bullets land on the flower; one frame later its hp is 1, and only bulletgun2
		// has despawned, while bulletGun5 and BulletFire9 remain.
		Transform five = W.Spawn (l, "bulletGun5", at), nine = W.Spawn (l, "BulletFire9", at), two = W.Spawn (l, "bulletgun2", at);
		Engine.Step (Level.Frame);
		Assert.Equal (1, flower.hp);
		Assert.True (five.gameObject.activeSelf);
		Assert.True (nine.gameObject.activeSelf);
		Assert.False (two.gameObject.activeSelf);
		// Spawned at y -1, bulletGun1 and BulletFire9 are gone after one frame, while bulletGun5,
		// pushed right at 20, survives that frame and is gone within 0.6.
		Transform one = W.Spawn (l, "bulletGun1", new Vector3 (0, -1, 0)), flame = W.Spawn (l, "BulletFire9", new Vector3 (0, -1, 0));
		five.GetComponent<Rigidbody2D> ().velocity = new Vector2 (20, 0);
		Engine.Step (Level.Frame);
		Assert.False (one.gameObject.activeSelf);
		Assert.False (flame.gameObject.activeSelf);
		Assert.True (five.gameObject.activeSelf);
		Engine.Run (0.6f);
		Assert.False (five.gameObject.activeSelf);
	}
}

public class EnemyRules
{
	[Fact]
	public void The_barrel_blasts_only_at_hp_0_hurting_the_player_and_enemies_in_reach()
	{
		Level l = W.Lv ();
		EnemyControl barrel = W.Enemy<thungnoControl> (l), eight = W.Enemy<Enemy8Control> (l), nine = W.Enemy<Enemy9Control> (l);
		// The barrel sits 0.8 right of the player and eight sits 0.6 right of the barrel; nine is
		// not moved.
		barrel.transform.position = l.player.transform.position + new Vector3 (0.8f, 0, 0);
		eight.transform.position = barrel.transform.position + new Vector3 (0.6f, 0, 0);
		// A hit of 1 leaves the barrel standing and does no harm; a further hit of 2 blasts it,
		// taking the player from 100 to 95, leaving eight at 1 and nine at 6, playing "thungno",
		// and one frame later removing the barrel with an effDestroyBullet7.
		barrel.hit (1, Vector3.zero);
		Engine.Step (Level.Frame);
		Assert.True (barrel.gameObject.activeInHierarchy);
		Assert.Equal (100, l.playerControl.hp);
		barrel.hit (2, Vector3.zero);
		Assert.Equal (95, l.playerControl.hp);
		Assert.Equal (1, eight.hp);
		Assert.Equal (6, nine.hp);
		Assert.True (W.Sound (l, "thungno").isPlaying);
		Engine.Step (Level.Frame);
		Assert.False (barrel.gameObject.activeInHierarchy);
		Assert.NotEmpty (W.Clones ("effDestroyBullet7"));
	}

	[Fact]
	public void Enemy7_dies_on_any_hit_while_the_flower_lives_until_hp_0()
	{
		Level l = W.Lv ();
		EnemyControl seven = W.Enemy<Enemy7Control> (l), flower = W.Enemy<FlowerEnemy> (l);
		// seven gets hp 5, yet a single hit of 1 removes it with "herodie" playing, while the
		// flower survives the same hit.
		seven.hp = 5;
		seven.hit (1, Vector3.zero);
		flower.hit (1, Vector3.zero);
		Engine.Step (Level.Frame);
		Assert.False (seven.gameObject.activeInHierarchy);
		Assert.True (W.Sound (l, "herodie").isPlaying);
		Assert.True (flower.gameObject.activeInHierarchy);
	}

	[Fact]
	public void A_walker_is_knocked_back_from_a_hit_then_walks_on()
	{
		Level l = W.Lv ();
		EnemyControl e = W.Enemy<Enemy8Control> (l);
		Enemy8Control c = e.GetComponent<Enemy8Control> ();
		// The hit comes from 1 to the left, so the walker is pushed right at velocity x 2, with
		// its animation speed 0 and the "hurt" sprite; after 0.4 velocity is 0, speed 1, sprite
		// "face" and state "run".
		e.hit (1, e.transform.position + new Vector3 (-1, 0, 0));
		Assert.Equal (2, c._rig.velocity.x);
		Assert.Equal (0, c._ani.speed);
		Assert.Equal ("hurt", c._render.sprite.name);
		Engine.Run (0.4f);
		Assert.Equal (0, c._rig.velocity.x);
		Assert.Equal (1, c._ani.speed);
		Assert.Equal ("face", c._render.sprite.name);
		Assert.Equal ("run", c._ani.state);
	}

	[Fact]
	public void The_melee_blow_hurts_the_player_only_within_reach_of_the_hit_point()
	{
		Level l = W.Alone ("Enemy8Control");
		EnemyControl e = W.Enemy<Enemy8Control> (l);
		Transform player = l.player.transform;
		// The enemy starts 0.9 from the player; after a frame the player steps 3 left, so the blow
		// happens (effAttack exists) but does no harm. Put back 0.9 away for 1.6, the player loses
		// 2, down to 98.
		e.transform.position = player.position + new Vector3 (0.9f, 0, 0);
		Engine.Step (Level.Frame);
		player.position += new Vector3 (-3, 0, 0);
		Engine.Run (0.5f);
		Assert.Equal (100, l.playerControl.hp);
		Assert.NotEmpty (W.Clones ("effAttack"));
		player.position = e.transform.position + new Vector3 (-0.9f, 0, 0);
		Engine.Run (1.6f);
		Assert.Equal (98, l.playerControl.hp);
	}

	[Fact]
	public void The_bomb_blasts_on_landing_hurting_a_player_in_reach_and_leaves_quietly_off_screen()
	{
		Level l = W.Alone ();
		// Three bombs are placed: one 1.5 above the player, one at x 3, and one thrown upward at
		// 30. After 1.5 all are gone, the player has lost 1, and there are only two effBoom
		// clones, so the one thrown upward left without a blast.
		Transform onPlayer = W.Spawn (l, "bomb7", l.player.transform.position + new Vector3 (0, 1.5f, 0));
		Transform onGround = W.Spawn (l, "bomb7", new Vector3 (3, 1, 0));
		Transform away = W.Spawn (l, "bomb7", new Vector3 (0, 2, 0));
		away.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 30);
		Engine.Run (1.5f);
		Assert.False (onPlayer.gameObject.activeSelf || onGround.gameObject.activeSelf || away.gameObject.activeSelf);
		Assert.Equal (99, l.playerControl.hp);
		Assert.Equal (2, W.Clones ("effBoom").Count);
		// Spawned again from the pool, a bomb that is shot still blasts.
		Transform again = W.Spawn (l, "bomb7", new Vector3 (0, 2, 0));
		Engine.Step (Level.Frame);
		// A hit of 1 removes the respawned bomb at once.
		again.GetComponent<EnemyControl> ().hit (1, Vector3.zero);
		Assert.False (again.gameObject.activeSelf);
	}

	[Fact]
	public void An_enemy_leaving_the_camera_is_removed_only_behind_it()
	{
		Level l = W.Alone ("Enemy8Control", "Enemy9Control");
		EnemyControl ahead = W.Enemy<Enemy8Control> (l), behind = W.Enemy<Enemy9Control> (l);
		// x 10 is ahead of the camera and x -10 is behind it; one frame removes only the one
		// behind.
		ahead.transform.position = new Vector3 (10, 0, 0);
		behind.transform.position = new Vector3 (-10, 0, 0);
		Engine.Step (Level.Frame);
		Assert.True (ahead.gameObject.activeInHierarchy);
		Assert.False (behind.gameObject.activeInHierarchy);
	}

	[Theory]
	[InlineData ("Enemy8Control")] [InlineData ("Enemy9Control")]
	public void A_walker_facing_right_turns_back_from_an_obstacle_ahead_but_not_from_one_behind(string enemy)
	{
		Level l = W.Alone (enemy, "thungnoControl");
		EnemyControl e = l.enemies.Find (x => x.name == enemy);
		Transform barrel = W.Enemy<thungnoControl> (l).transform;
		// Up to 300 frames wait for the "run" state; then, with y at 180, a barrel 0.6 to the left
		// leaves the turn unchanged, while one 0.6 to the right turns the walker back to 0.
		for (int i = 0; i < 300 && e.GetComponent<Animator> ().state != "run"; i++) Engine.Step (Level.Frame);
		e.transform.eulerAngles = new Vector3 (0, 180, 0);
		barrel.position = e.transform.position + new Vector3 (-0.6f, 0, 0);
		Engine.Step (Level.Frame);
		Assert.Equal (180, e.transform.eulerAngles.y, 3);
		barrel.position = e.transform.position + new Vector3 (0.6f, 0, 0);
		Engine.Step (Level.Frame);
		Assert.Equal (0, e.transform.eulerAngles.y, 3);
	}

	[Theory]
	[InlineData ("Enemy6Control")] [InlineData ("Enemy7Control")] // removed at the first hit, hp unchecked
	public void An_enemy_of_the_start_removed_at_its_first_hit_scores_its_starting_hp(string enemy)
	{
		Level l = W.Alone (enemy);
		EnemyControl e = l.enemies.Find (x => x.name == enemy);
		// The starting hp is read before play; after l.Play with 10 the enemy is gone and the
		// score equals that hp cast to int.
		float start = e.hp;
		l.Play (s => { }, 10);
		Assert.False (e.gameObject.activeInHierarchy);
		Assert.Equal ((int)start, l.playerControl.score);
	}
}

public class BossRules
{
	[Fact]
	public void A_boss_hit_is_knocked_back_without_a_win_and_killed_it_unlocks_the_next_level_and_wins()
	{
		Level l = W.Lv (3);
		Engine.Step (Level.Frame);
		Boss1Control b = l.boss.GetComponent<Boss1Control> ();
		// A hit from 1 left of the boss pushes it right at 2 with the "hurt" sprite, back to
		// "face" after 0.4, without opening the win panel or writing level4; the hit of 100 does
		// both at once, and one frame later the boss is gone with an effDie.
		l.bossEnemy.hit (1, l.boss.transform.position + new Vector3 (-1, 0, 0));
		Assert.Equal (2, b._rig.velocity.x);
		Assert.Equal ("hurt", b._render.sprite.name);
		Engine.Run (0.4f);
		Assert.Equal ("face", b._render.sprite.name);
		Assert.False (l.win.activeSelf);
		Assert.Equal (0, PlayerPrefs.GetInt ("level4"));
		l.bossEnemy.hit (100, Vector3.zero);
		Assert.True (l.win.activeSelf);
		Assert.Equal (1, PlayerPrefs.GetInt ("level4"));
		Engine.Step (Level.Frame);
		Assert.False (l.boss.activeInHierarchy);
		Assert.NotEmpty (W.Clones ("effDie"));
	}

	[Fact]
	public void A_boss_wakes_only_when_the_camera_trigger_reaches_it()
	{
		Level l = Level.Build (2);
		FlowerBossControl f = l.boss.GetComponent<FlowerBossControl> ();
		// At x 20 the boss stays disabled on layer 0 with its bar hidden for 0.5; with PosY 3 and
		// the boss moved to 5.5, one frame enables it, sets layer 11 and shows the bar, and 1.1
		// later the camera x is 3.
		l.boss.transform.position = new Vector3 (20, 0, 0);
		Engine.Run (0.5f);
		Assert.False (f.enabled);
		Assert.Equal (0, l.boss.layer);
		Assert.False (l.bossEnemy._hpbar.gameObject.activeSelf);
		l.camera.GetComponent<CameraControl> ().PosY = 3;
		l.boss.transform.position = new Vector3 (5.5f, 0, 0);
		Engine.Step (Level.Frame);
		Assert.True (f.enabled);
		Assert.Equal (11, l.boss.layer);
		Assert.True (l.bossEnemy._hpbar.gameObject.activeSelf);
		Engine.Run (1.1f);
		Assert.Equal (3, l.camera.transform.position.x, 3);
	}

	[Fact]
	public void Boss6_shoots_along_its_gun_at_a_player_above_it()
	{
		Level l = W.Lv (6);
		l.enemies.FindAll (e => e != l.bossEnemy).ForEach (e => UnityEngine.Object.Destroy (e.gameObject));
		// Only the boss is left, with the player 4 to its left and 3 above; within 600 frames the
		// first BulletEnemy1 must fly up and left at speed 8.
		l.player.transform.position = l.boss.transform.position + new Vector3 (-4, 3, 0);
		for (int i = 0; i < 600 && W.Clones ("BulletEnemy1").Count == 0; i++) Engine.Step (Level.Frame);
		Vector2 v = W.Clones ("BulletEnemy1") [0].GetComponent<Rigidbody2D> ().velocity;
		Assert.True (v.y > 1 && v.x < 0);
		Assert.Equal (8, v.magnitude, 3);
	}
}

public class ScreenRules
{
	[Fact]
	public void A_locked_level_does_nothing_while_level_1_opens_without_a_key()
	{
		Engine.Reset ();
		// No level key is stored: clicking level2 loads nothing in 1 and leaves targetlevel at 0,
		// while level1 still shows its lock yet loads "Loadding" and stores targetlevel 1.
		levelControl two = JobTests.LevelButton (2), one = JobTests.LevelButton (1);
		Engine.Step (Level.Frame);
		two.ClickLV ();
		Engine.Run (1);
		Assert.Empty (Engine.loadedScenes);
		Assert.Equal (0, PlayerPrefs.GetInt ("targetlevel"));
		Assert.True (one._Lock.activeSelf);
		one.ClickLV ();
		Engine.Run (1);
		Assert.Equal (new[] { "Loadding" }, Engine.loadedScenes);
		Assert.Equal (1, PlayerPrefs.GetInt ("targetlevel"));
	}

	[Fact]
	public void Loading_with_no_target_level_stored_loads_Level0()
	{
		Engine.Reset ();
		// With no targetlevel stored the number read is 0, so the scene loaded is "Level0".
		JobTests.Loading ();
		Engine.Run (8);
		Assert.Equal (new[] { "Level0" }, Engine.loadedScenes);
	}

	[Fact]
	public void The_splash_loads_the_menu_after_6_s_when_the_sdk_never_answers()
	{
		Engine.Reset ();
		W.Obj ("splash").AddComponent<splControl> ();
		Engine.Step (Level.Frame);
		// Engine.posted is cleared after the first frame for the no-answer case; the menu must
		// then arrive after 5.8 and by 6.1 of run time.
		Engine.posted.Clear ();
		Engine.Run (5.8f);
		Assert.Empty (Engine.loadedScenes);
		Engine.Run (0.3f);
		Assert.Equal (new[] { "Menu" }, Engine.loadedScenes);
	}

	[Fact]
	public void Game_over_without_a_ready_ad_or_after_a_revive_shows_the_score_and_the_game_over_ad()
	{
		Level l = W.Alone ();
		List<string> asked = JobTests.AdsAsked ();
		GameOverControl over = l.gameOver.GetComponent<GameOverControl> ();
		// No ad is initialised, so death shows score rather than hsl. The panel is then reopened
		// with countHS at 1 and an ad ready, and it still shows score, so a revive already used
		// rules hsl out.
		l.playerControl.hit (100);
		Assert.True (over.score.activeSelf);
		Assert.False (over.hsl.activeSelf);
		l.gameOver.SetActive (false);
		l.playerControl.countHS = 1;
		Advertisement.Initialize ("game");
		l.gameOver.SetActive (true);
		Assert.True (over.score.activeSelf);
		Assert.False (over.hsl.activeSelf);
		Engine.Step (Level.Frame);
		// Each opening of the panel asks for a "game_over" ad, which gives two entries.
		Assert.Equal (new[] { "game_over", "game_over" }, asked);
	}
}
