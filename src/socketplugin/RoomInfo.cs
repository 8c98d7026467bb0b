namespace socketplugin
{
    /// <summary>
    /// Codes of a room status update (command 54): a table went on or off line, or its player
    /// count changed.
    /// </summary>
    public static class RoomInfo
    {
        public const byte UPDATEONOFFLINE = 1;
        public const byte UPDATESOLUONG = 2;
    }
}
