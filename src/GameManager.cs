using UnityEngine;

/// <summary>
/// The game's lasting managers, reached through Instance.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static GameManager Instance;

    public SoundLoaderManager SoundLoader
    {
        get
        {
            return GetComponent<SoundLoaderManager>();
        }
    }

    private void Awake()
    {
        Instance = this;
    }
}
