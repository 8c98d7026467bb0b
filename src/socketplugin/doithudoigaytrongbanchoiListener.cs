/*
 * Declares one callback passing a user id and a stick id.
 */
namespace socketplugin
{
    public interface doithudoigaytrongbanchoiListener
    {
        void donedoigay(int userid, int idstick);
    }
}
