/// <summary>
/// 提示文字颜色
/// </summary>
public enum ColorType
{
    White,
}
