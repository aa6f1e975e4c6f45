/*
 * Central table of plugin message identifiers, all internal compile-time constants. It first lists
 * string keys for banner positions, ad placements, ad types, level events, per-mode ids and
 * leaderboard ids. It then lists integer message codes in MA, MP, MFB and MR blocks that start at
 * 1, 256, 768 and 1024. Because they are const, the values can serve as switch case labels, as
 * PluginMgr does with the MSLocation and level-event strings. The class holds no state and has no
 * methods.
 */
using UnityEngine;

public class PluginCode
{

	/// <summary>
	/// ma message id start
	/// </summary>
    internal const string MA_BANNER_CENTER_TOP = "0";
    /// <summary>
    /// The banner position values are kept as strings, unlike the integer codes further down.
    /// </summary>
    internal const string MA_BANNER_CENTER_BOTTOM = "1";

    /// <summary>
    /// Each MSLocation key names a screen and a moment. PluginMgr.GetMsg switches on these values
    /// and turns six of them (Home, Pause and Over, each with Before and After) into a JSON
    /// placement string. The remaining keys get an empty string from it.
    /// </summary>
    internal const string MSLocationPauseBefore = "MSLocationPauseBefore";
    internal const string MSLocationPauseAfter = "MSLocationPauseAfter";
    internal const string MSLocationPauseOver = "MSLocationPauseOver";
    internal const string MSLocationOverBefore = "MSLocationOverBefore";
    internal const string MSLocationOverAfter = "MSLocationOverAfter";
    internal const string MSLocationOverOver = "MSLocationOverOver";
    internal const string MSLocationNativeBefore = "MSLocationNativeBefore";
    internal const string MSLocationNativeAfter = "MSLocationNativeAfter";
    internal const string MSLocationNativeOver = "MSLocationNativeOver";
    internal const string MSLocationEveryBefore = "MSLocationEveryBefore";
    internal const string MSLocationEveryOver = "MSLocationEveryOver";
    internal const string MSLocationHomeBefore = "MSLocationHomeBefore";
    internal const string MSLocationHomeAfter = "MSLocationHomeAfter";

    /// <summary>
    /// Ad type keys, each value equal to its field name.
    /// </summary>
    internal const string MSTypeNull = "MSTypeNull";
    internal const string MSTypeRate = "MSTypeRate";
    internal const string MSTypeVideo = "MSTypeVideo";
    internal const string MSTypeVideoReward = "MSTypeVideoReward";
    internal const string MSTypeInterstitial = "MSTypeInterstitial";
    internal const string MSTypeNative = "MSTypeNative";

    /// <summary>
    /// Level events. PluginMgr.UmengAnalyse sends a different bridge code for each, and any other
    /// string passed there sends nothing.
    /// </summary>
    internal const string MSStartLevel = "MSStartLevel";
    internal const string MSFailLevel = "MSFailLevel";
    internal const string MSFinishLevel = "MSFinishLevel";

    /// <summary>
    /// Per-mode keys, each value equal to its field name.
    /// </summary>
    internal const string UMID_CLASSIC = "UMID_CLASSIC";
    internal const string UMID_ADVANCED = "UMID_ADVANCED";
    internal const string UMID_OCCUPY = "UMID_OCCUPY";
    internal const string UMID_LINEUP = "UMID_LINEUP";
    internal const string UMID_CATCHCUP = "UMID_CATCHCUP";

    /// <summary>
    /// Here the values differ from the field names, carrying a LEADERBOARD_ID_ prefix in place of
    /// MS_LEADERBOARD_. The value is what callers receive, because a const is compiled in by value.
    /// </summary>
    internal const string MS_LEADERBOARD_CLASSIC = "LEADERBOARD_ID_CLASSIC";
    internal const string MS_LEADERBOARD_ADVANCED = "LEADERBOARD_ID_ADVANCED";
    internal const string MS_LEADERBOARD_OCCUPY = "LEADERBOARD_ID_OCCUPY";
    internal const string MS_LEADERBOARD_LINEUP = "LEADERBOARD_ID_LINEUP";
    internal const string MS_LEADERBOARD_CATCHCUP = "LEADERBOARD_ID_CATCHCUP";

    /// <summary>
    /// The integer codes run from 1 to 18 without gaps. MA_SHOWINTERSTITIAL at the end of the block
    /// is the exception.
    /// </summary>
    internal const int MA_HIDEBANNER = 1;
    internal const int MA_SHOWBANNER = 2;
    internal const int MA_SHOWGAMEAD = 3;
    internal const int MA_SHOWVIDEO = 4;
    internal const int MA_SHOWMOREGAMES = 5;
    internal const int MA_SHOWEXIT = 6;
    internal const int MA_NATIVEICONCACHE = 7;
    internal const int MA_NATIVEICONCLICKED = 8;
    internal const int MA_SLENPUSH = 9;
    internal const int MA_ISREADY_VIDEO = 10;
    internal const int MA_CB_VIDEOSUC = 11;
    internal const int MA_SET_NATIVE = 12;
    internal const int MA_ISREADY_DEV = 13;
    internal const int MA_CLICK_DEV = 14;
    internal const int MA_ISREADY_OFFER = 15;
    internal const int MA_SHOWOFFER = 16;
    internal const int MA_CB_OFFERSUC = 17;
    internal const int MA_REGISTEREDCB = 18;
    /// <summary>
    /// It sits at 309, right after MP_ADJUST_TRACK (308) and outside the 1 to 18 run, so a code's
    /// numeric range alone does not tell which block it belongs to.
    /// </summary>
    internal const int MA_SHOWINTERSTITIAL = 309;

