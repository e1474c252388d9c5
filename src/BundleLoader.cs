/*
 * Fetches the asset bundle at url, taken from Unity's cache when the cached version matches and
 * downloaded otherwise. It then instantiates the bundle's main asset as a GameObject and unloads
 * the bundle.
 */
using UnityEngine;
using System.Collections;

public class BundleLoader : MonoBehaviour
{
    public string url;
    public int version;

    // Use this for initialization
    void Start () {
        StartCoroutine(LoadBundle());
	}
	
    public IEnumerator LoadBundle()
    {
        using (WWW www = WWW.LoadFromCacheOrDownload(url, version))
        {
            yield return www;

            AssetBundle assetBundle = www.assetBundle;
            GameObject gameObject = assetBundle.mainAsset as GameObject;

            Instantiate(gameObject);

            // Unload(false) frees the bundle's loaded data but keeps the instance just created.
            assetBundle.Unload(false);
        }
    }
}
