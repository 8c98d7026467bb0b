/*
 * Declares one callback passing a turn number, x and y double arrays, an int array and an int.
 */
namespace socketplugin
{
    public interface chinhbongListener
    {
        void donechinhbong(int messengerturnnum, double[] chinhposx, double[] chinhposy, int[] chinhingame, int sraint);
    }
}
