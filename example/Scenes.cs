/*
 * Boot resets the host, points the save path at the data folder, maps each scene name to a builder
 * and loads "boot". BuildBoot makes the lasting objects (player, fade, GameManager, audio, pools,
 * pause and platform menus, health meter, crosshair, watcher) and keeps their roots across loads.
 * The main menu, tutorial and level builders each make a Playroom-tagged room; the title, results
 * and fail scenes are a single Text screen. Shared helpers do the wiring: Make parents and places
 * objects, Opponent builds NPC characters, SetSounds assigns clip names, and Set writes fields by
 * reflection as the inspector would.
 */
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the host's part: builds the boot scene, kept across loads, and registers the scenes the
/// game loads by name. Fields are set as the inspector would set them.
/// </summary>
public static class Scenes
{
	public const string MainMenu = "main_menu";

	/// <summary>
	/// Stored here because BuildBoot runs only once the boot scene loads, after Boot has returned.
	/// </summary>
	private static PlayerControllerType localController;

	/// <summary>
	/// Resets the engine world, registers every scene and loads the boot scene.
	/// </summary>
	public static void Boot(PlayerControllerType controller, string dataPath)
	{
		Host.Reset();
		Application.persistentDataPath = dataPath;
		// Must be set before the boot scene loads, since BuildBoot reads it.
		localController = controller;
		Host.RegisterScene("boot", BuildBoot);
		Host.RegisterScene(MainMenu, BuildMainMenu);
		Host.RegisterScene("tutorial", BuildTutorial);
		Host.RegisterScene("level_title", delegate { Screen<TitleController>("Canvas", "Title"); });
		Host.RegisterScene("level_1", BuildLevel1);
		Host.RegisterScene("level_2", BuildLevel2);
		Host.RegisterScene("level_3", BuildLevel3);
		// Level 4 reuses the level 1 layout, Playroom name "Level1" included.
		Host.RegisterScene("level_4", BuildLevel1);
		Host.RegisterScene("level_results", delegate { Screen<MenuResult>("Untagged", "Results"); });
		Host.RegisterScene("level_fail", delegate { Screen<MenuGameOverController>("Untagged", "GameOver"); });
		UnityEngine.SceneManagement.SceneManager.LoadScene("boot");
		Host.Frame();
	}

