/*
 * Declares two xinroiban callbacks. donexinroiban carries full turn, card, penalty and middle-ball
 * state, while donexinroiban2 keeps only ac, dec, tienthang, tablestatus, uid, upos, ustatus, the
 * event list and two flags. Both take gameplaysources.EventGame lists rather than EventCardGame.
 */
using GameApp;
using System;

namespace socketplugin
{
    public interface xinroibancloseListener
    {
        void donexinroiban(int[] ac, int dec, int turnnum, int tablestatus, int curturn, int nextturn, byte cardOpenEndTurn, byte cardCloseEndTurn, byte cardOpenStartTurn, byte cardOpenExist, byte[] dataCardOpenEndTurn, byte[] dataCardCloseEndTurn, byte[] dataCardOpenStartTurn, byte[] dataCardOpenExist, byte[] listplayer, byte[] listpenalty, Boolean[] nhbihplayer, byte cardpointer, int ballinupmiddle, int ballindownmiddle, long tienthang, int uid, int upos, int ustatus, System.Collections.Generic.List<gameplaysources.EventGame> lsteventgame, Boolean hasshoted, Boolean iscueball1pos);
        void donexinroiban2(int[] ac, int dec, long tienthang, int tablestatus, int uid, int upos, int ustatus, System.Collections.Generic.List<gameplaysources.EventGame> lsteventgame, Boolean hasshoted, Boolean iscueball1pos);
    }
}
