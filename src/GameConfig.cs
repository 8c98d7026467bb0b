/*
 * Holds shared static values: the web service base path, a page link, two string keys and an
 * invite dialog time.
 */
using UnityEngine;

public class GameConfig {
    public static string pathAPI = "http://api.gameserver.example:8186/WSMobile/webresources/";
    public const string FanpageFB = "https://www.facebook.com/examplegamepage/";
    public const string TutorialBida = "TutorialStatus";
    public const string FriendLoad = "FriendLoad";
    public const int TimeDialogInvite = 10;
}
