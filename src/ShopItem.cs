/// <summary>
/// Unity component that only holds public references to two UISprites, a UILabel and a GameObject,
/// with no logic.
/// </summary>
public class ShopItem : UnityEngine.MonoBehaviour
{
    public UISprite icon;
    public UISprite unlcok;
    public UILabel zuanshi;
    public UnityEngine.GameObject zuanshiObj;
}
