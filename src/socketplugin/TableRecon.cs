namespace socketplugin
{
    /// <summary>
    /// Sub-cases of a reconnect into a running billiards game.
    /// </summary>
    public static class TableRecon
    {
        // recon case 1: during a shot
        public const int RECON_SHOOT_VEBONG = 1;
        // recon 2
        public const int RECON_GAME_NUM = 2;
    }
}
