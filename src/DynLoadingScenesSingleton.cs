/*
 * Shares scene names and the play type across scenes through a lazily created singleton.
 * StartDynLoadScenes requests the loading scene, which reads NextScenes, then tells GameManager to
 * start.
 */
using UnityEngine;

public class DynLoadingScenesSingleton {
    #region Singleton
    private class GetDynLoadingSingleton {
        internal static readonly DynLoadingScenesSingleton ins = new DynLoadingScenesSingleton();
    }

    private DynLoadingScenesSingleton() {

    }

    public static DynLoadingScenesSingleton Instance {
        get{
            return GetDynLoadingSingleton.ins;
        }
    }
    #endregion

    public string PreScenes;
    public string NextScenes;

    public eMatchLevelPlayType PlayType;

    public void StartDynLoadScenes() {
        Application.LoadLevel("DynLoadingScenes");
        GameManager.Instance.RealStartGame();
    }
}