    /// <summary>
    /// mp message id start
    /// </summary>
    internal const int MP_GETITEMKEY = 256;
    /// <summary>
    /// MP codes start at 256, well clear of the MA run from 1 to 18.
    /// </summary>
    internal const int MP_UPLOADSCORE = 257;//also mr
    internal const int MP_UPLOADARCHIVE = 258;//also mr
    internal const int MP_MOREGAME = 259;
    internal const int MP_SHOWRANK = 260;//also mr
    internal const int MP_SHOWRATE = 261;
    internal const int MP_SHOWSHARE = 262;
    internal const int MP_FBLIKE = 263;
    internal const int MP_TWITTERFOLLOW = 264;
    internal const int MP_TWITTERSHARE = 265;
    internal const int MP_GETIEMIKEY = 266;
    internal const int MP_BUY = 267;
    internal const int MP_RESTORE = 268;
    internal const int MP_BUY_SUC = 269;
    internal const int MP_BUY_FAIL = 270;
    internal const int MP_RESTORE_SUC = 271;
    internal const int MP_REMOVEADS = 272;
    internal const int MP_ISREMOVEADS = 273;
    internal const int MP_VIBRATE = 274;//also mr
    internal const int MP_CLIPBOARD = 275;
    internal const int MP_EVENTCOUNT = 276;
    internal const int MP_GETSHARELINK = 277;
    internal const int MP_GETISCHINESEUSER = 278;
    internal const int MP_ADD_LOCALNOTICE = 279;
    internal const int MP_REMOVE_LOCALNOTICE = 280;
    internal const int MP_ISOPENMENURATE = 281;
    //for ms
    internal const int MP_GETUSERNAME = 288;
    /// <summary>
    /// After MP_ISOPENMENURATE (281) the numbering jumps to 288, and no constant here takes 282 to
    /// 287.
    /// </summary>
    internal const int MP_GETLEADERSCORE = 289;
    internal const int MP_SHOWACHIEVEMENT = 290;
    internal const int MP_ISPOPRATE = 291;

    //for FireBase
    internal const int MP_GOGLTRACKER = 292;

    internal const int MP_HAVEMOREGAME = 293;

    //for GamePlayServices User
    internal const int MP_GAME_SIGN_IN = 294;

    //for IAP
    internal const int MP_GETSKUDETAIL = 295;
    /// <summary>
    /// These continue from MP_GETSKUDETAIL (295). The numbering then jumps from 297 to 304 for the
    /// mail group.
    /// </summary>
    internal const int MP_EVENTCALC = 296;
    internal const int MP_LEVEL_ANALYSIS = 297;

    //for mail us
    internal const int MP_MAIL_US = 304;
    internal const int MP_GET_MAIL_SUBJECT = 305; //for change different gameName mail subject

    internal const int MP_GET_PARAM_FROM_SERVER = 306; //for get server param

    internal const int MP_ACTION_URL = 307; //for open action url by http
    internal const int MP_ADJUST_TRACK = 308;

    /// <summary>
    /// mfb message id start
    /// </summary>
    internal const int MFB_FBLOGIN = 768;
    /// <summary>
    /// MFB codes run from 768 to 778 in steps of one.
    /// </summary>
    internal const int MFB_FBLOGOUT = 769;
    internal const int MFB_FBISLOGIN = 770;
    internal const int MFB_FBSHARE = 771;
    internal const int MFB_FBINVITE = 772;
    internal const int MFB_FBGETUSERINFO = 773;
    internal const int MFB_FBGETRANK = 774;
    internal const int MFB_UPLOADSCORE = 775;
    internal const int MFB_UPLOADARCHIVE = 776;
    internal const int MFB_ADDDOWNLOAD = 777;
    internal const int MFB_GETHEADIMGPATH = 778;

    /// <summary>
    /// mr message id start
    /// </summary>
    internal const int MR_AUTORECORD = 1024;
    /// <summary>
    /// MR codes run from 1024 to 1034. The MP entries marked as also mr keep their own values in
    /// the 256 range.
    /// </summary>
    internal const int MR_STARTRECORD = 1025;
    internal const int MR_PAUSERECORD = 1026;
    internal const int MR_RESUMERECORD = 1027;
    internal const int MR_STOPRECORD = 1028;
    internal const int MR_PLAYLASTRECORD = 1029;
    internal const int MR_CALL_SHOW = 1030;
    internal const int MR_CALL_HIDE = 1031;
    internal const int MR_CALL_SCORE = 1032;
    internal const int MR_CALL_LEVEL = 1033;
    internal const int MR_CALL_PLAYRECORD = 1034;

}
