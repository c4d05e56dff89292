using UnityEngine;

/// <summary>
/// What the scene builders share: objects under a parent, widgets, blank clips and blank art.
/// </summary>
static class Make {
	/// <summary>
	/// A new object under parent (a root when parent is null), at localPosition.
	/// </summary>
	public static GameObject child(GameObject parent, string name, Vector3 localPosition = default(Vector3)) {
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = localPosition;
		return go;
	}

	public static T add<T>(GameObject parent, string name) where T : Component {
		return child(parent, name).AddComponent<T>();
	}

	public static GameObject hidden(GameObject parent, string name) {
		GameObject go = child(parent, name);
		go.SetActive(false);
		return go;
	}

	public static UILabel label(GameObject parent, string name, string text = "") {
		UILabel label = add<UILabel>(parent, name);
		label.text = text;
		return label;
	}

	public static UISprite sprite(GameObject parent, string name, string spriteName = "") {
		UISprite sprite = add<UISprite>(parent, name);
		sprite.spriteName = spriteName;
		return sprite;
	}

	/// <summary>
	/// A button: a sprite that takes clicks, so show lists it while it is shown.
	/// </summary>
	public static GameObject button(GameObject parent, string name) {
		return sprite(parent, name).gameObject;
	}

	/// <summary>
	/// A dialog: an object with its own UIPanel, as NGUI windows have; show lists the active ones.
	/// </summary>
	public static GameObject panel(GameObject parent, string name, bool active) {
		GameObject go = active ? child(parent, name) : hidden(parent, name);
		go.AddComponent<UIPanel>();
		return go;
	}

	public static UIPlayTween tween(GameObject go, GameObject target) {
		UIPlayTween tween = go.AddComponent<UIPlayTween>();
		tween.tweenTarget = target;
		return tween;
	}

	/// <summary>
	/// An Animation holding a blank one-second clip for each name.
	/// </summary>
	public static void clips(GameObject go, params string[] names) {
		Animation animation = go.AddComponent<Animation>();
		foreach (string name in names) {
			animation.AddState(name, 1f);
		}
	}

	/// <summary>
	/// Blank textures named prefix1, prefix2, ...
	/// </summary>
	public static Texture[] textures(string prefix, int count) {
		Texture[] textures = new Texture[count];
		for (int i = 0; i < count; i++) {
			textures[i] = new Texture2D(4, 4);
			textures[i].name = prefix + (i + 1);
		}
		return textures;
	}

	/// <summary>
	/// The sound player, with a blank clip for each of the game's sounds, named after it.
	/// </summary>
	public static void audio() {
		GameObject go = child(null, "Audio");
		go.AddComponent<AudioSource>();
		string[] names = System.Enum.GetNames(typeof(Audio.STATE_AUDIO_NAME));
		Audio audio = go.AddComponent<Audio>();
		audio.clips = new AudioClip[names.Length];
		for (int i = 0; i < names.Length; i++) {
			audio.clips[i] = new AudioClip();
			audio.clips[i].name = names[i];
		}
	}

	/// <summary>
	/// The energy bar of the menus: slider, count, refill time and the plus button.
	/// </summary>
	public static void energyBar() {
		EnergyCT energy = add<EnergyCT>(null, "EnergyBar");
		energy.energySlider = add<UISlider>(energy.gameObject, "EnergySlider");
		energy.energyTimeLabel = label(energy.gameObject, "EnergyTime");
		energy.energyNumLabel = label(energy.gameObject, "EnergyNum");
		energy.energyPlusButton = button(energy.gameObject, "EnergyPlus");
	}

	/// <summary>
	/// The confirm-buy dialog, closed at load, with its yes and no buttons.
	/// </summary>
	public static ConfirmBuyCT confirmBuy(GameObject parent) {
		ConfirmBuyCT confirm = panel(parent, "ConfirmBuy", false).AddComponent<ConfirmBuyCT>();
		confirm.yesButton = button(confirm.gameObject, "YesButton");
		confirm.noButton = button(confirm.gameObject, "NoButton");
		return confirm;
	}
}