	private static void BuildBoot()
	{
		GameObject player = Make("Player", null, Vector3.zero);
		player.tag = "Character";
		// The player gets a collider and Rigidbody like every other character built here.
		player.AddComponent<SphereCollider>().radius = 0.5f;
		player.AddComponent<Rigidbody>();
		// The player faces -z, where it throws; recentering sets the head's local rotation back
		// to identity, so its pivot turns it that way.
		GameObject pivot = Make("HeadPivot", player, new Vector3(0, 0.5f, 0));
		pivot.transform.rotation = Quaternion.Euler(0, 180, 0);
		GameObject head = Make("Head", pivot, Vector3.zero);
		head.tag = "MainCamera";
		head.AddComponent<Camera>();
		// Aim sits at head height; its spawn point is one unit ahead along -z, the throwing
		// direction.
		GameObject aim = Make("Aim", player, new Vector3(0, 0.5f, 0));
		GameObject spawnPoint = Make("SpawnPoint", aim, new Vector3(0, 0, -1));
		PlayerContainer playerContainer = player.AddComponent<PlayerContainer>();
		SetSounds(playerContainer);
		playerContainer.isLocalPlayer = true;
		playerContainer.gameName = "player";
		playerContainer.projectileAimTransform = aim.transform;
		playerContainer.projectileSpawnPoint = spawnPoint.transform;
		// Set is used because it reaches a field by name whether it is public or not.
		Set(playerContainer, "_playerControllerType", localController);
		Set(playerContainer, "_playerAnimatorType", PlayerAnimatorType.FirstPerson);

		GameObject fade = Make("CameraFade", null, Vector3.zero);
		CameraFadeController fadeController = fade.AddComponent<CameraFadeController>();

		GameObject managerObject = Make("GameManager", null, Vector3.zero);
		GameManager gameManager = managerObject.AddComponent<GameManager>();
		gameManager.cameraFadeController = fadeController;
		gameManager.localPlayerContainer = playerContainer;
		gameManager.mainMenuSceneName = MainMenu;
		gameManager.mainMenuPlayroomName = "MainMenu";
		// The defaults are a new user with four levels whose scene names match the registrations
		// in Boot.
		gameManager.defaultGameData = new GameData();
		gameManager.defaultGameData.version = 2;
		gameManager.defaultGameData.isNewUser = true;
		gameManager.defaultGameData.levelDatas.Add(new LevelData { title = "Snowy Field", sceneName = "level_1" });
		gameManager.defaultGameData.levelDatas.Add(new LevelData { title = "Frozen Lake", sceneName = "level_2" });
		gameManager.defaultGameData.levelDatas.Add(new LevelData { title = "Sled Hill", sceneName = "level_3" });
		gameManager.defaultGameData.levelDatas.Add(new LevelData { title = "Ice Castle", sceneName = "level_4" });

		GameObject audio = Make("AudioManager", null, Vector3.zero);
		AudioManager audioManager = audio.AddComponent<AudioManager>();
		audioManager.audioClipDatas = new List<AudioClipData>();
		// Loops get 30-second clips and loop = true, so AudioManager's Update never hands them
		// back to the pool; shots are 0.5-second one-shots that return once they stop playing.
		string[] loops = { "Theme_001", "Theme_002", "Theme_003", "Walk_01", "Turn_01" };
		string[] shots = { "Throw_01", "Hit_01", "Block_01", "BodyFall_01", "Dizzy_01", "Recover_01", "Laugh_01", "Hurt_01", "Death_01" };
		foreach (string name in loops) {
			audioManager.audioClipDatas.Add(new AudioClipData { name = name, audioClip = new AudioClip(name, 30f), loop = true });
		}
		foreach (string name in shots) {
			audioManager.audioClipDatas.Add(new AudioClipData { name = name, audioClip = new AudioClip(name, 0.5f) });
		}

		// Each template is made, then deactivated, under the pool manager and passed to its pool
		// through Pool.
		GameObject pools = Make("ObjectPoolManager", null, Vector3.zero);
		ObjectPoolManager poolManager = pools.AddComponent<ObjectPoolManager>();
		GameObject snowball = Make("Snowball", pools, Vector3.zero);
		snowball.tag = "Projectile";
		snowball.AddComponent<SphereCollider>().radius = 0.1f;
		snowball.AddComponent<Rigidbody>();
		snowball.AddComponent<ProjectileController>();
		snowball.SetActive(false);
		GameObject burst = Make("SnowballBurst", pools, Vector3.zero);
		burst.AddComponent<ParticleSystem>().duration = 0.5f;
		burst.AddComponent<ParticleSystemAutoDestroy>();
		burst.SetActive(false);
		GameObject source = Make("AudioSource", pools, Vector3.zero);
		source.AddComponent<AudioSource>();
		source.SetActive(false);
		poolManager.SnowballProjectilePool = Pool(pools, "SnowballProjectilePool", snowball);
		poolManager.SnowballParticleSystemPool = Pool(pools, "SnowballParticleSystemPool", burst);
		poolManager.AudioSourcePool = Pool(pools, "AudioSourcePool", source);

		GameObject pause = Make("PauseManager", null, Vector3.zero);
		PauseManager pauseManager = pause.AddComponent<PauseManager>();
		pauseManager.pauseMenu = Make("PauseMenu", pause, Vector3.zero);
		pauseManager.pauseMenu.SetActive(false);

		GameObject menu = Make("CardboardPlatformMenu", null, Vector3.zero);
		CardboardPlatformMenu platformMenu = menu.AddComponent<CardboardPlatformMenu>();
		platformMenu.startMenu = Make("StartMenu", menu, Vector3.zero);
		platformMenu.pauseMenu = Make("CardboardPauseMenu", menu, Vector3.zero);

		GameObject meter = Make("HealthMeter", null, Vector3.zero);
		HealthMeterController healthMeter = meter.AddComponent<HealthMeterController>();
		// Four meter pieces; Watcher reports the highest active index among them.
		for (int i = 0; i < 4; i++) {
			healthMeter.gameObjects.Add(Make("Health" + i, meter, Vector3.zero));
		}

		GameObject crosshair = Make("Crosshair", null, Vector3.zero);
		Crosshair3D crosshair3D = crosshair.AddComponent<Crosshair3D>();
		crosshair3D.texture = new Texture();

		GameObject watcher = Make("Watcher", null, Vector3.zero);
		watcher.AddComponent<Watcher>();

		// Every root that must outlive a scene load is in this list; children go with their root,
		// and a root left out would be removed by the next load.
		foreach (GameObject root in new GameObject[] { player, fade, managerObject, audio, pools, pause, menu, meter, crosshair, watcher }) {
			Object.DontDestroyOnLoad(root);
		}
	}

