/*
 * Declares done callbacks for doimatkhau and doiemail and one shared exception callback, each
 * taking a message string.
 */
using System;

namespace socketplugin
{
    public interface settingListener
    {
        void donedoimatkhau(String message);

        void donedoiemail(String message);

        void exceptionsetting(String message);
    }
}
