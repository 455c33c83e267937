using System;

/// <summary>
/// Ad views still needed to unlock the item with this id.
/// </summary>
[Serializable]
public class VideoData
{
    public int id;
    public int playCount;
}
