/*
 * Holds a count and two int arrays given together to the constructor; the arrays are stored by
 * reference, not copied.
 */
namespace gameplaysources{
    public class BaiHaGiaoDien{
        public int soluong;
        public int[] dsquanbai;
        public int[] dssohuuquanbai;

        public BaiHaGiaoDien(int sl, int[] dsqb, int[] dssh){
            soluong=sl;
            dsquanbai=dsqb;
            dssohuuquanbai=dssh;
        }
    }
}
