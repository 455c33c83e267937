/*
 * Declares form IDs, with Undefined as 0, and a variadic message-box callback type.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public enum UIFormId
{
    Undefined = 0,
    MenuForm = 1,
    ShopForm = 2,
    RankingForm = 3,
    SettlementForm = 4,
}

public delegate void MessageBoxCallback(params object[] args);
