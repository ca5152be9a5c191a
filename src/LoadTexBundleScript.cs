/*
 * Applies a named texture from the shared bundle to this renderer's shared material and records
 * each distinct texture in a static list. An instance with an empty texName instead mirrors that
 * list into arr every frame.
 */
using UnityEngine;

public class LoadTexBundleScript : MonoBehaviour {

    static public Texture2D[] assArr = null;
    static public int i = 0;

    public Texture2D[] arr;

    public string texName = string.Empty;

    void Start() {

        // Allocated before the early returns, so mirror instances also get an array. When full it
        // doubles, for example from 20 to 40 slots.
        if (assArr == null) assArr = new Texture2D[20];

        if (BundleManager.singleton == null) return;
        if (BundleManager.singleton.TexBundle == null) return;

        if (texName == string.Empty) return;

        AssetBundle bundle = BundleManager.singleton.TexBundle;
        Texture2D t = bundle.Load(texName) as Texture2D;
        renderer.sharedMaterial.mainTexture = t;

        bool notNew = false;
        for (int j = 0; j < i; j++) {
            if (assArr[j] == t) {
                notNew = true;                
            }
        }

        if (notNew) return;
        if (i == assArr.Length) System.Array.Resize(ref assArr, i * 2);
        assArr[i] = t;
        i++;

    }

    void Update() {
        if (texName != string.Empty) return;
        arr = new Texture2D[assArr.Length];
        for (int j = 0; j < arr.Length; j++) {
            arr[j] = assArr[j];
        }
    }

}
