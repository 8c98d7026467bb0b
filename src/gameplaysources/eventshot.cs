/*
 * Wraps one game event as a tagged value: the type byte tells which of three payloads is set. Each
 * constructor builds exactly one of shot, rule or etimeline from its arguments and leaves the
 * other two null. Readers must branch on type before they read a payload field.
 */
using AssemblyCSharp;
using socketplugin;
using System.Collections.Generic;

namespace gameplaysources
{
    public class EventShot
    {
        public static byte SHOT_7 = 1;
        public static byte RULE_8 = 2;
        public static byte ENDTIMELINE_9 = 3;
        /// <summary>
        /// Holds SHOT_7, RULE_8 or ENDTIMELINE_9. The constructors store whatever value they are
        /// given and never check it against the payload they build, so a caller must pass the
        /// constant that matches the constructor it uses.
        /// </summary>
        public byte type;
        public Shot shot;
        public Rule rule;
        public EndtimeLine etimeline;
        /// <summary>
        /// Stroke form: only shot is filled, from the hit point, power, cue position, angle and
        /// turn counters.
        /// </summary>
        public EventShot(byte type, double hitx, double hity, double power, double cuex, double cuey, double alpharecv, int hitnum, int turnnum, int delaytime)
        {
            this.type = type;
            this.shot = new Shot(hitx, hity, power, cuex, cuey, alpharecv, hitnum, turnnum, delaytime);
        }
        /// <summary>
        /// Rule form passes every argument to Rule in the same order, including the ball, penalty
        /// and card arrays and lsteventgame. A parameter reordered in Rule has to be reordered here
        /// as well.
        /// </summary>
        public EventShot(byte type, int[] ac, int dec, bool iscueball1pos, bool cueballinhole, int cueballpenaltyposx, int cueballpenaltyposy, int numballpenaltypos, int[] ballinhole, int[] ballpenaltyposx, int[] ballpenaltyposy, int h, int tn, int curturn, int nextturn, byte cardOpenEndTurn, byte cardCloseEndTurn, byte cardOpenStartTurn, byte cardOpenExist, byte[] dataCardOpenEndTurn, byte[] dataCardCloseEndTurn, byte[] dataCardOpenStartTurn, byte[] dataCardOpenExist, byte[] listplayer, byte[] listpenalty, bool[] nhbihplayer, byte cardpointer, int ballinupmiddle, int ballindownmiddle, long tienthang, int ranint, int tablestatus, List<EventGame> lsteventgame, byte[] sortball, int delaytime, double timereceive)
        {
            this.type = type;
            this.rule = new Rule(ac, dec, iscueball1pos, cueballinhole, cueballpenaltyposx, cueballpenaltyposy, numballpenaltypos, ballinhole, ballpenaltyposx, ballpenaltyposy, h, tn, curturn, nextturn, cardOpenEndTurn, cardCloseEndTurn, cardOpenStartTurn, cardOpenExist, dataCardOpenEndTurn, dataCardCloseEndTurn, dataCardOpenStartTurn, dataCardOpenExist, listplayer, listpenalty, nhbihplayer, cardpointer, ballinupmiddle, ballindownmiddle, tienthang, ranint, tablestatus, lsteventgame, sortball, delaytime, timereceive);
        }
        /// <summary>
        /// End-of-turn form takes no ball positions and no sortball. It takes turnnum where the
        /// rule form takes h and tn, and passes the rest through to EndtimeLine in order.
        /// </summary>
        public EventShot(byte type, int[] ac, int dec, int turnnum, int curturn, int nextturn, byte cardOpenEndTurn, byte cardCloseEndTurn, byte cardOpenStartTurn, byte cardOpenExist, byte[] dataCardOpenEndTurn, byte[] dataCardCloseEndTurn, byte[] dataCardOpenStartTurn, byte[] dataCardOpenExist, byte[] listplayer, byte[] listpenalty, bool[] nhbihplayer, byte cardpointer, int ballinupmiddle, int ballindownmiddle, long tienthang, int tablestatus, List<EventGame> lstevent, int delaytime, double timereceive)
        {
            this.type = type;
            this.etimeline = new EndtimeLine(ac, dec, turnnum, curturn, nextturn, cardOpenEndTurn, cardCloseEndTurn, cardOpenStartTurn, cardOpenExist, dataCardOpenEndTurn, dataCardCloseEndTurn, dataCardOpenStartTurn, dataCardOpenExist, listplayer, listpenalty, nhbihplayer, cardpointer, ballinupmiddle, ballindownmiddle, tienthang, tablestatus, lstevent, delaytime, timereceive);
        }
    }
}
