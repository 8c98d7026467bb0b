namespace AssemblyCSharp{
    /// <summary>
    /// Kind of pool game a ball set is racked for.
    /// </summary>
    public enum gameType{
        GAME_8BALL
    }
}
