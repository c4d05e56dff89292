using UnityEngine;

/// <summary>
/// The choose menu: the country list, the four property bars of the chosen country, the pair of
/// players whose skin the arrows change, and the energy bar.
/// </summary>
static class ChooseMenuScene {
	static readonly string[] groups = { "AttackGroup", "DefenseGroup", "SpeedGroup", "AccurateGroup" };

	public static void build() {
		Make.audio();
		Make.add<SceneSwitch>(null, "SceneSwitch");
		ChooseMenuRoot root = Make.add<ChooseMenuRoot>(null, "ChooseMenuRoot");
		root.myConfirmBuyCT = Make.confirmBuy(root.gameObject);
		Make.energyBar();

		// One item a row of the country table, as the list is laid out in the editor.
		GameObject list = Make.panel(null, "CountryList", true);
		list.AddComponent<UIScrollView>();
		ItemChooseManager manager = list.AddComponent<ItemChooseManager>();
		for (int i = 0; i < PlayingData.countryList.Count; i++) {
			CountryItem item = Make.add<CountryItem>(list, "CountryItem_" + i);
			item.index = i;
			item.manager = manager;
			item.content = Make.sprite(item.gameObject, "Flag");
			item.chosenFrame = Make.button(item.gameObject, "Chosen");
			item.chosenFrame.SetActive(false);
		}

		FourProperty property = Make.add<FourProperty>(null, "FourProperty");
		GameObject[] groupObjects = new GameObject[4];
		for (int i = 0; i < 4; i++) {
			groupObjects[i] = Make.child(property.gameObject, groups[i]);
			UISlider bar = Make.add<UISlider>(groupObjects[i], "ProgressBar");
			bar.onValueChange = Make.label(bar.gameObject, "Value").gameObject.AddComponent<PercentSetter>().percentChanged;
			property.barTexture[i] = bar;
			UILabel gain = Make.label(property.gameObject, "Gain" + i);
			gain.gameObject.SetActive(false);
			property.barPlayTween[i] = Make.tween(gain.gameObject, null);
		}
		property.attackGroup = groupObjects[0];
		property.defenseGroup = groupObjects[1];
		property.speedGroup = groupObjects[2];
		property.accurateGroup = groupObjects[3];

		Person person = Make.add<Person>(null, "Person");
		// Its z is the model's distance in front of the 3D camera.
		person.transform.localPosition = new Vector3(0, 0, 5f);
		person.camera3D = Make.add<Camera>(null, "Camera3D");
		person.camera3D.transform.position = new Vector3(0, 1f, -5f);
		person.cameraNGUI = Make.add<Camera>(null, "CameraNGUI");
		person.cameraNGUI.orthographic = true;
		person.personShadow = Make.sprite(null, "PersonShadow");
		GameObject man = Make.child(person.gameObject, "Man");
		GameObject woman = Make.child(person.gameObject, "Woman");
		root.manClothObj = Make.add<SkinnedMeshRenderer>(man, "cloth");
		root.womanClothObj = Make.add<SkinnedMeshRenderer>(woman, "cloth");

		PersonRotatePanel rotate = Make.add<PersonRotatePanel>(null, "PersonRotatePanel");
		rotate.person = person;
		rotate.leftArrowButton = Make.button(rotate.gameObject, "LeftArrow");
		rotate.rightArrowButton = Make.button(rotate.gameObject, "RightArrow");
		rotate.manSkin = Make.textures("manSkin", 6);
		rotate.womanSkin = Make.textures("womanSkin", 6);
		rotate.manSkinObj = Make.add<SkinnedMeshRenderer>(man, "skin");
		rotate.womanSkinObj = Make.add<SkinnedMeshRenderer>(woman, "skin");
	}
}
