// The start's level: builds in code the objects that a level's scene holds, wired as the scripts
// expect, and plays it as a user would. Art is blank placeholders.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Build fills every field; Play then only reads them and steps the engine.
/// </summary>
public class Level
{
	/// <summary>
	/// Order matters: entry i of AudioControl._sounds is the child AudioSource named Sounds[i].
	/// </summary>
	public static readonly string[] Sounds = { "luc", "soclo", "lienthanh", "sung4", "sung10", "aka", "sung7", "sung8", "sunglua",
		"destroydan1", "gunenemy", "sunglboss", "herodie", "thungno", "hit" };
	public int number;
	public SpawnPool pool;
	public GameObject camera, player, gameOver, win, boss;
	public PlayerControl playerControl;
	public EnemyControl bossEnemy;
	/// <summary>
	/// Every EnemyControl made by Enemy, the boss's included; Play aims at the nearest active one.
	/// </summary>
	public List<EnemyControl> enemies = new List<EnemyControl> ();
	public AudioControl audio;

	/// <summary>Level n's objects, before their first frame.</summary>
	public static Level Build (int n)
	{
		// Runs first, before any object exists, since each GameObject constructor adds itself to
		// the engine's object list.
		Engine.Reset ();
		// Seeding with n makes level n's random draws repeat from build to build.
		UnityEngine.Random.InitState (n);
		// Layer names used here: player 8, enemies 10, boss 11, obstacle 14; LayerMask.NameToLayer
		// gives -1 for a name not in this table.
		Engine.layers [8] = "Player"; Engine.layers [10] = "enemy"; Engine.layers [11] = "boss"; Engine.layers [14] = "obstacle";
		Engine.buildScenes = Enumerable.Range (1, 8).Select (i => "Level" + i).Concat (new[] { "Splash", "Menu", "SLLevel", "Loadding" }).ToArray ();
		Application.LoadLevel ("Level" + n);
		Level l = new Level { number = n, pool = new SpawnPool ("game") };
		l.BuildPool ();

		l.audio = Obj ("Audio", 0, 0).AddComponent<AudioControl> ();
		l.audio._sounds = Sounds.Select (s => Obj (s, 0, 0, l.audio.transform).AddComponent<AudioSource> ()).ToArray ();
		// Solid 60 by 1 ground centred at y = -1, so its top is at y = -0.5.
		Box (Obj ("ground", 0, -1, null, "ground"), 60, 1, false);

		l.player = Obj ("Player", -4, 0, null, "Player", 8);
		Box (l.player, 0.8f, 1.4f, false);
		PlayerControl p = l.playerControl = l.player.AddComponent<PlayerControl> ();
		p.hp = 100;
		p._scoreText = Obj ("score", 0, 0).AddComponent<UILabel> ();
		p._countBulletText = Obj ("ammo", 0, 0).AddComponent<UILabel> ();
		Type[] guns = { typeof(gun1Control), typeof(gun2Control), typeof(gun3Control), typeof(gun4Controll), typeof(gun5Control),
			typeof(gun6Control), typeof(Gun7Control), typeof(Gun8Control), typeof(Gun9Control) };
		// _guns follows the order of guns, with index 0 being gun1Control; only that gun stays
		// active, and Play reports a switch by index.
		p._guns = guns.Select (t => Gun (l.player.transform, t)).ToArray ();
		for (int i = 1; i < guns.Length; i++) p._guns [i].gameObject.SetActive (false);

		l.gameOver = Obj ("GameOver", 0, 0);
		GameOverControl over = l.gameOver.AddComponent<GameOverControl> ();
		over.hsl = Obj ("hsl", 0, 0, l.gameOver.transform);
		over.score = Obj ("score", 0, 0, l.gameOver.transform);
		over._ScoreText = over.score.AddComponent<UILabel> ();
		// Starts inactive; Play returns GAME OVER once it is active after a frame.
		l.gameOver.SetActive (false);
		p._gameOver = l.gameOver;
		l.win = Obj ("Win", 0, 0);
		winControl win = l.win.AddComponent<winControl> ();
		win.obj = Obj ("panel", 0, 0, l.win.transform);
		win.lb = win.obj.AddComponent<UILabel> ();
		// Also starts inactive; Play checks it before the game-over panel.
		l.win.SetActive (false);
		p._win = l.win;

		l.camera = Obj ("Main Camera", 0, 0, null, "MainCamera");
		l.camera.transform.position = new Vector3 (0, 0, -10);
		l.camera.AddComponent<Camera> ();
		Box (l.camera, 12.8f, 7.2f, true);
		CameraControl cam = l.camera.AddComponent<CameraControl> ();
		cam.Player = l.player.transform;
		cam.bg = Obj ("bg", 0, 0, l.camera.transform).AddComponent<SpriteRenderer> ();

		// Moved from Enemy's layer 10 to the obstacle layer 14.
		l.Enemy (typeof(thungnoControl), -1.5f, 0, 3).gameObject.layer = 14;
		l.Enemy (typeof(FlowerEnemy), 1, 0, 4);
		l.Enemy (typeof(Enemy8Control), 3, 0, 6);
		l.Enemy (typeof(Enemy9Control), 4, 0, 6);
		l.Enemy (typeof(Enemy6Control), 6, 0, 1);
		l.Enemy (typeof(Enemy7Control), 6, 3, 1);
		Type[] bosses = { typeof(Boss3Control), typeof(FlowerBossControl), typeof(Boss1Control), typeof(Boss2Control),
			typeof(Boss5Control), typeof(Boss6Control), typeof(Boss7Control), typeof(Boss8Control) };
		// Boss by level: n = 1 gives Boss3Control, n = 2 FlowerBossControl and n = 8 Boss8Control;
		// an n outside 1 to 8 throws IndexOutOfRangeException.
		MonoBehaviour boss = l.Enemy (bosses [n - 1], 5.5f, 0, 30);
		// The boss script starts disabled, and its object is put on layer 0 instead of 10.
		boss.enabled = false;
		l.boss = boss.gameObject;
		l.boss.layer = 0;
		l.bossEnemy = l.boss.GetComponent<EnemyControl> ();
		l.bossEnemy._hpbar = Obj ("hpBoss", 0, 0).AddComponent<UISprite> ();
		l.bossEnemy._hpbar.gameObject.SetActive (false);
		BossVisibleControl visible = l.boss.AddComponent<BossVisibleControl> ();
		visible._layer = "boss";
		visible._hpBoss = l.bossEnemy._hpbar.gameObject;
		// Puts the boss script into BossVisibleControl's first public field of this level's boss
		// type; First throws if no field has that type.
		typeof(BossVisibleControl).GetFields ().First (f => f.FieldType == bosses [n - 1]).SetValue (visible, boss);
		// Only the level 7 boss gets its own gun child, with idle and attack clips and a
		// ShotPoint.
		if (n == 7) {
			GameObject gun = Obj ("gun", -0.3f, 0.4f, l.boss.transform);
			gunBoss7Control g = gun.AddComponent<gunBoss7Control> ();
			g._ani = gun.AddComponent<Animator> ();
			g._ani.AddClip ("gunidle", 1, true);
			g._ani.AddClip ("gunattack", 0.5f, false, (0.25f, "CallBullet"), (0.5f, "Attack"));
			g.shotPoint = Obj ("ShotPoint", -0.5f, 0, gun.transform).transform;
		}
		return l;
	}

