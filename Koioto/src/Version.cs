namespace Koioto
{
    /// <summary>
    /// Version strings of the game and the libraries it runs on, shown in the log and while songs load.
    /// </summary>
    public static class Version
    {
        public const string Koioto = "1.0.0";
        public const string Amaoto = "1.0.0";
        public const string DxLib = "3.24b";
    }
}
