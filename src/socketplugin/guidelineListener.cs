/*
 * Declares one callback passing a single float named stringalpha.
 */
namespace socketplugin
{
    public interface guidelineListener
    {
        void doneguideline(float stringalpha);
    }
}
