/*
 * Callbacks a game screen implements, one for each forwarded event; most take no data or a single
 * int.
 */
namespace gameplaysources
{
    /// <summary>
    /// What the game screen does for each event CallGUI forwards.
    /// </summary>
    public interface guiListener
    {
        void xulyshowball(int ball);

        void xulymyball(int ball);

        void xulyeventgame();

        void seo(int upos);

        void xulyketthucvandau();

        void xinroiban(int pos);

        void xulybatdauxepbong();

        void xulychuyenvandaumoi();

        /// <summary>
        /// The three card events take a count and two int arrays; bobaibocdaco takes the count and
        /// only one array.
        /// </summary>
        void habai(int soluong, int[] dsquanbai, int[] dssohuuquanbai);

        void guibai(int soluong, int[] dsquanbai, int[] dssohuuquanbai);

        void bocbai(int soluong, int[] dsquanbai, int[] dssohuuquanbai);

        void bobaibocdaco(int soluong, int[] dsquanbai);
    }
}
