/*
 * Declares done and exception pairs for quayluckybox and mualuotquay, the first passing a float
 * and an int, plus donerewardcue carrying a stick id.
 */
using System;

namespace socketplugin
{
    public interface luckyboxListener
    {
        void donequayluckybox(float gocquay, int vitrinhanduoc);

        void exceptionquayluckybox(String message);


        void donemualuotquay();

        void exceptionmualuotquay(String message);

        void donerewardcue(int idstick);
    }
}
