using System.Linq;
using AssemblyCSharp;
using Xunit;

// The billiards physics, driven the way ClientMoveBall and PhysicCore drive it: rack with
// myProgram.Init(newpos, newarc, false, …), resetballinformation, PlayShot, then proceed_dt with
// the fixed 0.0135 s step until it reports that nothing moves.
public class PhysicsTests
{
    // Racks, breaks straight up the table and steps until the table is still. Returns the frame
    // count (PhysicCore's balllog holds 1000 frames) and the balls.
    static (int frames, BallsType balls, myVec[] racked) Break()
    {
        int[] newpos = Enumerable.Range(0, 16).ToArray();
        myProgram.Init(newpos, new double[31], false, null, null, null);
        myProgram.resetballinformation();
        BallsType balls = myProgram.balls;
        myVec[] racked = balls.ball.Select(b => new myVec(b.r.x, b.r.y, b.r.z)).ToArray();
        myProgram.PlayShot(0.0, -1.0, 0.0, 0.8, 0.0, 0.0);
        int frames = 0;
        while (myProgram.proceed_dt(balls, myProgram.walls, myProgram.outwalls, 0.0135) == 1 && frames < 5000)
            frames++;
        return (frames, balls, racked);
    }

    static double[] Positions(BallsType balls)
    {
        return balls.ball.SelectMany(b => new[] { b.r.x, b.r.y, b.r.z, (double)b.in_game }).ToArray();
    }

    [Fact]
    public void Break_shot_scatters_the_rack_and_settles_within_the_frame_log()
    {
        var run = Break();
        Assert.InRange(run.frames, 1, 999);
        Assert.All(run.balls.ball.Where(b => b.in_game == 1), b =>
        {
            Assert.Equal(0, vmath.vec_abs(b.v));
            Assert.Equal(0, vmath.vec_abs(b.w));
        });
        int moved = run.balls.ball.Where((b, i) => vmath.vec_abs(vmath.vec_diff(b.r, run.racked[i])) > 0.01).Count();
        Assert.True(moved >= 5, moved + " balls moved; a break scatters the rack");
    }

    // The cue ball alone beside a side pocket, fired square at the long cushion on its side: each
    // long cushion reaches to the side pocket's mouth, so the ball comes straight back on both.
    [Fact]
    public void A_ball_beside_the_side_pocket_comes_straight_back_off_either_long_cushion()
    {
        foreach (int side in new[] { 1, -1 })
        {
            myProgram.Init(Enumerable.Range(0, 16).ToArray(), new double[31], false, null, null, null);
            myProgram.resetballinformation();
            BallsType balls = myProgram.balls;
            balls.ball[0].r = new myVec(0.2 * side, 0.075, balls.ball[0].r.z);
            myProgram.PlayShot(-side, 0.0, 0.0, 0.3, 0.0, 0.0);
            for (int frames = 0; myProgram.proceed_dt(balls, myProgram.walls, myProgram.outwalls, 0.0135) == 1 && frames < 5000; frames++) { }
            Assert.Equal(1, balls.ball[0].in_game);
            Assert.Equal(0.075, balls.ball[0].r.y, 3);
        }
    }

    [Fact]
    public void Break_shot_gives_the_same_positions_every_time()
    {
        var first = Break();
        double[] a = Positions(first.balls);
        var second = Break();
        Assert.Equal(first.frames, second.frames);
        Assert.Equal(a, Positions(second.balls));
    }
}
