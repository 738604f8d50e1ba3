/// <summary>
/// The steps of a scene change effect, called by SceneLoaderThread.
/// </summary>
public interface ISceneLoadEvent
{
    void LoadFirst();
    void LoadStart();
    bool LoadEffectIn();
    bool LoadEffectOut();
    bool LoadEffectIdle();
    void LoadEnd();
}