	/// <summary>Holds fire, turns the player toward the nearest enemy and runs frames until the win
	/// or game-over panel opens or the time limit passes, printing one line per event.
	/// Returns "WIN", "GAME OVER" or null.</summary>
	public string Play (Action<string> print, float seconds = 180)
	{
		// Last seen values; each check below prints only on a change and updates its copy in the
		// same expression.
		float hp = playerControl.hp, bossHp = bossEnemy.hp;
		int score = 0;
		MonoBehaviour gun = playerControl._guns [0];
		// One frame runs before fire is held, and it does not count toward the time limit.
		Engine.Step (Frame);
		playerControl.TouchFire (true);
		// 180 seconds at Frame = 1/30 is about 5400 steps; float rounding may add one.
		for (float t = 0; t < seconds; t += Frame) {
			// Ties keep list order, since OrderBy is stable; with no active enemy the target is
			// null and the facing stays as it was.
			EnemyControl target = enemies.Where (e => e.gameObject.activeInHierarchy)
				.OrderBy (e => Vector3.Distance (e.transform.position, player.transform.position)).FirstOrDefault ();
			if (target != null) {
				// Turns about y only: 180 when the target is left of the player, else 0; a player
				// at x = -4 with a target at -1.5 gives 0.
				player.transform.eulerAngles = new Vector3 (0, target.transform.position.x < player.transform.position.x ? 180 : 0, 0);
			}
			Engine.Step (Frame);
			if (playerControl.hp != hp) print ("player hit: hp " + (hp = playerControl.hp));
			if (playerControl.score != score) print ("enemy killed: score " + (score = playerControl.score));
			if (bossEnemy.hp != bossHp) print ("boss hp " + (bossHp = bossEnemy.hp));
			// First throws if no gun is active.
			MonoBehaviour now = playerControl._guns.First (g => g.gameObject.activeSelf);
			if (now != gun) print ("gun " + Array.IndexOf (playerControl._guns, gun = now));
			// Win is checked first, so a frame that opens both panels gives WIN.
			if (win.activeSelf) {
				// Reads the next level's key: a win on level 3 checks whether level4 holds 1, and
				// level 8 has no next level.
				if (number < 8) print ("level " + (number + 1) + (PlayerPrefs.GetInt ("level" + (number + 1)) == 1 ? " unlocked" : " still locked"));
				print ("WIN");
				return "WIN";
			}
			if (gameOver.activeSelf) {
				print ("GAME OVER");
				return "GAME OVER";
			}
		}
		return null;
	}

