/*
 * Builds the Vietnamese on-screen texts for a match. Every static method lowercases language and
 * returns its text only for "vni"; any other language gets an empty string, and a null language
 * throws at ToLower. hienthiluat is the main method. It first decides whether the text addresses
 * the viewing seat or names another player, then picks by the action code ac, and for fouls by the
 * reason code dec. It appends a turn hint unless the table is in Table.CLOSE_FINISH_GAME. The
 * other methods return fixed texts, some with a name or a stake amount inserted, and the class
 * keeps no state.
 */
using socketplugin;
using System;

namespace gameplaysources
{
    public class LanguageGameplay
    {
        public LanguageGameplay()
        {
        }
        /// <summary>
        /// pos is the viewing seat, preturn the seat that just played and curturn the seat to play
        /// next. ac 0 is a result, 2 a foul with reason dec, 3 a turn pass, 4 a loss and 6 a cue
        /// timeout; 1 and any other value give empty text. playerstatus is only read when another
        /// seat's result is shown.
        /// </summary>
        public static string hienthiluat(string language, string name, int preturn, int curturn, int pos, int ac, int dec, int tablestatus, int playerstatus)
        {
            if (language.ToLower().Equals("vni"))
            {
                // When the viewer is the seat that just played, the texts are worded in the second
                // person and carry no name.
                if (preturn == pos)
                {
                    // For the shooter, ac 0 is the win text.
                    if (ac == 0)
                    {
                        return "Bạn Thắng";
                    }
                    else if (ac == 1)
                    {
                        return string.Empty;
                    }
                    else if (ac == 2)
                    {
                        // Reason texts are appended to this prefix. This switch has no default, so
                        // an unlisted dec returns the bare prefix rather than an empty string.
                        string ngonngu = "Bạn bị";
                        switch (dec)
                        {
                            // Several codes share one text: 14, 15 and 16 match 2 to 6 and 23, and
                            // 29 matches 30. Changing one of these texts means changing its twins
                            // in both switches.
                            case 7:
                                ngonngu += " Sẹo: Bi cái vào lỗ!";
                                break;
                            case 8:
                                ngonngu += " Sẹo: Không có bi chạm băng!";
                                break;
                            case 14:
                            case 15:
                            case 16:
                                ngonngu += " Sẹo: Bi không có trong bài!";
                                break;
                            case 24:
                                ngonngu += " Sẹo: Chưa chống móm, Bi 14 vào lỗ trước!";
                                break;
                            case 45:
                                ngonngu += " Sẹo: Bi 14 vào lỗ khi chưa chống móm!";
                                break;
                            case 25:
                                ngonngu += " Sẹo: Chưa chống móm, Bi 15 vào lỗ trước!";
                                break;
                            case 54:
                                ngonngu += " Sẹo: Bi 15 vào lỗ khi chưa chống móm!";
                                break;
                            case 29:
                                ngonngu += " Sẹo: Bi 14,15 chỉ đánh vào lỗ 10!";
                                break;
                            case 26:
                                ngonngu += " Sẹo: Chưa chống móm, Bi 14,15 vào lỗ trước!";
                                break;
                            case 46:
                                ngonngu += " Sẹo: Bi 14,15 vào lỗ khi chưa chống móm!";
                                break;
                            case 30:
                                ngonngu += " Sẹo: Bi 14,15 chỉ đánh vào lỗ 10!";
                                break;
                            case 2:
                            case 3:
                            case 4:
                            case 23:
                            case 5:
                            case 6:
                                ngonngu += " Sẹo: Bi không có trong bài!";
                                break;
                            case 9:
                                ngonngu += " Sẹo: Bi cái không chạm bóng!";
                                break;
                            case 10:
                                ngonngu += " Sẹo: Hết thời gian!";
                                break;
                            case 11:
                                ngonngu += " Sẹo: Xin rời bàn!";
                                break;
                            case 12:
                                // Code 12 appends the same leave text as 11 but without the Sẹo
                                // label.
                                ngonngu += " : Xin rời bàn!";
                                break;
                        }
                        return ngonngu;
                    }
                    else if (ac == 3)
                    {
                        return "Chuyển lượt: cả làng gửi bài!";
                    }
                    else if (ac == 4)
                    {
                        return "Bạn thua: Vượt quá số Sẹo!";
                    }
                    else if (ac == 6)
                    {
                        return "Bạn bị Sẹo: Hết thời gian đi Cơ!";
                    }
                    // For the shooter, ac 1, 5 and any value not handled above give no text.
                    return string.Empty;
                }
                else
                {
                    if (ac == 0)
                    {
                        // Other seats get the loss text only while playerstatus equals
                        // PosonTableInfo.HAS_USER_PLAYING; seats in any other state see nothing.
                        if(playerstatus == PosonTableInfo.HAS_USER_PLAYING) return "Bạn Thua";
                        else return string.Empty;
                    }
                    else if (ac == 1)
                    {
                        return string.Empty;
                    }
                    else if (ac == 2)
                    {
                        // Starts from the other player's name. Concatenating with string.Empty
                        // turns a null name into an empty start instead of throwing.
                        string ngonngu = string.Empty + name;
                        switch (dec)
                        {
                            case 7:
                                ngonngu += " Sẹo: Bi cái vào lỗ!";
                                break;
                            case 8:
                                ngonngu += " Sẹo: Không có bi chạm băng!";
                                break;
                            case 14:
                            case 15:
                            case 16:
                                ngonngu += " Sẹo: Bi không có trong bài!";
                                break;
                            case 24:
                                ngonngu += " Sẹo: Chưa chống móm, Bi 14 vào lỗ trước!";
                                break;
                            case 45:
                                ngonngu += " Sẹo: Bi 14 vào lỗ khi chưa chống móm!";
                                break;
                            case 25:
                                ngonngu += " Sẹo: Chưa chống móm, Bi 15 vào lỗ trước!";
                                break;
                            case 54:
                                ngonngu += " Sẹo: Bi 15 vào lỗ khi chưa chống móm!";
                                break;
                            case 29:
                                ngonngu += " Sẹo: Bi 14,15 chỉ đánh vào lỗ 10!";
                                break;
                            case 26:
                                ngonngu += " Sẹo: Chưa chống móm, Bi 14,15 vào lỗ trước!";
                                break;
                            case 46:
                                ngonngu += " Sẹo: Bi 14,15 vào lỗ khi chưa chống móm!";
                                break;
                            case 30:
                                ngonngu += " Sẹo: Bi 14,15 chỉ đánh vào lỗ 10!";
                                break;
                            case 2:
                            case 3:
                            case 4:
                            case 23:
                            case 5:
                            case 6:
                                ngonngu += " Sẹo: Bi không có trong bài!";
                                break;
                            case 9:
                                ngonngu += " Sẹo: Bi cái không chạm bóng!";
                                break;
                            case 10:
                                ngonngu += " Sẹo: Hết thời gian!";
                                break;
                            case 11:
                                ngonngu += " Sẹo: Xin rời bàn!";
                                break;
                            case 12:
                                ngonngu += " : Xin rời bàn!";
                                break;
                            // Unlike the shooter branch, an unlisted dec clears the text here. The
                            // result is then empty, or only the turn hint when the viewer plays
                            // next.
                            default:
                                ngonngu = string.Empty;
                                break;
                        }
                        // Example: name "P", dec 9, curturn equal to pos and the table still open
                        // gives "P Sẹo: Bi cái không chạm bóng! Tới lượt Bạn.". With
                        // CLOSE_FINISH_GAME the hint is left off.
                        if (tablestatus != Table.CLOSE_FINISH_GAME && curturn == pos)
                        {
                            ngonngu += " Tới lượt Bạn.";
                        }
                        return ngonngu;
                    }
                    else if (ac == 3)
                    {
                        // ac 3 tells the next shooter it is their turn and gives everyone else the
                        // pass notice.
                        if (curturn == pos)
                        {
                            return "Tới lượt Bạn đi Cơ.";
                        }
                        else
                        {
                            return "Chuyển lượt: cả làng gửi bài!";
                        }
                    }
                    else if(ac == 4)
                    {
                        // ac 4 and ac 6 follow one pattern: name plus outcome, then either a turn
                        // hint for the next shooter or a pass notice for the others. Both tails
                        // are dropped once the table is in CLOSE_FINISH_GAME.
                        if (curturn == pos)
                        {
                            if (tablestatus != Table.CLOSE_FINISH_GAME) return name + " Thua. Tới lượt Bạn đi Cơ.";
                            else return name + " Thua.";
                        }
                        else
                        {
                            if (tablestatus != Table.CLOSE_FINISH_GAME) return name + " Thua. Chuyển lượt, cả làng gửi bài!";
                            else return name + " Thua.";
                        }
                    }
                    else if (ac == 6)
                    {
                        if (curturn == pos)
                        {
                            if (tablestatus != Table.CLOSE_FINISH_GAME) return name + " Sẹo hết thời gian. Tới lượt Bạn đi Cơ.";
                            else return name + " Sẹo hết thời gian.";
                        }
                        else
                        {
                            if (tablestatus != Table.CLOSE_FINISH_GAME) return name + " Sẹo hết thời gian. Chuyển lượt, cả làng gửi bài!";
                            else return name + " Sẹo hết thời gian.";
                        }
                    }
                    return string.Empty;
                }
            }
            return string.Empty;
        }
        /// <summary>
        /// name is inserted as given; a null name leaves only the suffix text.
        /// </summary>
        public static string nguoibocuoc(string language, string name)
        {
            if (language.ToLower().Equals("vni"))
            {
                return name + " rời bàn!";
            }
            return string.Empty;
        }
        public static string nguoimom(String language)
        {
            if (language.ToLower().Equals("vni"))
            {
                return "Bạn Móm - do chưa hạ được lá!";
            }
            return string.Empty;
        }
        public static string nguoithua(String language)
        {
            if (language.ToLower().Equals("vni"))
            {
                return "Bạn Thua!";
            }
            return string.Empty;
        }
        public static string nguoithangcuoc(String language)
        {
            if (language.ToLower().Equals("vni"))
            {
                return "Bạn Thắng!";
            }
            return string.Empty;
        }
        /// <summary>
        /// muccuoclo 0 selects per-card counting at cuocla each. Any other value, negative
        /// included, shows cuocla times muccuoclo. For example, cuocla 500 and muccuoclo 10 gives
        /// toShortString(5000). cuocla is long, so the product is computed in long arithmetic.
        /// </summary>
        public static string chedochoi(string language, int muccuoclo, long cuocla)
        {
            if (language.ToLower().Equals("vni"))
            {
                if (muccuoclo == 0)
                {
                    return "Chế độ: Đếm Lá, 1 lá = " + Provider.toShortString(cuocla) + " Xu";
                }
                else
                {
                    return "Chế độ: Lỗ 10 X " + Provider.toShortString(cuocla*muccuoclo) + " Xu, bi 14,15 chỉ ăn lỗ 10";
                }
            }
            return string.Empty;
        }
        public static string nguoichoidanhluotdau(string language, string name)
        {
            if (language.ToLower().Equals("vni"))
            {
                return name + " đánh lượt đầu !";
            }
            return string.Empty;
        }
        public static string trandaudabatdauvuilongcho(string language)
        {
            if (language.ToLower().Equals("vni"))
            {
                return "Trận đấu đã bắt đầu, vui lòng chờ!";
            }
            return string.Empty;
        }
        public static string vuilongchoxinroiban(string language)
        {
            if (language.ToLower().Equals("vni"))
            {
                return "Đang xử lý rời bàn, vui lòng chờ!";
            }
            return string.Empty;
        }
        public static string vuilongchodoithu(string language)
        {
            if (language.ToLower().Equals("vni"))
            {
                return "Vui lòng chờ đối thủ!";
            }
            return string.Empty;
        }
        public static string ketnoitoiserverbicham(string language)
        {
            if (language.ToLower().Equals("vni"))
            {
                return "Kết nối tới Máy chủ đang bị chậm!";
            }
            return string.Empty;
        }
        public static string xulykethucvandau(string language)
        {
            if (language.ToLower().Equals("vni"))
            {
                return "Vui lòng chờ Đang xử lý kết thúc ván đấu!";
            }
            return string.Empty;
        }
    }
}
