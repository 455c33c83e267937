/// <summary>
/// 资源管理器
/// </summary>
public class LocalResMgr
{
}
