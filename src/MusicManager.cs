/// <summary>
/// Music switch and volumes, set from the saved settings.
/// </summary>
public class MusicManager : Singleton<MusicManager>
{
    public bool isPlayeMusic;
    public float BgVolume;
    public float EffectVolmue;
}
