/*
 * Keeps its object alive across scene loads and exposes the last started instance through a static
 * field holding an asset bundle slot.
 */
using UnityEngine;


public class DontdestroyScript : MonoBehaviour
{

    public static DontdestroyScript _instance;

    public AssetBundle assetBun;

    void Start()
    {
        _instance = this;

        DontDestroyOnLoad(this.gameObject);

    }
}