	public const float Frame = 1 / 30f;
	/// <summary>
	/// Templates by name, read later by BuildPool and Enemy; a repeated name replaces the entry.
	/// </summary>
	Dictionary<string, GameObject> _prefabs = new Dictionary<string, GameObject> ();

	void BuildPool ()
	{
		// Effects come first: the bullets and bomb below read effBullet and effBoom from _prefabs,
		// which throws KeyNotFoundException if they are missing.
		foreach (string fx in new[] { "effGun1", "effGun2", "effGun3", "effGun4", "effGun5", "effGun7", "effBullet", "effDie", "effAttack", "effBoom", "effDestroyBullet4", "effDestroyBullet7" }) {
			Prefab (fx);
		}
		(string name, Type type)[] bullets = { ("bulletGun1", typeof(Bullet1Control)), ("bulletgun2", typeof(Bullet2Control)), ("bulletgun3", typeof(Bullet3Control)),
			("bulletGun4", typeof(Bullet1Control)), ("bulletGun5", typeof(Bullet5Control)), ("bulletGun6", typeof(Bullet6Control)),
			("bulletGun7", typeof(Bullet1Control)), ("bulletGun8", typeof(Bullet1Control)), ("BulletFire9", typeof(Bullet9Control)) };
		// Each bullet gets a 0.1 trigger circle, a gravity-free body, a bulletControl with _dame 1
		// and its own script, whose _eff and _bullet fields are wired; several names share
		// Bullet1Control.
		foreach ((string name, Type type) b in bullets) {
			GameObject g = Prefab (b.name, "bullet");
			Body (g, 0);
			Circle (g, 0.1f, true);
			bulletControl dame = g.AddComponent<bulletControl> ();
			dame._dame = 1;
			Wire (g.AddComponent (b.type), new Dictionary<string, object> { { "_eff", _prefabs ["effBullet"] }, { "_bullet", dame } });
		}
		foreach (string name in new[] { "BulletEnemy1", "BulletBoss2", "BulletBossDog", "bullettank" }) {
			GameObject g = Prefab (name, "bulletEnemy");
			Circle (g, 0.1f, true);
			g.AddComponent<SpriteRenderer> ();
			g.AddComponent<BulletEnemyControl> ()._rig = Body (g, 0);
		}
		GameObject item = Prefab ("item", "item");
		Body (item, 1);
		Box (item, 0.5f, 0.5f, false);
		itemControl it = item.AddComponent<itemControl> ();
		it._render = item.AddComponent<SpriteRenderer> ();
		it._img = Enumerable.Range (0, 9).Select (i => new Sprite ("weapon" + i)).ToArray ();
		GameObject bomb = Prefab ("bomb7", "enemy");
		// Prefab sets no layer, so the bomb is put on the enemy layer here.
		bomb.layer = 10;
		Body (bomb, 1);
		Circle (bomb, 0.2f, true);
		bomb.AddComponent<SpriteRenderer> ();
		BoomEnemy7Control boom = bomb.AddComponent<BoomEnemy7Control> ();
		// The bomb has its own EnemyControl with 1 hp; the template is not added to enemies, so
		// Play never aims at it.
		boom._enemy = bomb.AddComponent<EnemyControl> ();
		boom._enemy.hp = 1;
		boom._effDestroy = _prefabs ["effBoom"];
	}

