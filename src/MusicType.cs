/// <summary>
/// 音频类型,与 Resources/Audio 下的文件同名
/// </summary>
public enum MusicType
{
    Bgm01,
    Bgm02,
    GetReward,
}
