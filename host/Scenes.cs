// The scenes of Magic Jack, as Unity's scene files would set them: the real scripts on GameObjects named after them,
// their cross references, and blank placeholders for the art (sprites, textures, sounds, images, texts, pop-ups' parts).
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Level1 to Level20 are all built by the same Level method; Level reads the loaded scene's
	/// name only to give the tutorial to Level1.
	/// </summary>
	public static void Register()
	{
		Engine.RegisterScene("Menu", Menu);
		Engine.RegisterScene("LoadingScene", Loading);
		for (int i = 1; i <= 20; i++)
			Engine.RegisterScene("Level" + i, Level);
	}

	/// <summary>
	/// Puts a new T on a new GameObject named after the type unless a name is given, so commands
	/// reach it by that name; its public references stay null unless Fill is called.
	/// </summary>
	static T Script<T>(string name = null) where T : Component, new()
	{
		return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
	}

	/// <summary>
	/// The collider carries no size of its own, so the size goes into localScale; trigger picks a
	/// zone the player passes through over a solid body.
	/// </summary>
	static GameObject Body(string name, string tag, Vector3 position, Vector3 size, bool trigger)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.position = position;
		go.transform.localScale = size;
		go.AddComponent<Collider>().isTrigger = trigger;
		return go;
	}

	/// <summary>
	/// Left inactive; used for the spell and shield templates and for the tutorial hint that
	/// TutorialManager.SetTrue switches on.
	/// </summary>
	static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		return go;
	}

	// Sets every unset public reference of the script to a blank placeholder named after the field; pop-ups start hidden.
	static T Fill<T>(T script) where T : Component
	{
		// Only public instance fields that are still null are filled, so references set before
		// Fill are kept; this is why Menu sets the swipe and the model camera before calling
		// Fill(menu).
		foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(script) != null)
				continue;
			// For example, a null Image field named mImg_credits becomes an Image on a new
			// GameObject called mImg_credits; ints, floats and other fields that are not Unity
			// objects are left alone.
			Type type = field.FieldType;
			// Arrays get an empty array rather than placeholders, so any array a script indexes
			// must be set by the scene, as the level buttons, locks and tutorial hints are here.
			if (type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()))
				field.SetValue(script, Array.CreateInstance(type.GetElementType(), 0));
			else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
				field.SetValue(script, Placeholder(type, field.Name));
		}
		return script;
	}

	static object Placeholder(Type type, string name)
	{
		if (type == typeof(GameObject))
			return new GameObject(name);
		if (type == typeof(Transform))
			return new GameObject(name).transform;
		if (!typeof(Component).IsAssignableFrom(type))
		{
			// Art such as sprites, textures and sounds is made with its parameterless constructor,
			// and CreateInstance throws for a type that has none.
			UnityEngine.Object art = (UnityEngine.Object)Activator.CreateInstance(type);
			art.name = name;
			return art;
		}
		GameObject go = new GameObject(name);
		// AddComponent<T> is reached by reflection because the type is known only at run time;
		// looking it up by name works only while GameObject has a single method called
		// AddComponent.
		Component component = (Component)typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(go, null);
		// The new component is filled in turn, so a pop-up's own references get placeholders as
		// well.
		Fill(component);
		if (component is MenuPopUpEffect || component is PopUpEffects)
			go.SetActive(false);
		return component;
	}

	static void Menu()
	{
		// Tagged MainCamera so that Camera.main finds it; ModelCamera keeps the default tag, so
		// Camera.main never returns it.
		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.transform.position = new Vector3(15, 1, 0);
		ModelScalingToResolution modelCamera = Fill(Script<ModelScalingToResolution>("ModelCamera"));
		modelCamera.gameObject.AddComponent<Camera>();

		Fill(Script<SoundManager>());
		Script<AchievementHandler>();
		Script<DailyBonusScript>();
		SwipeControlMenu swipe = Script<SwipeControlMenu>();
		// The swipe, the level buttons and the locks are all sized by
		// StaticVariables.m_iTotalLevels, so their lengths always match.
		swipe.mi_itemCount = StaticVariables.m_iTotalLevels;

		MenuManager menu = Script<MenuManager>();
		menu.mscript_swipeLevel = swipe;
		menu._modelCamera = modelCamera.gameObject.GetComponent<Camera>();
		Fill(menu);
		// The credits Image exists only after Fill, so its fill can be zeroed only after that
		// call.
		menu.mImg_credits.fillAmount = 0;

		Fill(Script<CostumeHandler>());

		LevelDisplay levels = Script<LevelDisplay>();
		levels.mscript_lvlswipe = swipe;
		levels.mg_lvlArray = new GameObject[StaticVariables.m_iTotalLevels];
		LockCheck locks = Script<LockCheck>();
		locks.mImg_locks = new Image[StaticVariables.m_iTotalLevels];
		// Index i holds level i + 1: with i = 0 the objects are "Level 1" and "Lock 1", names with
		// a space, unlike the scene names.
		for (int i = 0; i < StaticVariables.m_iTotalLevels; i++)
		{
			levels.mg_lvlArray[i] = new GameObject("Level " + (i + 1));
			locks.mImg_locks[i] = new GameObject("Lock " + (i + 1)).AddComponent<Image>();
		}

		// the intro runs to where MenuCharacterEntry parks the character once the intro is done, so the StopTrigger there brings the menu in
		GameObject character = Body("MenuCharacterEntry", "Untagged", new Vector3(10.22181f, 0.05f, -6.02643f), Vector3.one, false);
		Fill(character.AddComponent<MenuCharacterEntry>());
		// Both zones share the character's x and lie 3 and 6 units ahead of its start at z
		// -6.02643, with the SlideTrigger first.
		Body("SlideTrigger", "Untagged", new Vector3(10.22181f, 0, -3.02643f), Vector3.one, true);
		Body("StopTrigger", "Untagged", new Vector3(10.22181f, 0, -0.02643f), Vector3.one, true);
	}

	static void Loading()
	{
		Fill(Script<SoundManager>());
		Fill(Script<LevelProgress>());
	}

	/// <summary>
	/// Electric and fire are built alike and differ only in name: an inactive template tagged
	/// missile, at half scale, with a solid collider, MoveMagicPower and a filled Magic.
	/// </summary>
	static GameObject Spell(string name)
	{
		GameObject spell = Prefab(name);
		spell.tag = "missile";
		spell.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
		spell.AddComponent<Collider>();
		spell.AddComponent<MoveMagicPower>();
		Fill(spell.AddComponent<Magic>());
		return spell;
	}

	// One track for every level, in the order the player meets it.
	static void Level()
	{
		GameObject player = new GameObject("Player");
		player.tag = "Player";
		player.layer = 10;
		new GameObject("Model").transform.parent = player.transform;
		GameObject magicSource = new GameObject("MagicSource");
		magicSource.transform.position = new Vector3(0, 1, 1.5f);
		// MagicSource is placed before it is parented, and the parent setter keeps its world
		// position; with the player unrotated at the origin, the local offset is the same (0, 1,
		// 1.5).
		magicSource.transform.parent = player.transform;
		CharacterController controller = player.AddComponent<CharacterController>();
		// A height of 1.8 centred at 0.9 puts the controller's bottom at y 0 and its top at 1.8;
		// the capsule shares that centre but is 2 tall.
		controller.height = 1.8f;
		controller.center = new Vector3(0, 0.9f, 0);
		CapsuleCollider capsule = player.AddComponent<CapsuleCollider>();
		capsule.height = 2;
		capsule.center = controller.center;
		player.AddComponent<Animator>();
		CharacterControl control = player.AddComponent<CharacterControl>();
		control.mf_speed = 5;
		control.playerCharacterController = controller;
		control.mcap_playercollider = capsule;
		// CharacterControl is already on the player, so AnimationControl's Awake finds it with
		// GetComponent.
		AnimationControl animation = player.AddComponent<AnimationControl>();
		Fill(player.AddComponent<PlayerCollisionCheck>());
		// MagicManager is not filled: every reference it uses is set here by hand, and any other
		// public reference stays null.
		MagicManager magic = player.AddComponent<MagicManager>();
		magic.mt_magicSource = magicSource.transform;
		magic.mg_prefabElectric = Spell("ElectricSpell");
		magic.mg_prefabFire = Spell("FireSpell");
		magic.mg_prefabShield = Prefab("ShieldSpell");
		magic.mscript_Charcontrol = control;
		magic.mscript_AnimControl = animation;
		magic.mf_setShieldTime = 60;
		Fill(player.AddComponent<CostumeCheckInGame>());

		GameObject camera = new GameObject("Main Camera");
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<SmoothFollowCSharp>().target = player.transform;

		Script<InGameButtonInputs>().gameObject.tag = "ControlUI";
		Image flash = Script<Image>("PortalScreenEffect");
		flash.gameObject.tag = "PortalScreenEffect";
		flash.color = new Color(1, 1, 1, 0);

		GameManager game = Script<GameManager>();
		game.mb_tutorial = Application.loadedLevelName == "Level1";
		Fill(game);
		// The stars exist only after Fill, so they are shrunk to zero width and height after it; z
		// stays 1.
		game.mg_star1.transform.localScale = new Vector3(0, 0, 1);
		game.mg_star2.transform.localScale = new Vector3(0, 0, 1);
		game.mg_star3.transform.localScale = new Vector3(0, 0, 1);
		TutorialManager tutorial = Script<TutorialManager>();
		// TutorialManager shows mg_stepHints[mi_step - 1], so this single hint serves step 1 only.
		tutorial.mg_stepHints = new[] { Prefab("TutorialHint1") };
		Script<AchievementHandler>();
		Fill(Script<SoundManager>());

		// The Ground's top is a little above y 0, where the CharacterController stands, so that a standing body touches it.
		Body("Ground", "Ground", new Vector3(0, -0.45f, 50), new Vector3(6, 1, 120), false);
		// Three diamonds sit at z 3, 4 and 5; the first two spin about y at speed 2, and the third
		// stays still.
		for (int i = 0; i < 3; i++)
		{
			GameObject diamond = Body("Daimond", "Daimond", new Vector3(0, 0.5f, 3 + i), new Vector3(0.5f, 0.5f, 0.5f), true);
			if (i < 2)
			{
				RotateObj spin = diamond.AddComponent<RotateObj>();
				spin.mf_speed = 2;
				spin.mb_yrotation = true;
			}
		}
		Body("IcePower", "IcePower", new Vector3(0, 0.5f, 7), new Vector3(0.5f, 0.5f, 0.5f), true);
		Body("FirePower", "FirePower", new Vector3(0, 0.5f, 8), new Vector3(0.5f, 0.5f, 0.5f), true);
		Body("ShieldPower", "ShieldPower", new Vector3(0, 0.5f, 9), new Vector3(0.5f, 0.5f, 0.5f), true);
		// The portal sits at z 12, with its exit PortalOut at z 16 and mb_flasgEffect set.
		PortalControl portal = Body("Portal", "Untagged", new Vector3(0, 1, 12), new Vector3(2, 2, 1), true).AddComponent<PortalControl>();
		portal.mt_portalOut = new GameObject("PortalOut").transform;
		portal.mt_portalOut.position = new Vector3(0, 0, 16);
		portal.mb_flasgEffect = true;
		// Raised: a running body hits it, a sliding one passes under it, and the spells' shots hit it.
		GameObject obstacle = Body("Obstacle", "Obstacle", new Vector3(0, 1.5f, 20), new Vector3(2, 1, 1), false);
		// Centred at y 1.5 and 1 tall, the obstacle spans y 1 to 2; it shares layer 11 with the
		// Blockade, apart from the player's layer 10.
		obstacle.layer = 11;
		Fill(obstacle.AddComponent<ObstacleDestruction>());
		// Swings 45 about y at speed 45, easing in and out, back and forth.
		GameObject blockade = Body("Blockade", "Blockade", new Vector3(0, 1, 26), new Vector3(2, 2, 1), false);
		blockade.layer = 11;
		SimpleObstacleAnim swing = blockade.AddComponent<SimpleObstacleAnim>();
		swing.mb_swing = true;
		swing.mb_yValue = true;
		swing.mf_swingValue = 45;
		swing.mf_speedValue = 45;
		swing.iTween_easeType = iTween.EaseType.easeInOutSine;
		swing.iTween_loopType = iTween.LoopType.pingPong;
		Body("Cliff_fall", "Cliff_fall", new Vector3(0, 0, 32), new Vector3(6, 1, 1), true);
		// Past the cliff, where no run reaches: an obstacle that rotates and one that moves.
		SimpleObstacleAnim rotate = Body("RotatingBlockade", "Blockade", new Vector3(0, 1, 38), new Vector3(2, 2, 1), false).AddComponent<SimpleObstacleAnim>();
		rotate.mb_rotate = true;
		rotate.mb_yValue = true;
		rotate.mf_rotateValue = 90;
		rotate.mf_speedValue = 90;
		// Slides 2 along x at speed 1, back and forth; no ease type is set.
		SimpleObstacleAnim move = Body("MovingBlockade", "Blockade", new Vector3(0, 1, 44), new Vector3(2, 2, 1), false).AddComponent<SimpleObstacleAnim>();
		move.mb_moveTo = true;
		move.mb_xValue = true;
		move.mf_moveToValue = 2;
		move.mf_speedValue = 1;
		move.iTween_loopType = iTween.LoopType.pingPong;
	}
}
