/*
 * Builds the launch scene's objects inside one Engine.Build call, so no component wakes until
 * every reference below is assigned. Build makes the camera, a GameInit, the persistent managers,
 * the two intro scenes with an observer wired back to each, the controller that links them, Intro
 * and a transition controller, then returns the handles a host keeps. Fill gives each component
 * blank art for its empty engine-type fields before the code links the project objects by hand.
 * Called outside a Build, BuildManagers wakes each manager as soon as it is added, before its
 * fields are set.
 */
using UnityEngine;
using CylaLin;

/// <summary>
/// The host's part for the launch scene: the objects the scene file holds and that no code in src/
/// creates, built as Unity would load them (nothing wakes until all are there).
/// </summary>
public class LaunchScene
{
	public Intro intro;
	public IntroSceneFlight sceneA;
	public IntroSceneSmash sceneB;
	public IntroSceneObserver observerA;
	public IntroSceneObserver observerB;

	public static LaunchScene Build()
	{
		LaunchScene scene = new LaunchScene();
		// Inside this lambda, AddComponent defers Awake and OnEnable. The deferred components wake
		// together when it returns, so the fields assigned in between are already set when they
		// wake.
		Engine.Build(() =>
		{
			GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			new GameObject("Game Init").AddComponent<GameInit>();
			BuildManagers();
			scene.sceneA = Engine.Fill(new GameObject("Intro scene A").AddComponent<IntroSceneFlight>());
			// The observer goes on the object that Fill created for the character animator
			// controller field, so it must come after Fill on that line.
			scene.observerA = scene.sceneA.characterAnimatorController.gameObject.AddComponent<IntroSceneObserver>();
			scene.observerA.subscriber = scene.sceneA;
			scene.sceneB = Engine.Fill(new GameObject("Intro scene B").AddComponent<IntroSceneSmash>());
			scene.observerB = scene.sceneB.faderAnimatorController.gameObject.AddComponent<IntroSceneObserver>();
			scene.observerB.subscriber = scene.sceneB;
			// The controller does not go through Fill, so any field not set on the next lines
			// stays empty.
			SceneControllerIntro controller = new GameObject("Scene Controller").AddComponent<SceneControllerIntro>();
			controller.sceneA = scene.sceneA.gameObject;
			controller.sceneB = scene.sceneB.gameObject;
			controller.animatedCamera = camera;
			scene.intro = Engine.Fill(new GameObject("Intro").AddComponent<Intro>());
			scene.intro.sceneA = scene.sceneA;
			scene.intro.sceneB = scene.sceneB;
			Engine.Fill(new GameObject("Transition Controller").AddComponent<TransitionController>());
		});
		return scene;
	}

	/// <summary>The persistent managers that later scenes expect to find.</summary>
	public static void BuildManagers()
	{
		AudioController audio = Engine.Fill(new GameObject("AudioController").AddComponent<AudioController>());
		// All four impact fields share one array of five blank clips. The jump, twist and punch
		// fields share a second array of two.
		audio.impactsWeak = audio.impactsNormal = audio.impactsStrong = audio.impactsHardest = Clips(5);
		audio.jumps = audio.twist = audio.gamblingPunch = Clips(2);
		AdsManager ads = new GameObject("AdsManager").AddComponent<AdsManager>();
		// These prefab objects never wake. AdsManager holds only their GameObjects.
		ads.prefabOfInterstitialTransition = Prefab<InterstitialTransition>().gameObject;
		ads.prefabOfRushFightInterstitial = Prefab<OfflineInterstitial>().gameObject;
		ads.prefabOfNOADSInterstitial = Prefab<NoAdsOfferPopup>().gameObject;
		RewardCoinsPopup reward = Prefab<RewardCoinsPopup>();
		reward.alignComponent = Engine.Fill(new GameObject("Align").AddComponent<AlignObjectWithTextCanvas>());
		// Passing false keeps the align object's local placement. Because CopyHierarchy copies
		// children, every copy of the popup carries its own align object.
		reward.alignComponent.transform.SetParent(reward.transform, false);
		ads.prefabOfRewardPopup = reward.gameObject;
		new GameObject("BillingManager").AddComponent<BillingManager>().purchasingProcessPopupPrefab = Prefab<PurchasingProcessPopup>().gameObject;
		new GameObject("Services Manager").AddComponent<ServicesManager>();
		new GameObject("Everyplay Manager").AddComponent<EveryplayManager>();
		new GameObject("Notifications Manager").AddComponent<NotificationsManager>();
	}

	/// <summary>A prefab asset holding the component, its missing art filled with placeholders.</summary>
	public static T Prefab<T>(string _name = null) where T : Component
	{
		// The name defaults to the type name; for example, Prefab<RewardCoinsPopup>() names the
		// asset RewardCoinsPopup. Fill then fills the empty engine-type fields of the new
		// component.
		return Engine.Fill(Engine.Prefab(_name ?? typeof(T).Name).AddComponent<T>());
	}

	/// <summary>
	/// For example, Clips(2) gives two separate blank clips, each of length zero.
	/// </summary>
	static AudioClip[] Clips(int _count)
	{
		AudioClip[] clips = new AudioClip[_count];
		for (int i = 0; i < _count; i++) clips[i] = new AudioClip();
		return clips;
	}
}
