/// <summary>
/// Sent to the Android side as its int value.
/// </summary>
public enum AdvertType
{
    OpenScreen,
    ExcitationVideo,
    TableScreen,
    Banner,
}