	private static void BuildMainMenu()
	{
		// The name matches mainMenuPlayroomName set in BuildBoot.
		Room("MainMenu");
		GameObject grid = Make("MenuGrid", null, Vector3.zero);
		MenuGridController menuGrid = grid.AddComponent<MenuGridController>();
		menuGrid.titleText = grid.AddComponent<Text>();
		// With four levels and no full version, IsLocked(i) is true only for i >= 3, so only the
		// fourth level, index 3, is locked.
		menuGrid.freeLevelCount = 3;
	}

	/// <summary>
	/// One opponent in the line of throw and a signpost to its right.
	/// </summary>
	private static void BuildTutorial()
	{
		GameObject room = Room("Tutorial");
		// Ten units down -z, in the player's line of throw, with 3 health and a deck of Taunt,
		// Pause, Attack; no enemy is added.
		Opponent(room, "Frosty", new Vector3(0, 0, -10), 3f, NPCActionType.Taunt, NPCActionType.Pause, NPCActionType.Attack);
		// At x = -4, on the right of a player facing -z.
		GameObject signpost = Make("Signpost", room, new Vector3(-4, 0.5f, -7));
		signpost.tag = "SignpostCollider";
		signpost.AddComponent<SphereCollider>().radius = 0.5f;
	}

	private static void BuildLevel1()
	{
		GameObject room = Room("Level1");
		AbstractPlayerContainer frosty = Opponent(room, "Frosty", new Vector3(0, 0, -10), 2f, NPCActionType.Attack, NPCActionType.Pause);
		// Depends on the GameManager made by BuildBoot already being in place.
		frosty.enemies.Add(GameManager.Instance.localPlayerContainer);
	}

	/// <summary>
	/// One opponent ducks or taunts, then walks between its stations; another waits until it is
	/// seen before it attacks.
	/// </summary>
	private static void BuildLevel2()
	{
		GameObject room = Room("Level2");
		AbstractPlayerContainer chilly = Opponent(room, "Chilly", new Vector3(0, 0, -10), 2f,
			NPCActionType.Random, NPCActionType.Duck, NPCActionType.Taunt, NPCActionType.Random, NPCActionType.MoveNextStation);
		// NpcSetup hands over the list objects themselves, so stations added here are seen by the
		// controller even if its Awake has already run.
		NpcSetup setup = chilly.GetComponent<NpcSetup>();
		setup.stations.Add(Make("Station1", room, new Vector3(4, 0, -12)).transform);
		// Station2 is Chilly's starting spot, so it walks between (4, 0, -12) and back.
		setup.stations.Add(Make("Station2", room, new Vector3(0, 0, -10)).transform);
		AbstractPlayerContainer blizzard = Opponent(room, "Blizzard", new Vector3(-4, 0, -12), 2f,
			NPCActionType.WaitVisible, NPCActionType.Attack, NPCActionType.Pause);
		blizzard.enemies.Add(GameManager.Instance.localPlayerContainer);
		Make("Body", blizzard.gameObject, Vector3.zero).AddComponent<Renderer>();
	}

