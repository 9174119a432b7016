/// <summary>
/// Main menu slides as GetCurrentMainPage returns them: 0 home, 1 album, 2 stickers.
/// </summary>
public static class MainPageType
{
    public const int Friend = 3;
}
