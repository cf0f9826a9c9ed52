// The host's part: builds the scenes in code as the scene files would hold them, runs the player
// loop from scene 0, and plays a player's commands from standard input (see README.md).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program {

	/// <summary>
	/// Loading a scene runs no frame, so scene 0's Start methods first run in the frame that
	/// follows the first command. The loop ends at the end of input, or once Application.Quit
	/// clears PlayerLoop.running.
	/// </summary>
	public static void Main() {
		AddScenes();
		PlayerLoop.Load(0);
		string line;
		while (PlayerLoop.running && (line = Console.ReadLine()) != null)
			Command(line);
	}

	// Build order; the stage names are the ones the stage menus pass to SelectScene.
	public static void AddScenes() {
		// Each tuple's position is its build index, which Application.LoadLevel looks up by name:
		// Loading 0, MainMenu 1, FreeRide 2, Parking 3. Both stages are built by the same method.
		PlayerLoop.scenes = new (string, Action)[] {
			("Loading", () => Add<Loading>("Loading", null)), ("MainMenu", MainMenu), ("FreeRide", Stage), ("Parking", Stage) };
	}

	/// <summary>
	/// The menu component's object serves as the canvas, so the label, every panel and the sound
	/// icon are its children. Of the panels, only backgroundMenu and entranceMenu start active, and
	/// GetField fails if a listed name has no public field of that name.
	/// </summary>
	static void MainMenu() {
		MenuHandlerMainMenu menu = Add<MenuHandlerMainMenu>("MainMenu", null);
		GameObject canvas = menu.gameObject;
		menu.coinsLabel = Add<Text>("CoinsLabel", canvas);
		// Wired as in the Inspector: each panel is named after its field.
		foreach (string panel in "backgroundMenu entranceMenu optionsMenu graphicsMenu gameTypeMenu selectVehicleMenu showroom freeRideStagesMenu parkingStagesMenu getCoinsMenu loadingMenu".Split(' '))
			typeof(MenuHandlerMainMenu).GetField(panel).SetValue(menu, Make(panel, canvas, panel == "backgroundMenu" || panel == "entranceMenu"));
		(menu.soundSprite, menu.soundsONSprite, menu.soundsOFFSprite) = SoundIcon(canvas);
		menu.musicSource = Add<AudioSource>("Music", null);
		menu.musicSource.gameObject.AddComponent<Soundtracks>();
		// Showroom sits under the showroom panel, which starts hidden, so FindObjectsOfType and
		// the frame loop skip it, its cars and the camera until the panel is shown.
		Showroom showroom = Add<Showroom>("Cars", menu.showroom);
		showroom.cars = Enumerable.Range(0, 3).Select(i => Make("Car" + i, showroom.gameObject)).ToArray();
		Add<OrbitCamera>("Camera", menu.showroom).target = showroom.transform;
		SoundSystem sounds = Add<SoundSystem>("SoundSystem", null);
		sounds.Audio = sounds.gameObject.AddComponent<AudioSource>();
		(sounds.ButtonPress, sounds.SwipeSound) = (new AudioClip { name = "Click" }, new AudioClip { name = "Swipe" });
		Add<LikeGame>("LikeGame", null);
	}

	static void Stage() {
		// Both stage scenes get this same layout; the game-over and options panels start hidden
		// under the gameplay menu.
		MenuHandlerGameplay menu = Add<MenuHandlerGameplay>("GameplayMenu", null);
		menu.gameoverCanvas = Make("gameoverCanvas", menu.gameObject, false);
		menu.optionsMenu = Make("optionsMenu", menu.gameObject, false);
		(menu.soundSprite, menu.soundsONSprite, menu.soundsOFFSprite) = SoundIcon(menu.gameObject);
		// This pose, half a unit up and turned 90 degrees about y, is where
		// SceneVehicleSpawner.Start moves the chosen vehicle.
		SceneVehicleSpawner spawner = Add<SceneVehicleSpawner>("SpawnPoint", null);
		(spawner.transform.position, spawner.transform.rotation) = (new Vector3(0, 0.5f, 0), Quaternion.Euler(0, 90, 0));
		// The vehicles are root objects that all start active; the spawner's Start hides every one
		// but the CarIndex one.
		spawner.vehicles = Enumerable.Range(0, 3).Select(i => Vehicle("Vehicle" + i)).ToArray();
		// With no physics, the slick is reached only by the enter command, which sends
		// OnTriggerEnter to it directly.
		Add<Oil>("OilSlick", null).transform.position = new Vector3(20, 0, 0);
		Add<Soundtracks>("Music", null).gameObject.AddComponent<AudioSource>();
		// The engine source carries no Soundtracks, so pausing treats it as a sound to stop rather
		// than as music.
		Add<AudioSource>("EngineSound", null);
		Add<DisplayTotal>("CoinsTotal", menu.gameObject).gameObject.AddComponent<Text>();
	}

	/// <summary>
	/// Every vehicle is tagged Player on layer 8, "Vehicle". The car's own Collider is what the
	/// enter command passes to a trigger, and each of the four wheel children carries a
	/// WheelCollider and skid marks.
	/// </summary>
	static GameObject Vehicle(string name) {
		GameObject car = Make(name, null);
		(car.tag, car.layer) = ("Player", LayerMask.NameToLayer("Vehicle"));
		car.AddComponent<Rigidbody>();
		car.AddComponent<Collider>();
		for (int i = 0; i < 4; i++) {
			Add<WheelCollider>("Wheel" + i, car).gameObject.AddComponent<RCCWheelSkidmarks>();
		}
		return car;
	}

	static (Image, Sprite, Sprite) SoundIcon(GameObject parent) {
		return (Add<Image>("SoundIcon", parent), new Sprite { name = "SoundOn" }, new Sprite { name = "SoundOff" });
	}

	static GameObject Make(string name, GameObject parent, bool active = true) {
		GameObject g = new GameObject(name);
		// A null parent leaves the object at the root; the test uses Object's bool conversion.
		g.transform.parent = parent ? parent.transform : null;
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent) where T : Component, new() {
		// AddComponent gives the component its object's name, which is what PlayOneShot prints;
		// Click matches components by type name instead.
		return Make(name, parent).AddComponent<T>();
	}

	public static GameObject Find(string name) {
		// Returns the first object of the loaded scene with that name in creation order, or null.
		return PlayerLoop.objects.FirstOrDefault(g => g.name == name);
	}

	// One command, then one frame.
	public static void Command(string line) {
		// Splitting drops empty entries, so a blank line has no first word and reaches the default
		// case.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (words.FirstOrDefault()) {
				case "click": Click(words[1], words[2], words.ElementAtOrDefault(3)); break;
				// Frames are counted, not scaled time: "wait 0.1" runs frames at t = 0.1, 0.08,
				// 0.06, 0.04 and 0.02, and the 0.001 bound absorbs float rounding of the last
				// step. With the frame after the command, that makes 6 frames.
				case "wait": for (float t = float.Parse(words[1]); t > 0.001f; t -= 0.02f) PlayerLoop.Frame(); break;
				// Sends OnTriggerEnter to every component of the named object, with the first
				// active Player's Collider, as if the car had driven into it.
				case "enter": Find(words[1]).SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("Player").GetComponent<Collider>()); break;
				case "look": Look(); break;
				default: Console.WriteLine("Unknown command: " + line); break;
			}
		} catch (Exception e) {
			// A missing word, an unparsable number or an unknown object ends here as one printed
			// line, and the frame below still runs.
			Console.WriteLine("Cannot do '" + line + "': " + e.Message);
		}
		PlayerLoop.Frame();
	}

	// A UI button's persistent call; a GameObject argument is named.
	static void Click(string componentName, string methodName, string argument) {
		// Takes the first component in creation order whose type name matches, on active or
		// inactive objects, whether enabled or not.
		Component target = PlayerLoop.objects.SelectMany(g => g.components).FirstOrDefault(c => c.GetType().Name == componentName);
		// Type.GetMethod by name alone finds only public methods and throws on overloads, which
		// Command reports.
		MethodInfo method = target?.GetType().GetMethod(methodName);
		if (method == null) {
			Console.WriteLine("No component " + componentName + " with a method " + methodName);
			return;
		}
		// Only the first parameter decides the argument. A GameObject is looked up by name and any
		// other type is converted from text, so "SelectCar 2" passes the int 2, while a method
		// with no parameters gets null.
		Type type = method.GetParameters().FirstOrDefault()?.ParameterType;
		PlayerLoop.Call(target, methodName, type == typeof(GameObject) ? Find(argument) : type == null ? null : Convert.ChangeType(argument, type));
	}

	// The renderer's stand-in.
	static void Look() {
		Console.WriteLine("Scene " + PlayerLoop.scenes[Application.loadedLevel].name + ", time scale " + Time.timeScale + ", volume " + AudioListener.volume + ", quality " + QualitySettings.GetQualityLevel());
		Console.WriteLine("PlayerPrefs " + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value)));
		Print(null, "");
	}

	/// <summary>
	/// Prints each object whose parent is the given transform, then its children two spaces deeper,
	/// starting from the roots with null. Inactive objects and their children are listed too.
	/// </summary>
	static void Print(Transform parent, string indent) {
		foreach (GameObject g in PlayerLoop.objects.Where(g => g.transform.parent == parent)) {
			Console.WriteLine(indent + g.name + (g.activeSelf ? "" : " (inactive)") + " at " + g.transform.position + " turned " + g.transform.eulerAngles + string.Concat(g.components.Select(Show)));
			Print(g.transform, indent + "  ");
		}
	}

	static string Show(Component c) {
		return c is Text text ? " text '" + text.text + "'"
			: c is Image image ? " sprite " + (image.sprite ? image.sprite.name : "none")
			: c is AudioSource audio ? " audio " + (audio.enabled ? "on" : "off")
			: c is WheelCollider wheel ? " stiffness " + wheel.sidewaysFriction.stiffness
			: c is RCCWheelSkidmarks marks ? " oil marks " + (marks.oilMarks ? "on" : "off")
			: c is Rigidbody body ? " torque " + body.torque : "";
	}
}
