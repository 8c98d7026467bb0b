/*
 * Forwards game events to a single guiListener set through callsetGuiListener. Each call method
 * checks for a listener and passes its arguments straight through; with no listener set, calls are
 * dropped without error.
 */
using gameplaysources;

namespace gameplaysources
{
    public class CallGUI
    {
        /// <summary>
        /// Null until callsetGuiListener runs; every forwarding method checks it first.
        /// </summary>
        private guiListener gui;

        public void callshowball(int ball)
        {
            if (this.gui != null)
            {
                this.gui.xulyshowball(ball);
            }
        }

        public void callmyball(int ball)
        {
            if (this.gui != null)
            {
                this.gui.xulymyball(ball);
            }
        }

        public void calleventgame()
        {
            if (this.gui != null)
            {
                this.gui.xulyeventgame();
            }
        }

        public void callseo(int upos)
        {
           
            if (this.gui != null)
            {
                this.gui.seo(upos);
            }
        }


        public void callxulykethucvandau()
        {
            if (this.gui != null)
            {
                this.gui.xulyketthucvandau();
            }
        }

        public void callxulythua(int pos){
            
        }

        public void callxulyroiban(int pos)
        {
            if (this.gui != null)
            {
                this.gui.xinroiban(pos);
            }
        }
        public void callbatdauxepbong()
        {
            if (this.gui != null)
            {
                this.gui.xulybatdauxepbong();
            }
        }

        public void callnewgame()
        {
            if (this.gui != null)
            {
                this.gui.xulychuyenvandaumoi();
            }
        }
        /// <summary>
        /// The arrays are passed by reference, so changes the listener makes to them are seen by
        /// the caller.
        /// </summary>
        public void callhabai(int soluong, int[] dsquanbai, int[] dssohuuquanbai)
        {
            if (this.gui != null)
            {
                this.gui.habai(soluong, dsquanbai, dssohuuquanbai);
                for (int i = 0; i < soluong; i++)
                {
                }
            }
        }

        public void callguibai(int soluong, int[] dsquanbai, int[] dssohuuquanbai)
        {
            if (this.gui != null)
            {
                this.gui.guibai(soluong, dsquanbai, dssohuuquanbai);
            }
        }

        public void callbocbai(int soluong, int[] dsquanbai, int[] dssohuuquanbai)
        {
            if (this.gui != null)
            {
                this.gui.bocbai(soluong, dsquanbai, dssohuuquanbai);
            }
        }
        public void callbobaibocdaco(int soluong, int[] dsquanbai)
        {
            if (this.gui != null)
            {
                this.gui.bobaibocdaco(soluong, dsquanbai);
            }
        }

        /// <summary>
        /// Replaces any earlier listener; passing null stops all forwarding.
        /// </summary>
        public void callsetGuiListener(guiListener g)
        {
            this.gui = g;
        }
    }
}
