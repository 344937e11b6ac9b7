using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The host's part the tests share: what scene files and prefabs would hold.</summary>
public static class Host
{
	public static Camera Camera()
	{
		return new GameObject("Main Camera") { tag = "MainCamera" }.AddComponent<Camera>();
	}

	/// <summary>A component on a new scene object, its missing art filled with placeholders.</summary>
	public static T Add<T>(string _name = null) where T : Component
	{
		return Engine.Fill(new GameObject(_name ?? typeof(T).Name).AddComponent<T>());
	}

	/// <summary>A prefab asset holding the component, its missing art filled with placeholders.</summary>
	public static T Prefab<T>(string _name = null) where T : Component { return LaunchScene.Prefab<T>(_name); }

	/// <summary>A scene with a main camera, the launch's persistent managers and a transition controller,
	/// plus the objects the given action adds.</summary>
	public static void Scene(System.Action _objects = null)
	{
		Engine.Build(() =>
		{
			Camera();
			LaunchScene.BuildManagers();
			Transitions();
			if (_objects != null) _objects();
		});
	}

	/// <summary>A launch: GameInit's coin storage and characters list and the managers, with the given coins.</summary>
	public static void Launch(int _coins)
	{
		Scene(() => new GameObject("Game Init").AddComponent<GameInit>());
		Engine.Frames(1);
		CoinsStorage.instance.SetCoins(_coins);
	}

	/// <summary>The components of that type on the direct children, in order.</summary>
	public static T[] Children<T>(Component _parent)
	{
		System.Collections.Generic.List<T> list = new System.Collections.Generic.List<T>();
		for (int i = 0; i < _parent.transform.childCount; i++)
		{
			T c = _parent.transform.GetChild(i).GetComponent<T>();
			if (c != null) list.Add(c);
		}
		return list.ToArray();
	}

	/// <summary>The "Scene Controller" object and a TransitionController whose effects end as the prefabs'
	/// animations do: a legacy clip of 0.3 s, the fading image for GameMode, canvas animations (ended by
	/// their animation event) for Gameplay and Gift.</summary>
	public static TransitionController Transitions(GameObject _sceneController = null)
	{
		if (_sceneController == null) new GameObject("Scene Controller");
		return Effects(Add<TransitionController>("Transition Controller"));
	}

	public static TransitionController TransitionsPrefab()
	{
		return Effects(Prefab<TransitionController>("Transition Controller"));
	}

	static TransitionController Effects(TransitionController _controller)
	{
		foreach (FieldInfo f in typeof(TransitionController).GetFields())
			if (f.Name.StartsWith("prefabOf"))
			{
				TransitionAnimated effect = Engine.Prefab(f.Name).AddComponent<TransitionAnimated>();
				effect.animatedObject = effect.gameObject.AddComponent<Animation>();
				effect.animatedObject.clip = new AnimationClip { name = "in", length = 0.3f };
				f.SetValue(_controller, effect.gameObject);
			}
		Image image = Engine.Prefab("prefabOfFadeTransition").AddComponent<Image>();
		image.color = new Color(0, 0, 0, 0);
		image.gameObject.AddComponent<TransitionFadedSprite>().fadingSpriteObject = image;
		_controller.prefabOfFadeTransition = image.gameObject;
		_controller.prefabOfCanvasLogoTransition = Prefab<CanvasLogoTransition>("prefabOfCanvasLogoTransition").gameObject;
		_controller.prefabOfGiftTransition = Prefab<SimpleCanvasTransition>("prefabOfGiftTransition").gameObject;
		return _controller;
	}

	/// <summary>Lets the running transition end (firing the canvas logo's animation event) and returns
	/// the scene that is loaded then.</summary>
	public static string Finish() { return FinishAfter(0); }
	public static string FinishAfter(float _seconds)
	{
		Engine.Seconds(_seconds + 0.5f);
		foreach (Component effect in new Component[] { Object.FindObjectOfType<CanvasLogoTransition>(), Object.FindObjectOfType<SimpleCanvasTransition>() })
			if (effect != null) effect.gameObject.SendMessage("OnFinished");
		Engine.Frames(2);
		return Application.loadedLevelName;
	}
}
