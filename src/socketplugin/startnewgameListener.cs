/*
 * Declares one parameterless callback named doneendgame, carrying no data.
 */
namespace socketplugin
{
    public interface startnewgameListener
    {
        void doneendgame();
    }
}
