/*
 * Declares one callback passing two floats, v1 and v2.
 */
namespace socketplugin
{
    public interface hitpointListener
    {
        void donehitpoint(float v1, float v2);
    }
}
