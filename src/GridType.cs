/*
 * Declares a purchase callback delegate, cannon states with alias names, and collider kinds.
 */
using UnityEngine;

public delegate void BuyOk();
[SerializeField]
/// 炮状态
public enum CannonState
{
    UnLock = 1,
    Viodeo,
    CanLock,
    CantLock,
    /// <summary>
    /// Aliases reuse values: Install is 1, Diamandbuy is 3.
    /// </summary>
    Install = UnLock,
    Video = Viodeo,
    Diamandbuy = CanLock,
    OpenButNotBuy = CantLock,
}
public enum ColliderType
{
    PuTong = 0,
    BoLi,
    Boom,
    Exploder,
    Jerrican
}
