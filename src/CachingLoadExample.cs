using UnityEngine;
using System.Collections;

public class CachingLoadExample : MonoBehaviour {
	public string BundleURL;
    public string AssetName;
    public int version;

    void Start() {
        StartCoroutine(DownloadAndCache());
    }
	
	
    /// <summary>
    /// Waits for the cache, throws on a download error, and instantiates either the main asset or
    /// the named one.
    /// </summary>
    IEnumerator DownloadAndCache()
    {
		// Wait for the Caching system to be ready
        while (!Caching.ready)
            yield return null;

        // Load the AssetBundle file from Cache if it exists with the same version or download and store it in the cache
        using(WWW www = WWW.LoadFromCacheOrDownload (BundleURL, version))
        {
            yield return www;
            if (www.error != null)
                throw new System.Exception("WWW download had an error:" + www.error);
            var bundle = www.assetBundle;
			// An empty AssetName selects the bundle's main asset.
			if (AssetName == string.Empty)
				Instantiate (bundle.mainAsset);
			else
				Instantiate (bundle.Load(AssetName));
						
			// Unload(false) releases the bundle but keeps objects already instantiated from it.
			bundle.Unload (false);
		} // memory is freed from the web stream (www.Dispose() gets called implicitly)
    }
}
