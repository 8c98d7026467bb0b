/*
 * Declares a done callback and an exception callback, each taking one message string.
 */
using System;

namespace socketplugin
{
    public interface huydoithuongListener
    {
        void donehuydoithuong(String message);

        void exceptionhuydoithuong(String message);
    }
}
