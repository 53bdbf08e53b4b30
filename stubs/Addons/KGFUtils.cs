// Stand-in for KGFUtils.Settings: the namespace only (Bonuses.cs and LevelInfo.cs name it; nothing in it is called).
namespace KGFUtils.Settings
{
    public static class KGFSettings { }
}
