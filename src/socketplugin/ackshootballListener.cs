namespace socketplugin
{
    /// <summary>
    /// The server acknowledged a shot command.
    /// </summary>
    public interface ackshootballListener
    {
        void doneackshootball();
    }
}