	/// <summary>
	/// A sled with no controller carries an opponent toward the player.
	/// </summary>
	private static void BuildLevel3()
	{
		GameObject room = Room("Level3");
		GameObject sled = Make("Sled", room, new Vector3(0, 0, -25));
		sled.tag = "Character";
		// Turned 180 degrees to face +z, toward the player at the origin.
		sled.transform.rotation = Quaternion.Euler(0, 180, 0);
		sled.AddComponent<SphereCollider>().radius = 0.5f;
		sled.AddComponent<Rigidbody>();
		// No controller type is set, unlike Opponent; the sled has 1 health.
		PlayerContainer sledContainer = sled.AddComponent<PlayerContainer>();
		sledContainer.gameName = "Sled";
		sledContainer.health = 1f;
		// The target is 17 units ahead, from z = -25 to z = -8.
		sledContainer.translateTarget = Make("SledTarget", room, new Vector3(0, 0, -8)).transform;
		Set(sledContainer, "_playerAnimatorType", PlayerAnimatorType.Vehicle);
		// Parented to the sled half a unit up, so the rider moves with it.
		AbstractPlayerContainer rider = Opponent(sled, "Rider", new Vector3(0, 0.5f, 0), 2f, NPCActionType.Attack, NPCActionType.Pause);
		rider.enemies.Add(GameManager.Instance.localPlayerContainer);
	}

	private static GameObject Room(string name)
	{
		GameObject room = Make(name, null, Vector3.zero);
		room.tag = "Playroom";
		// The room's playroomName is the object name passed in.
		room.AddComponent<Playroom>().playroomName = name;
		return room;
	}

	/// <summary>
	/// A computer opponent tagged "Character", with the NPC controller and the Avatar animator.
	/// </summary>
	private static AbstractPlayerContainer Opponent(GameObject parent, string name, Vector3 position, float health, params NPCActionType[] deck)
	{
		GameObject opponent = Make(name, parent, position);
		opponent.tag = "Character";
		opponent.AddComponent<SphereCollider>().radius = 0.5f;
		opponent.AddComponent<Rigidbody>();
		// Half a unit up and one unit along local -z.
		GameObject spawnPoint = Make("SpawnPoint", opponent, new Vector3(0, 0.5f, -1));
		PlayerContainer container = opponent.AddComponent<PlayerContainer>();
		SetSounds(container);
		container.gameName = name;
		container.health = health;
		container.projectileSpawnPoint = spawnPoint.transform;
		Set(container, "_playerControllerType", PlayerControllerType.NPC);
		Set(container, "_playerAnimatorType", PlayerAnimatorType.Avatar);
		opponent.AddComponent<NpcSetup>().deck.AddRange(deck);
		return container;
	}

	private static void SetSounds(AbstractPlayerContainer container)
	{
		// Each name matches a clip registered in BuildBoot; near death uses "Hurt_01".
		container.soundThrow.Add("Throw_01");
		container.soundWalk.Add("Walk_01");
		container.soundTurn.Add("Turn_01");
		container.soundBlock.Add("Block_01");
		container.soundHit.Add("Hit_01");
		container.soundBodyFall.Add("BodyFall_01");
		container.soundDizzy.Add("Dizzy_01");
		container.soundRecover.Add("Recover_01");
		container.soundLaugh.Add("Laugh_01");
		container.soundNearDeath.Add("Hurt_01");
		container.soundDeath.Add("Death_01");
	}

	/// <summary>
	/// The tag varies by screen; the title uses "Canvas", results and game over use "Untagged".
	/// </summary>
	private static void Screen<T>(string tag, string name) where T : MonoBehaviour
	{
		GameObject screen = Make(name, null, Vector3.zero);
		screen.tag = tag;
		Text text = screen.AddComponent<Text>();
		T controller = screen.AddComponent<T>();
		// T must have a field named "text", otherwise Set throws.
		Set(controller, "text", text);
	}

	private static ObjectPool Pool(GameObject parent, string name, GameObject prefab)
	{
		ObjectPool pool = Make(name, parent, Vector3.zero).AddComponent<ObjectPool>();
		pool.prefab = prefab;
		return pool;
	}

	private static GameObject Make(string name, GameObject parent, Vector3 position)
	{
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		// Set after parenting, so the position is relative to the parent, or to the world when
		// there is none.
		go.transform.localPosition = position;
		return go;
	}

	/// <summary>
	/// Sets a serialized field, public or not, as the inspector does.
	/// </summary>
	private static void Set(object target, string field, object value)
	{
		System.Type type = target.GetType();
		// GetField does not return private fields declared on a base class, so the search climbs
		// the hierarchy; a name found nowhere reaches a null BaseType and throws.
		while (type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null) {
			type = type.BaseType;
		}
		type.GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}
}