	/// <summary>
	/// Makes an inactive template, registers it with the pool and records it in _prefabs.
	/// </summary>
	GameObject Prefab (string name, string tag = "Untagged")
	{
		GameObject g = new GameObject (name) { tag = tag };
		g.SetActive (false);
		pool.AddPrefab (g);
		return _prefabs [name] = g;
	}

	/// <summary>An enemy or boss of the given script, with every part that the enemy scripts look up.</summary>
	MonoBehaviour Enemy (Type type, float x, float y, float hp)
	{
		GameObject g = Obj (type.Name, x, y, null, "enemy", 10);
		Box (g, 0.8f, 1.2f, false);
		EnemyControl e = g.AddComponent<EnemyControl> ();
		e.hp = hp;
		e._soundName = "hit";
		enemies.Add (e);
		Animator ani = g.AddComponent<Animator> ();
		ani.AddClip ("idle", 1, true);
		ani.AddClip ("run", 0.5f, true);
		// Types come in pairs that share one attack clip, whose events each pair a time in seconds
		// with a name; for example, Enemy8Control and Boss1Control get Pos0 to Pos2 within 0.35 s
		// and idle at 0.6 s. Any other type gets a plain 1 s attack.
		switch (type.Name) {
		case "FlowerEnemy": case "FlowerBossControl":
			ani.AddClip ("idle", 1, true, (1f, "CallAtaack"));
			ani.AddClip ("attack", 0.6f, false, (0.3f, "CallBullet"), (0.6f, "idle"));
			break;
		case "Enemy8Control": case "Boss1Control":
			ani.AddClip ("attack", 0.6f, false, (0.1f, "Pos0"), (0.2f, "Pos1"), (0.35f, "Pos2"), (0.6f, "idle"));
			break;
		case "Enemy9Control": case "Boss2Control":
			ani.AddClip ("attack", 0.6f, false, (0.1f, "HeadPos1"), (0.2f, "HeadPos2"), (0.3f, "HeadPos3"), (0.35f, "CallBullet"), (0.6f, "idle"));
			break;
		case "Boss5Control": case "Boss6Control":
			ani.AddClip ("attack", 0.5f, false, (0.25f, "CallBullet"), (0.5f, "Attack"));
			break;
		case "Boss7Control":
			ani.AddClip ("attack", 0.8f, false, (0.4f, "CallBullet"), (0.8f, "idle"));
			break;
		default:
			ani.AddClip ("attack", 1, false);
			break;
		}
		Transform gun = Obj ("gun", -0.3f, 0.3f, g.transform).transform;
		MonoBehaviour script = (MonoBehaviour)g.AddComponent (type);
		// Every part listed is created whatever fields the script has, so each enemy gets a
		// gravity-free body, a renderer and head, ShotPoint and hitPoint children; Wire sets only
		// the fields the script declares.
		Wire (script, new Dictionary<string, object> {
			{ "_enemy", e }, { "_ani", ani }, { "_rig", Body (g, 0) }, { "_render", g.AddComponent<SpriteRenderer> () },
			{ "_imfface", new Sprite ("hurt") }, { "_faceNor", new Sprite ("face") }, { "EffDie", _prefabs ["effDie"] },
			{ "_effAttack", _prefabs ["effAttack"] }, { "head", Obj ("head", -0.2f, 0.5f, g.transform).transform },
			{ "hand", gun }, { "_gun", gun }, { "shotPoint", Obj ("ShotPoint", -0.5f, 0, gun).transform },
			{ "_hitPoint", Obj ("hitPoint", -0.9f, 0, g.transform).transform }
		});
		return script;
	}

