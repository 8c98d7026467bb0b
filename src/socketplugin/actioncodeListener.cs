namespace socketplugin
{
    /// <summary>
    /// Action code after a shot.
    /// </summary>
    public interface actioncodeListener
    {
        void doneaftershot();
    }
}
