/*
 * Carries an avatar prefab and an index across scene loads on one persistent object;
 * CharactersStore reads the index to open its sliding store at that position and then destroys the
 * object.
 */
using UnityEngine;

public class AvatarMessage : MonoBehaviour
{
    public static AvatarMessage instance;

    // Message
	public AbstractAvatar avatarPrefab;
    public int index;

    #region Initialization

    void Awake()
    {
        Singleton();
    }

    /// <summary>
    /// The first instance becomes the shared one and survives scene loads; any later one destroys
    /// its own object at once, inside AddComponent.
    /// </summary>
    void Singleton()
    {
        if(instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            DestroyImmediate(gameObject);
        }
    }

	public static void CreateMessage(AbstractAvatar _avatar, int _index)
	{
		GameObject gameObject = new GameObject("Avatar message");
		gameObject.AddComponent<AvatarMessage>();
		// A message still alive keeps its place and takes the new values.
		AvatarMessage avatarMessage = instance;
		avatarMessage.avatarPrefab = _avatar;
        avatarMessage.index = _index;
	}

    #endregion

} // AvatarMessage class
