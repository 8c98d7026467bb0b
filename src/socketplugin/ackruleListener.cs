namespace socketplugin
{
    /// <summary>
    /// The server acknowledged a rule command.
    /// </summary>
    public interface ackruleListener
    {
        void doneackrule();
    }
}
