using System;
using System.Collections.Generic;

/// <summary>
/// The cloud config file: its rows under "configs".
/// </summary>
[Serializable]
public class CloudConfigList
{
    public List<CloudConfig> configs;
}
