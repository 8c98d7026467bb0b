/*
 * Declares one callback receiving the user list as one string, not a collection.
 */
using System;

namespace socketplugin
{
    public interface danhsachnguoichoingoaiphongchoListener
    {
        void donelaydanhsach(String liuser);
    }
}