	/// <summary>A player gun: its hand renderer, its run and fire clips (fire's Bullet event) and its ShotPoint.</summary>
	static MonoBehaviour Gun (Transform player, Type type)
	{
		GameObject g = Obj (type.Name, 0.3f, 0.2f, player);
		Animator ani = g.AddComponent<Animator> ();
		ani.AddClip ("run", 0.5f, true);
		// Gun9Control's fire clip has no events; every other gun gets a Bullet event 0.1 s into
		// its looping 0.2 s fire clip.
		ani.AddClip ("fire", 0.2f, true, type == typeof(Gun9Control) ? new (float, string)[0] : new[] { (0.1f, "Bullet") });
		MonoBehaviour script = (MonoBehaviour)g.AddComponent (type);
		Wire (script, new Dictionary<string, object> {
			{ "_ani", ani }, { "_ren", g.AddComponent<SpriteRenderer> () }, { "shotPoint", Obj ("ShotPoint", 0.5f, 0.1f, g.transform).transform }
		});
		return script;
	}

	/// <summary>Sets the script's public fields that name a part, as the scene's inspector would;
	/// a field starting with a capital letter matches its lower-case name too.</summary>
	static void Wire (object script, Dictionary<string, object> parts)
	{
		// Only public fields are set. The exact name is tried first, then the name with its first
		// letter lowered, so a field named Head would take the part head; a part of the wrong type
		// makes SetValue throw ArgumentException.
		foreach (FieldInfo f in script.GetType ().GetFields ()) {
			object v;
			if (parts.TryGetValue (f.Name, out v) || parts.TryGetValue (char.ToLower (f.Name [0]) + f.Name.Substring (1), out v)) {
				f.SetValue (script, v);
			}
		}
	}

	public static GameObject Obj (string name, float x, float y, Transform parent = null, string tag = "Untagged", int layer = 0)
	{
		// SetParent with false keeps x and y as coordinates local to parent; z is always 0.
		GameObject g = new GameObject (name) { tag = tag, layer = layer };
		g.transform.SetParent (parent, false);
		g.transform.localPosition = new Vector3 (x, y, 0);
		return g;
	}
	static Rigidbody2D Body (GameObject g, float gravity)
	{
		Rigidbody2D b = g.AddComponent<Rigidbody2D> ();
		b.gravityScale = gravity;
		return b;
	}
	static void Box (GameObject g, float w, float h, bool trigger)
	{
		BoxCollider2D c = g.AddComponent<BoxCollider2D> ();
		c.size = new Vector2 (w, h);
		c.isTrigger = trigger;
	}
	static void Circle (GameObject g, float r, bool trigger)
	{
		CircleCollider2D c = g.AddComponent<CircleCollider2D> ();
		c.radius = r;
		c.isTrigger = trigger;
	}
}
