// The engine's part for one scene, as it would load it: the objects with their components and the values that the
// inspector would give them. The start and the tests load it.
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Objects with behaviours are made through Load, so every value set here is in place before their
/// Awake and OnEnable run; objects that only hold a widget, a camera or nothing are made directly.
/// </summary>
public class ExampleScene
{
	public GameObject mGlassPanel;
	public GameObject mMainMenu;
	public GameObject mLinked;
	public Dropdown mDropdown;
	public Text mIAPState;
	public Button mBuyButton;
	public Text mLog;

	public ExampleScene()
	{
		// Clears the objects, loaded clips and clock of any earlier scene, so behaviours from a
		// previous ExampleScene stop getting frames.
		Engine.NewScene();
		GameObject aUICamera = new GameObject("UICamera");
		aUICamera.AddComponent<Camera>();
		// Game is loaded first, so Game.mGame and the store that its Awake starts exist before the
		// later objects wake.
		Load("Game", aObject => aObject.AddComponent<Game>().mUICamera = aUICamera);
		GameObject aCanvasGame = new GameObject("CanvasGame");
		Load("MainUI", aObject =>
		{
			aObject.AddComponent<AudioSource>();
			// The object stays inactive until its set-up ends, so MainUI's Awake finds this
			// AudioSource whichever of the two is added first.
			aObject.AddComponent<MainUI>().canvasGame = aCanvasGame;
		});
		Load("HintSounds", aObject =>
		{
			aObject.AddComponent<AudioSource>();
			aObject.AddComponent<HintSounds>().hintPairs = new HintSounds.VoicePairs[] { new HintSounds.VoicePairs { name = "Stage1", sound = "VOX_Dexter_HarryMorgan_Hint_Stage1" } };
		});
		Load("GameCamera", aObject =>
		{
			aObject.AddComponent<Camera>();
			aObject.AddComponent<RenderTextureReSize>();
		});
		mGlassPanel = Load("GlassPanel", aObject =>
		{
			aObject.AddComponent<RawImage>();
			RectTransform aTransform = aObject.AddComponent<RectTransform>();
			// At the default 1280 by 720 screen this centres the panel, with its corners from
			// (440, 210) to (840, 510).
			aTransform.position = new Vector3(640, 360, 0);
			aTransform.sizeDelta = new Vector2(400, 300);
			GlassUV aGlass = aObject.AddComponent<GlassUV>();
			aGlass.bgWidth = 1280;
			aGlass.bgHeight = 960;
			aGlass.gameTexture = true;
		});
		mLinked = new GameObject("MenuBackground");
		mMainMenu = Load("MainMenu", aObject =>
		{
			aObject.AddComponent<MainMenuEnable>();
			aObject.AddComponent<LinkedGameObject>().linked = new GameObject[] { mLinked };
		});
		GameObject aDropdown = new GameObject("Dropdown");
		mDropdown = aDropdown.AddComponent<Dropdown>();
		GameObject aIAPState = new GameObject("IAPState");
		mIAPState = aIAPState.AddComponent<Text>();
		GameObject aBuyButton = new GameObject("BuyButton");
		mBuyButton = aBuyButton.AddComponent<Button>();
		GameObject aLog = new GameObject("Log");
		mLog = aLog.AddComponent<Text>();
		Load("IAPTester", aObject =>
		{
			IAPTester aTester = aObject.AddComponent<IAPTester>();
			aTester.Dropdown = aDropdown;
			aTester.IAPState = aIAPState;
			aTester.BuyButton = aBuyButton;
			aTester.Log = aLog;
		});
	}

	// Its components and their values first, then the object wakes.
	private static GameObject Load(string aName, Action<GameObject> aSetUp)
	{
		GameObject aObject = new GameObject(aName);
		// AddComponent on an active object enables a behaviour at once, which would run its Awake
		// before aSetUp has set its fields.
		aObject.SetActive(false);
		aSetUp(aObject);
		aObject.SetActive(true);
		return aObject;
	}
}
