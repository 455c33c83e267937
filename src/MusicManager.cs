/// <summary>
/// Music switch and volumes, set from the saved settings.
/// </summary>
public class MusicManager : Singleton<MusicManager>
{
    public bool isPlayMusic;
    public float BgVolume;
    public float EffectVolume;
}
