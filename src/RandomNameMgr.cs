/// <summary>
/// Names and flags for the leaderboard bots.
/// </summary>
public class RandomNameMgr : Singleton<RandomNameMgr>
{
    private static readonly string[] names = { "Jack", "Lily", "Tom", "Anna", "Leo", "Mia", "Ivan", "Yuki", "Omar", "Sofia" };

    public string RandomName()
    {
        return names[UnityEngine.Random.Range(0, names.Length)];
    }

    /// <summary>
    /// A flag sprite in the form "qizhi_NN", as the player's own row uses.
    /// </summary>
    public string RandomCountry()
    {
        return string.Format("qizhi_{0:00}", UnityEngine.Random.Range(1, 21));
    }
}
