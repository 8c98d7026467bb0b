/*
 * Plain data classes with no behaviour: per-ball, per-hole and per-border records, plus two
 * containers that group balls and borders (with holes) into arrays alongside a count field.
 */
namespace AssemblyCSharp{
    /// <summary>
    /// Public fields only; apart from b, which is created with length 3, every field starts at its
    /// default until set elsewhere.
    /// </summary>
    public class BallType{
        public double m;
        public double I;
        public myVec[] b = new myVec[3];
        public double d;
        public myVec r;


        public myVec v;
        public myVec w;
        
        public int nr;
        public int in_game;

        public int in_fov;
        public int in_hole;
        public int outwall;
        public bool outwallfirstcollision;
        public bool bongbibongcaichamdautien;
        public bool bongcaidavabang;
        public int bivabang;
        public int lobivuavao;
    }
    public class HoleType{
        public myVec pos;
        public myVec aim;
        public double r;

    }

    public class BorderType{
        public int pnr;
        public myVec r1;
        public myVec r2;
        public myVec r3;

        public myVec n;
        public double mu;
        public double loss0;
        public double loss_max;
        public double loss_wspeed;
    }
    

    /// <summary>
    /// The ball array is not created here, so it stays null until assigned.
    /// </summary>
    public class BallsType{
        public int nr;
        public BallType[] ball;
        public gameType gametype;
    }
    
    /// <summary>
    /// Neither border nor hole is allocated here; both stay null until assigned.
    /// </summary>
    public class BordersType{
        public int nr;
        public BorderType[] border;
        public int holenr;
        public HoleType[] hole;
    }
}
