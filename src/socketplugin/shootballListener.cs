namespace socketplugin
{
    /// <summary>
    /// Shot sync.
    /// </summary>
    public interface shootballListener
    {
        // Nhan tin hieu shoot bong cue
        void donesyncshootball();
    }
}
