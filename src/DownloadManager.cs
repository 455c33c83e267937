/// <summary>
/// 下载管理器
/// </summary>
public class DownloadManager
{
}
