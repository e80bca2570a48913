// The scene that Unity would load, built in code: the objects and components the scripts find,
// their inspector fields wired, blank placeholder art named after its fields, prefabs as inactive
// templates. A field is wired by name: a GameObject field takes the scene object of that name
// (after a screen's own prefix, e.g. "Shield" + "TitleText"), a component field that object's
// component (or its own object's), and an empty art field a placeholder named after the field.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scene
{
	/// <summary>
	/// Maps each name to an object, filled by Make; a later object with the same name replaces the
	/// earlier entry, and Wire resolves fields through this table.
	/// </summary>
	static readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	/// <summary>
	/// Holds every MonoBehaviour added, with its screen prefix, in order; wiring waits until Build
	/// has made all objects, so a field can name an object created after its component.
	/// </summary>
	static readonly List<(Component, string)> toWire = new List<(Component, string)>();

	/// <summary>
	/// Each entry is an object-name suffix, optionally followed by ":" and its shown text; an entry
	/// with no text shows nothing, except TitleText, which shows the screen's name in capitals.
	/// </summary>
	static readonly string[] DETAILS_TEXTS = {
		"TitleText", "RemainingCountText:REMAINING", "RemainingCount", "GetMoreText:GET MORE",
		"CurrentLevelText:CURRENT LEVEL", "CurrentLevelNumberText", "CurrentLevelHitsText:HITS", "CurrentLevelHitsCountText",
		"CurrentLevelSecondsText:SECONDS", "CurrentLevelSecondsCountText", "NextLevelText:NEXT LEVEL", "NextLevelNumberText",
		"NextLevelHitsText:HITS", "NextLevelHitsCountText", "NextLevelSecondsText:SECONDS", "NextLevelSecondsCountText" };

	static GameObject Make(string name, Transform parent = null, string tag = "Untagged")
	{
		GameObject go = new GameObject(name) { tag = tag };
		if (parent != null) go.transform.parent = parent;
		objects[name] = go;
		return go;
	}

	/// <summary>
	/// The enabled flag only reaches components that are Behaviours; only MonoBehaviours are queued
	/// for wiring, with the prefix that Wire tries before a field's bare name.
	/// </summary>
	static T Add<T>(GameObject go, bool enabled = true, string prefix = "") where T : Component
	{
		T c = go.AddComponent<T>();
		Behaviour b = c as Behaviour;
		if (b != null) b.enabled = enabled;
		if (c is MonoBehaviour) toWire.Add((c, prefix));
		return c;
	}

	static Collider Sphere(GameObject go, float radius, bool trigger, bool enabled = true)
	{
		Collider c = Add<Collider>(go, enabled);
		c.radius = radius;
		c.isTrigger = trigger;
		return c;
	}

	// A text of a screen, hidden until its meta shows it.
	static GUIText Text(string name, string text = "")
	{
		// InGameGUI must exist first; the text is its child and starts disabled.
		GUIText t = Add<GUIText>(Make(name, objects["InGameGUI"].transform), false);
		t.text = text;
		return t;
	}

	static void Picture(string name)
	{
		Add<GUITexture>(Make(name, objects["InGameGUI"].transform), false).texture = new Texture2D { name = name };
	}

	/// <summary>
	/// The template is still registered in objects under its name, so a field named after a prefab
	/// would resolve to it.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged")
	{
		GameObject go = Make(name, null, tag);
		go.SetActive(false);
		return go;
	}

	static GameObject Effect(string name)
	{
		GameObject go = Prefab(name);
		Add<ParticleSystem>(go);
		Add<CFX_AutoDestructShuriken>(go).OnlyDeactivate = true;
		Add<CFX_ShurikenThreadFix>(go);
		return go;
	}

	public static void Build()
	{
		// Clearing both tables lets Build run again without stale objects or a second wiring of
		// old components.
		objects.Clear();
		toWire.Clear();

		GameObject globe = Make("Globe");
		GameObject gestures = Make("Gestures");
		Add<SwipeGesture>(gestures);
		GameObject gui = Make("InGameGUI");
		GameObject engine = Make("GameEngine");

		// Prefabs.
		GameObject popEffect = Effect("PopEffect");
		GameObject electricityBall = Effect("ElectricityBall");
		Add<CFX_AutoRotate>(electricityBall).rotation = new Vector3(0, 360, 0);
		GameObject asteroid = Prefab("Asteroid", "Asteroid");
		// The asteroid template's PlanetaryGravity is disabled; AsteroidGenerator.Spawn enables
		// it, which gives an asteroid without a parent an orbit container, and then moves it to a
		// random point.
		Add<PlanetaryGravity>(asteroid, false);
		Add<Orbit>(asteroid);
		Add<Asteroid>(asteroid).PopEffectPrefab = popEffect;
		Add<AsteroidTap>(asteroid);
		Sphere(asteroid, 0.5f, false);
		GameObject token = Prefab("PowerUpToken", "PowerUpToken");
		Add<PlanetaryGravity>(token, false);
		Add<Orbit>(token, false);
		Add<PowerUpToken>(token);
		Sphere(token, 0.5f, true);

		// The player, its body, shield and siren.
		GameObject player = Make("Player");
		Add<PlayerStatistics>(player);
		Add<PlayerPowerUps>(player, false);
		Add<PlayerShield>(player);
		Add<PlayerBomb>(player);
		Add<PlayerTrophies>(player);
		Add<PlayerScore>(player, false);
		Add<PlayerHealth>(player, false);
		Add<Orbit>(player, false);
		Add<PlanetaryGravity>(player);
		Add<PlanetaryBeing>(player);
		Add<Swipe2>(player, false);
		Add<SwipeVelocityAdjustment>(player, false);
		Add<Rigidbody>(player);
		Sphere(player, 0.5f, false);
		// GameCollision-style checks look for this child's tag: GoalCollision only banks a haul
		// when a collider tagged PlayerBody enters the goal.
		Sphere(Make("PlayerBody", player.transform, "PlayerBody"), 0.5f, true);

		GameObject shieldObject = Make("Shield", player.transform);
		Shield shield = Add<Shield>(shieldObject);
		Add<AudioSource>(shieldObject);
		shield.Orb1GameObject = Make("Orb1", shieldObject.transform);
		shield.Orb2GameObject = Make("Orb2", shieldObject.transform);
		shield.Orb3GameObject = Make("Orb3", shieldObject.transform);
		shield.Orb4GameObject = Make("Orb4", shieldObject.transform);
		shield.RadarGameObject = Make("Radar", shieldObject.transform);
		shield.ElectricityBallPrefab = electricityBall;
		Add<ShieldRadar>(shield.RadarGameObject);
		Sphere(shield.RadarGameObject, 1.5f, false);
		Add<ElectricityBallOrbit>(Make("ShieldElectricityBall", shieldObject.transform)).ElectricityBallPrefab = electricityBall;

		GameObject siren = Make("Siren", player.transform);
		Add<FocusOnTarget>(siren, false);
		Add<LineRenderer>(siren);

		// Its text component is enabled while the timer script on the same object starts disabled.
		GameObject shieldCountdown = Make("ShieldCountdownTimer", gui.transform);
		Add<GUIText>(shieldCountdown);
		Add<ShieldCountdownTimer>(shieldCountdown, false);

		// The goal, its bank sign and banked particles.
		GameObject goal = Make("Goal");
		Sphere(goal, 0.75f, true);
		Add<MeshRenderer>(goal);
		Add<Goal>(goal);
		Add<PlanetaryGravity>(goal, false);
		Add<GoalCollision>(goal);
		Add<GoalCountdownTimer>(goal, false);
		Add<RotatingBankText>(Make("BankSign", goal.transform));
		GameObject bankedParticles = Make("BankedParticles", Make("BankedParticlesPivot", goal.transform).transform);
		ParticleSystem particles = Add<ParticleSystem>(bankedParticles);
		particles.playOnAwake = false;
		particles.loop = true;
		Add<BankedParticlesTrigger>(Make("BankedParticlesTrigger", goal.transform));
		// The trigger object is fetched by name because Make's result was passed straight to Add
		// above.
		Sphere(objects["BankedParticlesTrigger"], 0.75f, true);
		siren.GetComponent<FocusOnTarget>().Target = goal;

		GameObject facebook = Make("FacebookIntegration");
		Add<FacebookIntegration>(facebook);

		// The screens' texts.
		Text("BankedText");
		Text("NotYetBankedText");
		Text("DialogueText");
		Text("CountdownTimerText").enabled = true;
		Text("NewGameText", "TAP THE PLANET TO PLAY");
		Text("MiniHighScore");
		Text("MiniHighScoreLabel", "HI-SCORE");
		Text("TotalScore");
		Text("HighScore");
		Text("ScoreLabel", "SCORE");
		Text("HighScoreLabel", "HI-SCORE");
		Text("NewHighScoreLabel", "NEW HIGH SCORE!");
		Text("RetryText", "TAP THE PLANET TO RETRY");
		Text("TrophiesTitleText", "TROPHIES");
		foreach (string icon in new[] { "TrophiesIcon", "TrophiesShieldIcon", "TrophiesBombIcon", "TrophiesPointsIcon", "ShieldIcon", "BombIcon" })
			Picture(icon);
		// Each screen gets one text per DETAILS_TEXTS entry, named screen plus suffix: "Bomb" with
		// "CurrentLevelHitsText:HITS" makes BombCurrentLevelHitsText showing "RANGE", and "Shield"
		// with "TitleText" makes ShieldTitleText showing "SHIELD".
		foreach (string screen in new[] { "Shield", "Bomb" })
			foreach (string entry in DETAILS_TEXTS) {
				string[] parts = entry.Split(':');
				string text = parts.Length > 1 ? parts[1] : parts[0] == "TitleText" ? screen.ToUpper() : "";
				// The bomb screen's HITS labels read RANGE because that line shows the blast
				// radius.
				Text(screen + parts[0], screen == "Bomb" && text == "HITS" ? "RANGE" : text);
			}

		// The game engine: the modes start disabled; GameModeManager.Start opens the splash screen.
		Add<GameModeManager>(engine);
		Add<Cameras>(engine);
		Add<AsteroidGenerator>(engine).AsteroidPrefab = asteroid;
		Add<PowerUpTokenGenerator>(engine).PowerUpTokenPrefab = token;
		Add<SplashScreenMode>(engine, false);
		Add<NewGameMode>(engine, false).FacebookIntegrationGameObject = facebook;
		Add<InGameMode>(engine, false);
		Add<GameOverMode>(engine, false).FacebookIntegrationGameObject = facebook;
		Add<ShieldPowerUpDetailsMode>(engine, false);
		Add<BombPowerUpDetailsMode>(engine, false);
		Add<TrophiesMode>(engine, false);
		TutorialMode tutorial = Add<TutorialMode>(engine, false);
		tutorial.PlayerSiren = siren;
		tutorial.FontSize = 25;
		Add<AudioSource>(engine);
		Add<GC>(engine);
		Add<AppSettings>(engine);
		Add<PurchaseEvents>(engine);
		NativeDialogManager dialogs = Add<NativeDialogManager>(engine);
		dialogs.DecideLabel = "OK";
		dialogs.CancelLabel = "Cancel";
		dialogs.CloseLabel = "Close";
		Add<GameCenter>(engine);
		Add<Prompts>(engine);
		Add<PurchaseOpportunityReminder>(engine);

		// The screens that follow the modes.
		Add<MoonFace>(gui, false);
		Add<InGameMeta>(gui, false);
		Add<TutorialMeta>(gui, false);
		Add<PowerUpTokenNotification>(gui, false);
		Add<GeneralMeta>(gui, false);
		Add<NewGameMeta>(gui, false);
		Add<GameOverMeta>(gui, false);
		// The prefix makes this meta's fields look up "Trophies" plus the field name before the
		// bare name.
		Add<TrophiesMeta>(gui, false, "Trophies");
		Add<ShieldPowerUpDetailsMeta>(gui, false, "Shield");
		Add<BombPowerUpDetailsMeta>(gui, false, "Bomb");
		Add<TrophiesWonNotification>(gui);

		// Wiring runs last and in the order components were added; a field already set above is
		// left as it is.
		foreach ((Component component, string prefix) in toWire) Wire(component, prefix);
	}

	/// <summary>
	/// Walks from the component's own class up to, but not including, MonoBehaviour, taking the
	/// public instance fields each level declares.
	/// </summary>
	static void Wire(Component component, string prefix)
	{
		for (Type t = component.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public)) {
				// A reference field already set, such as an explicit prefab, is kept; value-type
				// fields pass this check but match none of the branches below, so they are never
				// changed.
				if (f.GetValue(component) != null && !f.FieldType.IsValueType) continue;
				GameObject named;
				// The prefixed name is tried first, then the bare name; when neither exists, named
				// stays null.
				if (!objects.TryGetValue(prefix + f.Name, out named)) objects.TryGetValue(f.Name, out named);
				// A GameObject field gets the named object, or null when there is none.
				if (f.FieldType == typeof(GameObject)) f.SetValue(component, named);
				else if (typeof(Component).IsAssignableFrom(f.FieldType))
					f.SetValue(component, (named ?? component.gameObject).GetComponent(f.FieldType));
				else if (typeof(Object).IsAssignableFrom(f.FieldType)) {
					Object art = (Object)Activator.CreateInstance(f.FieldType);
					art.name = f.Name;
					f.SetValue(component, art);
				}
			}
	}
}
