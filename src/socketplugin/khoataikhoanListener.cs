/*
 * Declares one callback delivering a message string for khoataikhoan.
 */
using System;

namespace socketplugin
{
    public interface khoataikhoanListener
    {
        void donekhoataikhoan(String message);
    }
}
