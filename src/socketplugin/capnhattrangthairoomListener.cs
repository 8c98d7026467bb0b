/*
 * Declares two per-table callbacks: one for a waiting flag, one for an online count held as a
 * byte.
 */
namespace socketplugin
{
    public interface capnhattrangthairoomListener
    {
        void capnhattrangthaiban(int tableid, bool iswait);

        void capnhatsoluongonline(int tableid, byte soluong);
    }



}
