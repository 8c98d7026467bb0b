using System;

namespace socketplugin
{
    /// <summary>
    /// Adding and removing friends.
    /// </summary>
    public interface banbeListener
    {
        void doneketban(String message);

        void donehuyketban(String message);

        void exceptionbanbe(String message);
    }
}
