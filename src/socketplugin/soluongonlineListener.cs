/*
 * Declares one callback receiving counts as an int array whose length the signature does not fix.
 */
namespace socketplugin
{
    public interface soluongonlineListener
    {
        void donesoluongonline(int[] soluong);
    }
}
