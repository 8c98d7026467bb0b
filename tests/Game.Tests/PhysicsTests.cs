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
