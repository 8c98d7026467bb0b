/*
 * Holds the game's on-screen text as public static fields. Almost all of them are two-slot string
 * arrays: slot 0 is a Vietnamese string and slot 1 is string.Empty, so a caller picks text by
 * field name and then by a language slot. Two jagged arrays, HelpReson and ChatSuggetText, hold
 * full Vietnamese and English lists instead, indexed first by language and then by item. A few
 * entries are assembled during static initialization, either from socketplugin's ShareNetWork
 * values or from the short string fields near the end, so their text is fixed when the class is
 * first touched. Strings that contain {0} or {1} are composite-format templates the caller fills
 * in.
 */
using UnityEngine;

using socketplugin;

/// <summary>
/// The class has no methods and no instance state, so it works as one shared table. None of the
/// fields is readonly, so any code can replace a whole array or overwrite one slot. Because every
/// reader holds the same array object, such a write is then seen everywhere the field is read.
/// </summary>
public class DefineLanguage {

    /// <summary>
    /// Slot 0 holds the displayed text and slot 1 is empty. Reading BGLoginTitle[1] therefore
    /// returns "" rather than a translation, and any index of 2 or more throws
    /// IndexOutOfRangeException. Every single-list field below keeps this two-slot layout, so a
    /// language index that works here works for all of them.
    /// </summary>
    public static string[] BGLoginTitle = 
    {
        "NHẬN NGAY 100% KHUYẾN MẠI TỪ 0H ĐẾN 23H",
        string.Empty
    };

    /// <summary>
    /// Holds the same text as RoomSelectPlayNow but is a separate array. Editing one leaves the
    /// other unchanged, so a wording change that should show on both screens has to be made in both
    /// fields.
    /// </summary>
    public static string[] BGLoginPlay =
    {
        "CHƠI NGAY",
        string.Empty
    };

    public static string[] BGLoginLogin =
    {
        "ĐĂNG NHẬP TÀI KHOẢN",
        string.Empty
    };

    public static string[] BGLoginLoginFB =
    {
        "ĐĂNG NHẬP FACEBOOK",
        string.Empty
    };

    public static string[] BGLoginRegister =
    {
        "ĐĂNG KÝ TÀI KHOẢN",
        string.Empty
    };

    public static string[] BGLoginHelp =
    {
        "TRỢ GIÚP",
        string.Empty
    };

    /// <summary>
    /// This short cancel caption is distinct from DialogButtonCancel and RoomSelectCancel, which
    /// both hold "BỎ QUA". Each screen reads its own field, so the three can differ without
    /// affecting one another.
    /// </summary>
    public static string[] LabelCancel =
    {
        "Hủy",
        string.Empty
    };

    public static string[] TitleFacebook =
    {
        "MẠNG XÃ HỘI",
        string.Empty
    };

    public static string[] PurchaseError =
    {
        "Giao dịch thất bại",
        string.Empty
    };

    /// <summary>
    /// LoginLoginTitle, LoginLogin and SettingLabelLogin all hold "ĐĂNG NHẬP" as three independent
    /// arrays. Changing one changes only the screen that reads that particular field.
    /// </summary>
    public static string[] LoginLoginTitle =
    {
        "ĐĂNG NHẬP",
        string.Empty
    };

    public static string[] LoginUserName =
    {
        "TÊN ĐĂNG NHẬP",
        string.Empty
    };

    public static string[] LoginPassWord =
    {
        "MẬT KHẨU",
        string.Empty
    };

    /// <summary>
    /// Fields whose names contain PH hold prompt text that begins with "NHẬP", while the field of
    /// the same name without PH holds the caption. For example, LoginPHUserName pairs with
    /// LoginUserName, and the two are edited separately.
    /// </summary>
    public static string[] LoginPHUserName =
    {
        "NHẬP TÊN ĐĂNG NHẬP",
        string.Empty
    };

    public static string[] LoginPHPassword =
    {
        "NHẬP MẬT KHẨU",
        string.Empty
    };

    public static string[] LoginRemember =
    {
        "NHỚ MẬT KHẨU",
        string.Empty
    };

    /// <summary>
    /// The [u] and [/u] tags are stored inside the string itself. A label that does not interpret
    /// such tags shows them literally, so keep them only where the consuming label parses them.
    /// </summary>
    public static string[] LoginLosePassword =
    {
        "[u]LẤY LẠI MẬT KHẨU[/u]",
        string.Empty
    };

    /// <summary>
    /// Same text as LoginLoginTitle, held in its own array so the button and the title can be
    /// reworded independently.
    /// </summary>
    public static string[] LoginLogin =
    {
        "ĐĂNG NHẬP",
        string.Empty
    };

    public static string[] LoginRegister =
    {
        "ĐĂNG KÝ",
        string.Empty
    };

    /// <summary>
    /// The space before the exclamation mark is part of the stored text and is shown as typed.
    /// </summary>
    public static string[] LoginDisconnect =
    {
        "Không thể kết nối mạng, kiểm tra kết nối và thử lại !",
        string.Empty
    };

    /// <summary>
    /// The Register fields repeat the captions and prompts of the Login fields word for word. Each
    /// is still its own array, so rewording the login screen does not reword registration.
    /// </summary>
    public static string[] RegisterUserName =
    {
        "TÊN ĐĂNG NHẬP",
        string.Empty
    };

    public static string[] RegisterPassword =
    {
        "MẬT KHẨU",
        string.Empty
    };

    public static string[] RegisterRePassword =
    {
        "NHẬP LẠI MẬT KHẨU",
        string.Empty
    };

    public static string[] RegisterEmail =
    {
        "EMAIL",
        string.Empty
    };

    /// <summary>
    /// Unlike RegisterEmail, this prompt says the email is used to recover the password.
    /// ResetPHEmail carries a different prompt for the same kind of field.
    /// </summary>
    public static string[] RegisterPHEmail =
    {
        "EMAIL ĐỂ LẤY LẠI MẬT KHẨU",
        string.Empty
    };

    public static string[] RegisterPHUserName =
    {
        "NHẬP TÊN ĐĂNG NHẬP",
        string.Empty
    };

    public static string[] RegisterPHPassword =
    {
        "NHẬP MẬT KHẨU",
        string.Empty
    };

    public static string[] RegisterPHRePassword =
    {
        "NHẬP LẠI MẬT KHẨU",
        string.Empty
    };

    public static string[] RegisterRegister =
    {
        "ĐĂNG KÝ",
        string.Empty
    };

    /// <summary>
    /// ChangePwTitle and SettingPW hold identical text in separate arrays.
    /// </summary>
    public static string[] ChangePwTitle =
    {
        "ĐỔI MẬT KHẨU",
        string.Empty
    };

    public static string[] ChangePwOldPw =
    {
        "MẬT KHẨU CŨ",
        string.Empty
    };

    public static string[] ChangePwPHOldPw =
    {
        "NHẬP MẬT KHẨU CŨ",
        string.Empty
    };

    /// <summary>
    /// ChangeEmailTitle uses "THAY ĐỔI" while SettingEmail and ChangeEmailButtonChange use "ĐỔI".
    /// These are different wordings in different fields, not one shared string.
    /// </summary>
    public static string[] ChangeEmailTitle =
    {
        "THAY ĐỔI EMAIL",
        string.Empty
    };

    public static string[] ChangeEmailCurrEmail =
    {
        "EMAIL HIỆN TẠI",
        string.Empty
    };

    public static string[] ChangeEmailButtonChange =
    {
        "ĐỔI EMAIL",
        string.Empty
    };

    public static string[] ChangeEmailPH =
    {
        "EMAIL MỚI",
        string.Empty
    };

    public static string[] ChangePhoneTitle =
    {
        "ĐỔI SỐ ĐIỆN THOẠI",
        string.Empty
    };

    /// <summary>
    /// "SDT" here is a shortened form used only in this caption. ChangePhoneTitle and
    /// SettingLabelPhoneNumber spell the words out.
    /// </summary>
    public static string[] ChangePhoneCurr =
    {
        "SDT HIỆN TẠI",
        string.Empty
    };

    public static string[] ChangePhonePH =
    {
        "NHẬP SỐ ĐIỆN THOẠI THAY THẾ",
        string.Empty
    };

    public static string[] ChangePhoneButtonChange =
    {
        "ĐỔI SỐ",
        string.Empty
    };

    /// <summary>
    /// The three-second wait appears only in the message text. Nothing in this class measures time,
    /// so changing the number here changes only what the player reads.
    /// </summary>
    public static string[] RegisterSuccess =
    {
        "Bạn đã đăng ký thành công, chờ 3s để tự động đăng nhập",
        string.Empty
    };

    public static string[] ResetTitle =
    {
        "LẤY LẠI MẬT KHẨU",
        string.Empty
    };

    public static string[] ResetUserName =
    {
        "TÊN ĐĂNG NHẬP",
        string.Empty
    };

    public static string[] ResetEmail =
    {
        "EMAIL",
        string.Empty
    };

    public static string[] ResetPHUserName =
    {
        "NHẬP TÊN ĐĂNG NHẬP",
        string.Empty
    };

    public static string[] ResetPHEmail =
    {
        "EMAIL ĐĂNG KÝ",
        string.Empty
    };

    /// <summary>
    /// Differs from ResetTitle only in letter case. The title and the button read separate fields.
    /// </summary>
    public static string[] ResetReset =
    {
        "Lấy lại mật khẩu",
        string.Empty
    };

    /// <summary>
    /// This message and the ones following it state validation rules as text only. Editing a number
    /// or a rule here changes the message and does not change whatever check decides to show it.
    /// </summary>
    public static string[] NotifyAccNameSpecial =
    {
        "Tên tài khoản không sử dụng kí tự đặc biệt và khoảng trắng",
        string.Empty
    };

    /// <summary>
    /// States an account-name length of 5 to 30 characters. As with the other Notify strings, the
    /// numbers are just text.
    /// </summary>
    public static string[] NotifyAccName =
    {
        "Giới hạn tài khoản từ 5 đến 30 ký tự",
        string.Empty
    };

    /// <summary>
    /// Says a password must be longer than 4 characters, while NotifyNotLessThan5 reads "&gt; 5".
    /// They are separate fields, and each caller shows whichever one it reads.
    /// </summary>
    public static string[] NotifyPassword =
    {
        "Mật khẩu phải > 4 kí tự",
        string.Empty
    };

    public static string[] NotifyPasswordHasSpace =
    {
        "Mật khẩu không sử dụng khoảng trắng",
        string.Empty
    };

    public static string[] NotifyEmailBlank =
    {
        "Email không được để trống",
        string.Empty
    };

    public static string[] NotifyPhoneBlank =
    {
        "Số điện thoại không được để trống",
        string.Empty
    };

    public static string[] NotifyWrongEmail =
    {
        "Email sai định dạng",
        string.Empty
    };

    public static string[] NotifyWrongPhone =
    {
        "Số điện thoại sai định dạng",
        string.Empty
    };

    /// <summary>
    /// NotifyNotNone, NotifyNotLessThan5 and NotifySoLong start in lowercase or with a symbol and
    /// read as the tail of a sentence. For instance, NotifyAccountTitle[0] + " " + NotifyNotNone[0]
    /// gives "Tài khoản không được trống".
    /// </summary>
    public static string[] NotifyNotNone =
    {
        "không được trống",
        string.Empty
    };

    public static string[] NotifyNotLessThan5 =
    {
        "> 5 kí tự",
        string.Empty
    };

    public static string[] NotifySoLong =
    {
        "quá dài",
        string.Empty
    };

    /// <summary>
    /// NotifyAccountTitle, NotifyOldPasswordTitle and NotifyPasswordTitle are subject words. They
    /// fit in front of the fragment fields above or into the {0} of NotifyContentLargeThan.
    /// </summary>
    public static string[] NotifyAccountTitle =
    {
        "Tài khoản",
        string.Empty
    };

    public static string[] NotifyOldPasswordTitle =
    {
        "Mật khẩu cũ",
        string.Empty
    };

    public static string[] NotifyPasswordTitle =
    {
        "Mật khẩu",
        string.Empty
    };

    public static string[] NotifyRePassWrong =
    {
        "Mật khẩu nhập lại không trùng",
        string.Empty
    };

    public static string[] NotifyDigitOnly =
    {
        "Chỉ được nhập số",
        string.Empty
    };

    /// <summary>
    /// The template begins with {0}, so a subject goes first.
    /// string.Format(NotifyDigitInputOnly[0], "Số Seri") gives "Số Seri Định dạng nhập không đúng".
    /// Formatting with no argument throws FormatException, because {0} has nothing to bind to.
    /// </summary>
    public static string[] NotifyDigitInputOnly =
    {
        "{0} Định dạng nhập không đúng",
        string.Empty
    };

    public static string[] NotifyLoginFBSuccess =
    {
        "Đăng nhập Facebook thành công",
        string.Empty
    };

    public static string[] NotifyLoginFBFail =
    {
        "Đăng nhập Facebook thất bại",
        string.Empty
    };

    /// <summary>
    /// Has two placeholders: {0} is the subject and {1} is the length.
    /// string.Format(NotifyContentLargeThan[0], "Mật khẩu", 4) yields "Độ dài Mật khẩu phải lớn hơn
    /// 4 kí tự". Passing only one argument throws FormatException because {1} is unbound.
    /// </summary>
    public static string[] NotifyContentLargeThan =
    {
        "Độ dài {0} phải lớn hơn {1} kí tự",
        string.Empty
    };

    /// <summary>
    /// Names the soft currency "Xu" with a capital letter. GoldUnit holds the lowercase "xu" for
    /// use after amounts.
    /// </summary>
    public static string[] NotifyNotEnoughGold =
    {
        "Không đủ Xu mua gậy",
        string.Empty
    };

    public static string[] NotifyClickTutorial =
    {
        "Bạn mua gậy theo hướng dẫn",
        string.Empty
    };

    /// <summary>
    /// The diamond counterpart of NotifyNotEnoughGold. It is a separate field, so each shortage
    /// message can be reworded on its own.
    /// </summary>
    public static string[] NotifyNotEnoughDiamond =
    {
        "Không đủ Kim Cương mua gậy",
        string.Empty
    };

    /// <summary>
    /// NotifySpamChat, NotifySameContentChat and NotifyEmptyChat are three distinct chat refusals.
    /// Only the text lives here, not the conditions that trigger them.
    /// </summary>
    public static string[] NotifySpamChat =
    {
        "Bạn gửi tin nhắn chậm lại.",
        string.Empty
    };

    public static string[] NotifySameContentChat =
    {
        "Bạn đang gửi cùng một nội dung.",
        string.Empty
    };

    public static string[] NotifyEmptyChat =
    {
        "Nhập nội dung chat bạn nhé",
        string.Empty
    };

    public static string[] NotifyCantLoadData =
    {
        "Không thể tải được thông tin",
        string.Empty
    };

    public static string[] NotifyWaitLoading =
    {
        "Xin chờ dữ liệu",
        string.Empty
    };

    public static string[] NotifyNoItem =
    {
        "Không có dữ liệu tìm thấy",
        string.Empty
    };

    public static string[] NotifyEmptyFindFriend =
    {
        "Ô tìm kiếm",
        string.Empty
    };

    public static string[] NotifyEmptyFriend =
    {
        "Danh sách bạn bè trống",
        string.Empty
    };

    public static string[] NotifyWaitFunction =
    {
        "Chức năng đang phát triển",
        string.Empty
    };

    public static string[] NotifyBuySkinnySuccess =
    {
        "Mua gậy thành công",
        string.Empty
    };

    public static string[] NotifyErrorUseSkinny =
    {
        "Sử dụng gậy thất bại, vui lòng thử lại",
        string.Empty
    };

    public static string[] NotifyNoUserOnline =
    {
        "Hiện tại chưa có người online",
        string.Empty
    };

    /// <summary>
    /// A separate shortage message from NotifyNotEnoughGold. This one speaks of spending Xu in
    /// general rather than buying a cue.
    /// </summary>
    public static string[] NotifyNotEnoughGoldAdward =
    {
        "Không đủ Xu để tiêu",
        string.Empty
    };

    /// <summary>
    /// DialogQuitWarning pairs with DialogButtonQuit and DialogButtonCancel, which form the quit
    /// dialog's question and its two choices.
    /// </summary>
    public static string[] DialogQuitWarning =
    {
        "BẠN CÓ MUỐN THOÁT GAME",
        string.Empty
    };

    public static string[] DialogButtonQuit =
    {
        "THOÁT",
        string.Empty
    };

    public static string[] DialogButtonCancel =
    {
        "BỎ QUA",
        string.Empty
    };

    /// <summary>
    /// {0} takes the inviting player's name and {1} the bet amount. For example,
    /// string.Format(MenuMessageInvite[0], "An", 500) gives "An đang mời chơi mức cược 500".
    /// </summary>
    public static string[] MenuMessageInvite =
    {
        "{0} đang mời chơi mức cược {1}",
        string.Empty
    };

    public static string[] MenuMessageBox =
    {
        "HỘP THƯ",
        string.Empty
    };

    public static string[] MenuMenu =
    {
        "MENU",
        string.Empty
    };

    /// <summary>
    /// Ends with a trailing space. RoomSelectMenu holds the same word without one, so labels built
    /// from them differ by that space.
    /// </summary>
    public static string[] MenuBack =
    {
        "BACK ",
        string.Empty
    };

    /// <summary>
    /// The digits in MenuMenu01 through MenuMenu23 are part of the names only. No code here reads
    /// them as numbers, so each label is reached through its own field, never by index.
    /// </summary>
    public static string[] MenuMenu01 =
    {
        "SỰ KIỆN",
        string.Empty
    };

    public static string[] MenuMenu02 =
    {
        "DỰ ĐOÁN",
        string.Empty
    };

    public static string[] MenuMenu11 =
    {
        "BIDA TÁ LẢ",
        string.Empty
    };

    public static string[] MenuMenu12 =
    {
        "KHO BÁU",
        string.Empty
    };

    public static string[] MenuMenu13 =
    {
        "THÙNG PHÁ SẢNH",
        string.Empty
    };

    public static string[] MenuMenu14 =
    {
        "HŨ XU",
        string.Empty
    };

    public static string[] MenuMenu15 = 
    {
        "TÀI XỈU",
        string.Empty
    };

    public static string[] MenuMenu21 =
    {
        "TẬP SỰ",
        string.Empty
    };

    public static string[] MenuMenu22 =
    {
        "CAO THỦ",
        string.Empty
    };

    public static string[] MenuMenu23 =
    {
        "ĐẠI GIA",
        string.Empty
    };

    /// <summary>
    /// Uses the same words as MenuMenu23 but in mixed case. It is its own field, so the two can be
    /// changed independently.
    /// </summary>
    public static string[] MenuMenuNormal =
    {
        "Đại gia",
        string.Empty
    };

    /// <summary>
    /// A separate caption used in place of a menu label. It is not a slot of MenuMenu23, so
    /// switching between them is up to the caller.
    /// </summary>
    public static string[] MenuMenu23CommingSoon =
    {
        "SẮP RA MẮT",
        string.Empty
    };

    public static string[] MenuFriend =
    {
        "BẠN BÈ",
        string.Empty
    };

    public static string[] MenuAchiment =
    {
        "NHIỆM VỤ",
        string.Empty
    };

    public static string[] MenuRank =
    {
        "XẾP HẠNG",
        string.Empty
    };

    public static string[] MenuShop =
    {
        "CỬA HÀNG",
        string.Empty
    };

    public static string[] MenuChat =
    {
        "CHAT",
        string.Empty
    };

    /// <summary>
    /// MenuDT, TitleChangeAdward and AdwardButtonAdward all hold "TIÊU XU" in separate arrays.
    /// </summary>
    public static string[] MenuDT =
    {
        "TIÊU XU",
        string.Empty
    };

    public static string[] MenuDialogAccept =
    {
        "ĐỒNG Ý",
        string.Empty
    };

    public static string[] MenuDialogCancel =
    {
        "TỪ CHỐI",
        string.Empty
    };

    public static string[] MenuOnline =
    {
        "Online",
        string.Empty
    };

    public static string[] ChatInputChat =
    {
        "Nhập để chat",
        string.Empty
    };

    public static string[] GetDeals =
    {
        "Xem",
        string.Empty
    };

    public static string[] MenuDialogLogout =
    {
        "Bạn có muốn đăng xuất tài khoản?",
        string.Empty
    };

    public static string[] TitleDialogTutorial =
    {
        "Bạn có muốn xem hướng dẫn chơi không?",
        string.Empty
    };

    /// <summary>
    /// The Menu2Content labels that end with " : " are prefixes for a value appended after them.
    /// For example, Menu2ContentRoom[0] + 3 gives "Phòng : 3".
    /// </summary>
    public static string[] Menu2ContentRoom =
    {
        "Phòng : ",
        string.Empty
    };

    public static string[] Menu2ContentSoLaBai =
    {
        "Số lá bài : ",
        string.Empty
    };

    /// <summary>
    /// Unlike its neighbours, this line already contains its values, the counts 2, 3 and 4.
    /// Appending a number after it would repeat information.
    /// </summary>
    public static string[] Menu2ContentSoNguoiChoi =
    {
        "Số người chơi : 2, 3, 4",
        string.Empty
    };

    /// <summary>
    /// Both this field and Menu2ContentCuocLo10 end with "lựa chọn" rather than a trailing
    /// separator, so they read as complete lines.
    /// </summary>
    public static string[] Menu2ContentDuongDan =
    {
        "Đường dẫn : lựa chọn",
        string.Empty
    };

    public static string[] Menu2ContentMucCuoc =
    {
        "Mức cược : ",
        string.Empty
    };

    public static string[] Menu2ContentCuocLo10 =
    {
        "Cược lỗ 10 : lựa chọn",
        string.Empty
    };

    public static string[] Menu2ContentSoSeo =
    {
        "Số sẹo : ",
        string.Empty
    };

    public static string[] ShopTitle =
    {
        "CỬA HÀNG",
        string.Empty
    };

    /// <summary>
    /// The ShopButton fields are the shop's category captions, one array per button. ShopTitle
    /// repeats the text of MenuShop and RoomSelectStore as a separate field.
    /// </summary>
    public static string[] ShopButtonFreeGold =
    {
        "MIỄN PHÍ XU",
        string.Empty
    };

    public static string[] ShopButtonBuyGold =
    {
        "MUA XU",
        string.Empty
    };

    public static string[] ShopButtonBuyDiamond =
    {
        "MUA KIM CƯƠNG",
        string.Empty
    };

    public static string[] ShopButtonMiniGame =
    {
        "MINI GAME",
        string.Empty
    };

    public static string[] ShopButtonBuySkinny =
    {
        "MUA GẬY",
        string.Empty
    };

    public static string[] ShopButtonBuyVIP =
    {
        "MUA VIP",
        string.Empty
    };

    public static string[] ShopButtonBuySale =
    {
        "KHUYẾN MẠI",
        string.Empty
    };

    public static string[] ShopTitleBuySpin = 
    {
        "MUA LƯỢT QUAY",
        string.Empty
    };

    /// <summary>
    /// The backslash-quote escapes put literal double quotes around {0}.
    /// string.Format(ShopBuySkinnyTitle[0], "X") yields the text Bạn có muốn mua "X", with the
    /// quotes kept.
    /// </summary>
    public static string[] ShopBuySkinnyTitle =
    {
        "Bạn có muốn mua \"{0}\"",
        string.Empty
    };

    /// <summary>
    /// Shares its text with ShopButtonBuyGold and BuyGoldDetailTitle, but each is independent.
    /// </summary>
    public static string[] BuyGoldShopTitle =
    {
        "MUA XU",
        string.Empty
    };

    public static string[] BuyDiamondShopTitle =
    {
        "MUA KIM CƯƠNG",
        string.Empty
    };

    public static string[] BuyGoldShopButtonHistory =
    {
        "LỊCH SỬ GIAO DỊCH",
        string.Empty
    };

    public static string[] BuyGoldDetailTitle =
    {
        "MUA XU",
        string.Empty
    };

    public static string[] BuyGoldDetailButtonHis =
    {
        "LỊCH SỬ GIAO DỊCH",
        string.Empty
    };

    /// <summary>
    /// BuyGoldDetailPakageName through BuyGoldDetailShopPrice are column headers for the purchase
    /// table. The Diamond variants replace only the two columns that name the received currency.
    /// </summary>
    public static string[] BuyGoldDetailPakageName =
    {
        "Tên Gói",
        string.Empty
    };

    public static string[] BuyGoldDetailShopReceive =
    {
        "Số Xu",
        string.Empty
    };

    /// <summary>
    /// Uses the shortened "K.Cương" to fit a column, where BuyDiamondShopTitle spells the currency
    /// out in full.
    /// </summary>
    public static string[] BuyDiamondDetailShopReceive =
    {
        "Số K.Cương",
        string.Empty
    };

    public static string[] BuyGoldDetailShopPromotion =
    {
        "Khuyến Mãi",
        string.Empty
    };

    public static string[] BuyGoldDetailShopReceivePromotion =
    {
        "Số Xu Nhận",
        string.Empty
    };

    public static string[] BuyDiamondDetailShopReceivePromotion =
    {
        "Số K.Cương Nhận",
        string.Empty
    };

    public static string[] BuyGoldDetailShopPrice =
    {
        "Giá Tiền",
        string.Empty
    };

    /// <summary>
    /// BuyGoldDiamondDialogTitle, BuyGoldDiamondDialogBITTitle and BuyGoldDiamondDialogSMSTitle all
    /// hold "NHẬP THÔNG TIN". Keeping them separate lets one dialog's title change without touching
    /// the others.
    /// </summary>
    public static string[] BuyGoldDiamondDialogTitle =
    {
        "NHẬP THÔNG TIN",
        string.Empty
    };

    public static string[] BuyGoldDiamondDialogBITTitle =
    {
        "NHẬP THÔNG TIN",
        string.Empty
    };

    /// <summary>
    /// The uppercase NumberCard and SeriNumber captions have lowercase "Noti" twins. The twins suit
    /// the {0} slot of NotifyDigitInputOnly, which places the subject at the start of a sentence.
    /// </summary>
    public static string[] BuyGoldDiamondDialogNumberCard =
    {
        "MÃ SỐ",
        string.Empty
    };

    public static string[] BuyGoldDiamondDialogNumberCardNoti =
    {
        "Mã số",
        string.Empty
    };

    public static string[] BuyGoldDiamondDialogSeriNumber =
    {
        "SỐ SERI",
        string.Empty
    };

    public static string[] BuyGoldDiamondDialogSeriNumberNoti =
    {
        "Số Seri",
        string.Empty
    };

    public static string[] BuyGoldDiamondDialogNumberCardPH =
    {
        "NHẬP MÃ THẺ",
        string.Empty
    };

    public static string[] BuyGoldDiamondDialogSeriNumberPH =
    {
        "NHẬP SỐ SERI",
        string.Empty
    };

    public static string[] BuyGoldDiamondDialogSMSTitle =
    {
        "NHẬP THÔNG TIN",
        string.Empty
    };

    /// <summary>
    /// BuyGoldDiamondDialogSMS and its PH twin hold the same text in separate arrays.
    /// </summary>
    public static string[] BuyGoldDiamondDialogSMS =
    {
        "NHẬP SỐ",
        string.Empty
    };

    public static string[] BuyGoldDiamondDialogSMSPH =
    {
        "NHẬP SỐ",
        string.Empty
    };

    public static string[] BuySkinnyTitle =
    {
        "MUA GẬY",
        string.Empty
    };

    public static string[] BuySkinnyPromotion =
    {
        "Giảm Giá",
        string.Empty
    };

    public static string[] BuySkinnyHot =
    {
        "Bán chạy",
        string.Empty
    };

    /// <summary>
    /// BuySkinnyStrengh, BuySkinnyRange and BuySkinnySpin are stat captions shown beside cue
    /// values. Each one is a fixed label with no placeholder.
    /// </summary>
    public static string[] BuySkinnyStrengh =
    {
        "ĐỘ MẠNH",
        string.Empty
    };

    public static string[] BuySkinnyRange =
    {
        "ĐƯỜNG DẪN",
        string.Empty
    };

    public static string[] BuySkinnySpin =
    {
        "ĐỘ XOÁY",
        string.Empty
    };

    public static string[] BuySkinnyButtonUsed =
    {
        "ĐANG DÙNG",
        string.Empty
    };

    /// <summary>
    /// Ends with a space so a level number can be appended. For example, BuySkinnyButtonLock[0] + 5
    /// gives "CẤP 5".
    /// </summary>
    public static string[] BuySkinnyButtonLock =
    {
        "CẤP ",
        string.Empty
    };

    public static string[] BuySkinnyButtonReady =
    {
        "SỬ DỤNG",
        string.Empty
    };

    public static string[] BuySkinnyButonBuy =
    {
        "MUA",
        string.Empty
    };

    /// <summary>
    /// BuySkinnyTimeLeftDay, Hour, Min and Sec are unit words placed after counts. BuySkinnyVipWeek
    /// and BuySkinnyVipMonth add week and month words alongside them.
    /// </summary>
    public static string[] BuySkinnyTimeLeftDay =
    {
        "Ngày",
        string.Empty
    };

    public static string[] BuySkinnyVipWeek =
    {
        "Tuần",
        string.Empty
    };

    public static string[] BuySkinnyVipMonth =
    {
        "Tháng",
        string.Empty
    };

    public static string[] BuySkinnyTimeLeftHour =
    {
        "Giờ",
        string.Empty
    };

    public static string[] BuySkinnyTimeLeftMin =
    {
        "Phút",
        string.Empty
    };

    public static string[] BuySkinnyTimeLeftSec =
    {
        "Giây",
        string.Empty
    };

    /// <summary>
    /// Keeps a trailing space after the colon so a time value can follow directly. BuyVIPTimeLeft
    /// has the same words but no trailing space.
    /// </summary>
    public static string[] BuySkinnyTimeLeftTitle =
    {
        "Thời gian còn: ",
        string.Empty
    };

    public static string[] BuySkinnyBlock =
    {
        "Bạn chưa đủ cấp để mua",
        string.Empty
    };

    public static string[] HistoryTitle =
    {
        "LỊCH SỬ GIAO DỊCH",
        string.Empty
    };

    /// <summary>
    /// HistoryCard and HistoryCardLow differ only in case. They serve as a header and as an in-row
    /// label.
    /// </summary>
    public static string[] HistoryCard =
    {
        "NẠP THẺ",
        string.Empty
    };

    public static string[] HistoryCardLow =
    {
        "Nạp thẻ",
        string.Empty
    };

    public static string[] HistoryTransferGold =
    {
        "CHUYỂN Xu",
        string.Empty
    };

    public static string[] HistoryDate =
    {
        "NGÀY THÁNG",
        string.Empty
    };

    public static string[] HistoryTransfer =
    {
        "GIAO DỊCH",
        string.Empty
    };

    public static string[] HistoryContent =
    {
        "NỘI DUNG",
        string.Empty
    };

    public static string[] SettingTitle =
    {
        "CÀI ĐẶT",
        string.Empty
    };

    public static string[] SettingShareFriend =
    {
        "CHIA SẺ VỚI BẠN BÈ",
        string.Empty
    };

    public static string[] SettingAccFB =
    {
        "TÀI KHOẢN FACEBOOK",
        string.Empty
    };

    /// <summary>
    /// Holds the same text as SettingTitleGroup1, despite the different name. The two are separate
    /// arrays.
    /// </summary>
    public static string[] SettingAccZalraVan =
    {
        "TÀI KHOẢN",
        string.Empty
    };

    public static string[] SettingAccGuest =
    {
        "TÀI KHOẢN KHÁCH",
        string.Empty
    };

    public static string[] SettingPW =
    {
        "ĐỔI MẬT KHẨU",
        string.Empty
    };

    public static string[] SettingEmail =
    {
        "ĐỔI EMAIL",
        string.Empty
    };

    public static string[] SettingTutorial =
    {
        "HƯỚNG DẪN",
        string.Empty
    };

    public static string[] SettingSound = 
    {
        "ÂM THANH",
        string.Empty
    };

    public static string[] SettingShowInviDialog =
    {
        "HIỂN THỊ THÔNG BÁO MỜI CHƠI",
        string.Empty
    };

    /// <summary>
    /// SettingSoundOn and SettingSoundOff are the two state captions for a toggle. Which one is
    /// shown depends on state kept outside this class.
    /// </summary>
    public static string[] SettingSoundOn =
    {
        "BẬT",
        string.Empty
    };

    public static string[] SettingSoundOff =
    {
        "TẮT",
        string.Empty
    };

    /// <summary>
    /// Shares its text with DialogButtonQuit but lives in its own array.
    /// </summary>
    public static string[] SettingLogOut =
    {
        "THOÁT",
        string.Empty
    };

    public static string[] SettingTitleGroup1 =
    {
        "TÀI KHOẢN",
        string.Empty
    };

    public static string[] SettingTitleGroup2 =
    {
        "TÙY CHỈNH",
        string.Empty
    };

    public static string[] SettingLabelShare =
    {
        "CHIA SẺ",
        string.Empty
    };

    public static string[] SettingLabelLogin =
    {
        "ĐĂNG NHẬP",
        string.Empty
    };

    /// <summary>
    /// SettingLabelEmail holds a generic "change" caption rather than anything about email, so
    /// other rows can reuse the same wording.
    /// </summary>
    public static string[] SettingLabelEmail = 
    {
        "THAY ĐỔI",
        string.Empty
    };

    public static string[] SettingLabelWatch =
    {
        "XEM",
        string.Empty
    };

    public static string[] SettingLabelPhoneNumber = 
    {
        "SỐ ĐIỆN THOẠI",
        string.Empty
    };

    /// <summary>
    /// FBShareSuccess, FBShareFail and FBShareCancel are the three sharing outcomes. Each is a
    /// fixed sentence with no placeholder.
    /// </summary>
    public static string[] FBShareSuccess =
    {
        "Chia sẻ thành công",
        string.Empty
    };

    public static string[] FBShareFail =
    {
        "Chia sẻ không thành công",
        string.Empty
    };

    public static string[] FBShareCancel =
    {
        "Chia sẻ đã hủy",
        string.Empty
    };

    public static string[] InfoAccTitlePanel =
    {
        "THÔNG TIN NGƯỜI CHƠI",
        string.Empty
    };

    public static string[] InfoAccButtonTransferGold =
    {
        "CHUYỂN XU",
        string.Empty
    };

    public static string[] InfoAccButtonFriend = 
    {
        "BẠN BÈ",
        string.Empty
    };

    public static string[] InfoAccButtonAchievement =
    {
        "NHIỆM VỤ",
        string.Empty
    };

    public static string[] InfoAccButtonSchedule =
    {
        "LỊCH SỬ THI ĐẤU",
        string.Empty
    };

    /// <summary>
    /// These profile labels end with " : " so the value can be concatenated. For example,
    /// InfoAccID[0] + 12345 gives "ID : 12345".
    /// </summary>
    public static string[] InfoAccLevel =
    {
        "TRÌNH ĐỘ : ",
        string.Empty
    };

    public static string[] InfoAccRank =
    {
        "HẠNG THÀNH VIÊN : ",
        string.Empty
    };

    public static string[] InfoAccSkinnyUsed =
    {
        "GẬY ĐANG DÙNG : ",
        string.Empty
    };

    public static string[] InfoAccID =
    {
        "ID : ",
        string.Empty
    };

    public static string[] InfoYes =
    {
        "Có",
        string.Empty
    };

    /// <summary>
    /// The statistic labels from here on end with ": " and expect a value after them. Some values
    /// are then followed by one of the InfoAccDV unit words.
    /// </summary>
    public static string[] InfoAccTongTienCaoNhat =
    {
        "Tổng tiền cao nhất : ",
        string.Empty
    };

    public static string[] InfoAccSoTienKiemDuoc =
    {
        "Số tiền kiếm được : ",
        string.Empty
    };

    public static string[] InfoAccThangLonNhat =
    {
        "Thắng lớn nhất : ",
        string.Empty
    };

    public static string[] InfoAccTranUNhanhNhat =
    {
        "Trận Ù nhanh nhất : ",
        string.Empty
    };

    public static string[] InfoAcTongSoTranDau =
    {
        "Tổng số trận đấu : ",
        string.Empty
    };

    public static string[] InfoAccTiLeTranU =
    {
        "Tỉ lệ trận ù : ",
        string.Empty
    };

    public static string[] InfoAccSoCoTrungBinh1TranU =
    {
        "Số cơ trung bình/1 trận Ù : ",
        string.Empty
    };

    public static string[] InfoAccSoCoTrungBinh1Tran =
    {
        "Số cơ trung bình/1 trận : ",
        string.Empty
    };

    public static string[] InfoAccThangLienTiepNhieuNhat =
    {
        "Thắng liên tiếp nhiều nhất : ",
        string.Empty
    };

    public static string[] InfoAccThangLienTiep =
    {
        "Đang thắng liên tiếp : ",
        string.Empty
    };

    public static string[] InfoAccTiLeTongSoTranThuaViSeo =
    {
        "Tổng số trận thua vì SẸO : ",
        string.Empty
    };

    public static string[] InfoAccTiLeTranMom =
    {
        "Tỉ lệ trận MÓM : ",
        string.Empty
    };

    public static string[] InfoAccTongSoSeo =
    {
        "Tổng số sẹo : ",
        string.Empty
    };

    public static string[] InfoAccSoLaHaTrungBinh1Tran = 
    {
        "Số lá hạ trung bình/1 trận : ",
        string.Empty
    };

    /// <summary>
    /// InfoAccDVTran, InfoAccDVCo, InfoAccDVSeo and InfoAccDVLa1Tran are unit words with no leading
    /// space. A caller writes 12 + " " + InfoAccDVTran[0] to get "12 Trận".
    /// </summary>
    public static string[] InfoAccDVTran = 
    {
        "Trận",
        string.Empty
    };

    public static string[] InfoAccDVCo =
    {
        "Cơ",
        string.Empty
    };

    public static string[] InfoAccDVSeo =
    {
        "Sẹo",
        string.Empty
    };

    public static string[] InfoAccDVLa1Tran =
    {
        "Lá/Trận",
        string.Empty
    };

    /// <summary>
    /// InfoAccTTBanChoi through InfoAccThoiGian are column headers for the match-detail table. They
    /// carry no separator because they stand alone.
    /// </summary>
    public static string[] InfoAccTTBanChoi =
    {
        "TT Bàn Chơi",
        string.Empty
    };

    public static string[] InfoAccCuocLaCuocLo =
    {
        "Cược Lá/Cược Lỗ",
        string.Empty
    };

    public static string[] InfoAccDuongDan =
    {
        "Đường Dẫn",
        string.Empty
    };

    public static string[] InfoAccChiTiet =
    {
        "Chi Tiết",
        string.Empty
    };

    public static string[] InfoAccThoiGian =
    {
        "Thời Gian",
        string.Empty
    };

    /// <summary>
    /// Six VIP tier names held as separate fields, not an array. Turning a tier number into text
    /// has to go through field names, and adding a tier means adding a field.
    /// </summary>
    public static string[] VIPNormal =
    {
        "VIP BÌNH THƯỜNG",
        string.Empty
    };

    public static string[] VIPCopper =
    {
        "VIP ĐỒNG",
        string.Empty
    };

    public static string[] VIPSilver =
    {
        "VIP BẠC",
        string.Empty
    };

    public static string[] VIPGold =
    {
        "VIP VÀNG",
        string.Empty
    };

    public static string[] VIPDiamond =
    {
        "VIP KIM CƯƠNG",
        string.Empty
    };

    public static string[] VIPPlatium =
    {
        "VIP BẠCH KIM",
        string.Empty
    };

    /// <summary>
    /// The fifteen rank names from AchiNewbie to AchiPoolGod are independent fields. This class
    /// defines no ordering or numeric mapping among them.
    /// </summary>
    public static string[] AchiNewbie =
    {
        "Lính mới",
        string.Empty
    };

    public static string[] AchiTraining =
    {
        "Tập sự",
        string.Empty
    };

    public static string[] AchiBeginner =
    {
        "Cơ thủ",
        string.Empty
    };

    public static string[] AchiStaff =
    {
        "Xuất môn",
        string.Empty
    };

    public static string[] AchiProfessional =
    {
        "Cao thủ",
        string.Empty
    };

    public static string[] AchiExpert =
    {
        "Siêu cao thủ",
        string.Empty
    };

    public static string[] AchiWarrior =
    {
        "Danh thủ",
        string.Empty
    };

    public static string[] AchiMaster =
    {
        "Kiện tướng",
        string.Empty
    };

    public static string[] AchiSuperMaster =
    {
        "Đại kiện tướng",
        string.Empty
    };

    public static string[] AchiGrandMaster =
    {
        "Tiên cơ",
        string.Empty
    };

    public static string[] AchiChampion =
    {
        "Thánh cơ",
        string.Empty
    };

    public static string[] AchiHero =
    {
        "Đại thánh cơ",
        string.Empty
    };

    public static string[] AchiKing =
    {
        "Thiên cơ",
        string.Empty
    };

    public static string[] AchiTitan =
    {
        "Hoàng thiên cơ",
        string.Empty
    };

    public static string[] AchiPoolGod =
    {
        "Vô lượng cơ",
        string.Empty
    };

    /// <summary>
    /// FriendTitle repeats MenuFriend, InfoAccButtonFriend and RoomSelectFriends as its own array.
    /// </summary>
    public static string[] FriendTitle =
    {
        "BẠN BÈ",
        string.Empty
    };

    public static string[] FriendNo =
    {
        "STT",
        string.Empty
    };

    public static string[] FriendAccName =
    {
        "TÊN NGƯỜI CHƠI",
        string.Empty
    };

    public static string[] FriendTotalMoney =
    {
        "TÀI SẢN",
        string.Empty
    };

    public static string[] FriendRank =
    {
        "CẤP ĐỘ",
        string.Empty
    };

    public static string[] FriendLevel =
    {
        "TRÌNH ĐỘ",
        string.Empty
    };

    /// <summary>
    /// FriendInvite and FriendInviteLower hold the same words in different case, for a header and a
    /// row button respectively.
    /// </summary>
    public static string[] FriendInvite =
    {
        "MỜI CHƠI",
        string.Empty
    };

    public static string[] FriendFind =
    {
        "TÌM BẠN",
        string.Empty
    };

    public static string[] FriendTransferGold =
    {
        "Tặng Xu",
        string.Empty
    };

    public static string[] FriendInviteLower =
    {
        "Mời Chơi",
        string.Empty
    };

    /// <summary>
    /// FriendRemove is a dismiss caption, while FriendRemoveButton is the unfriend button. They are
    /// two different actions with two fields.
    /// </summary>
    public static string[] FriendRemove =
    {
        "Bỏ qua",
        string.Empty
    };

    public static string[] FriendAddFriend =
    {
        "Kết Bạn",
        string.Empty
    };

    public static string[] FriendRemoveButton =
    {
        "HỦY KẾT BẠN",
        string.Empty
    };

    public static string[] FriendSelected =
    {
        "CHỌN",
        string.Empty
    };

    public static string[] FriendSelectedAll =
    {
        "Chọn tất cả",
        string.Empty
    };

    public static string[] FriendDetailTitle =
    {
        "THÔNG TIN NGƯỜI CHƠI",
        string.Empty
    };

    public static string[] FriendDetailCurrSkinny =
    {
        "GẬY ĐANG DÙNG",
        string.Empty
    };

    public static string[] FriendTransferTitle =
    {
        "TẶNG XU",
        string.Empty
    };

    public static string[] FriendTransfer =
    {
        "SỐ XU",
        string.Empty
    };

    public static string[] FriendButtonTransfer =
    {
        "GỬI",
        string.Empty
    };

    public static string[] FriendFindFriendTitle =
    {
        "TÌM BẠN",
        string.Empty
    };

    /// <summary>
    /// The search caption reads "ID", while FriendInputFindFriend and FriendSugget prompt for
    /// either a name or an ID.
    /// </summary>
    public static string[] FriendFindFriend =
    {
        "ID",
        string.Empty
    };

    public static string[] FriendButtonFindFriend =
    {
        "TÌM",
        string.Empty
    };

    public static string[] FriendInputFindFriend =
    {
        "Nhập Tên hoặc ID",
        string.Empty
    };

    public static string[] FriendSugget = 
    {
        "Nhập Tên hoặc ID người chơi để tìm",
        string.Empty
    };

    /// <summary>
    /// The HistoryWL fields are column headers for the match history table. HistoryWLTitle matches
    /// InfoAccButtonSchedule in text.
    /// </summary>
    public static string[] HistoryWLTitle =
    {
        "LỊCH SỬ THI ĐẤU",
        string.Empty
    };

    public static string[] HistoryWLDateTime =
    {
        "NGÀY THÁNG",
        string.Empty
    };

    public static string[] HistoryWLLevel =
    {
        "TRÌNH ĐỘ",
        string.Empty
    };

    public static string[] HistoryWLRoom =
    {
        "PHÒNG",
        string.Empty
    };

    public static string[] HistoryWLTable =
    {
        "BÀN",
        string.Empty
    };

    public static string[] HistoryWLCuoc =
    {
        "CƯỢC",
        string.Empty
    };

    public static string[] HistoryWLWinner =
    {
        "NGƯỜI THẮNG",
        string.Empty
    };

    public static string[] HistoryWLCuocWinner =
    {
        "THẮNG CƯỢC",
        string.Empty
    };

    /// <summary>
    /// FriendNotEnoughMoneyToInvite is the only all-caps sentence among the friend messages. It is
    /// shown as stored.
    /// </summary>
    public static string[] FriendNotEnoughMoneyToInvite =
    {
        "KHÔNG ĐỦ TIỀN TỐI THIẾU ĐỂ TẠO PHÒNG",
        string.Empty
    };

    /// <summary>
    /// The FriendInvite labels ending in ": " are prefixes for invite settings.
    /// FriendInviteCBDuongDan and FriendInviteCBCuocLo10 carry no separator because they caption
    /// check boxes.
    /// </summary>
    public static string[] FriendInviteRoom =
    {
        "Loại phòng: ",
        string.Empty
    };

    public static string[] FriendInviteCBDuongDan =
    {
        "Đường dẫn",
        string.Empty
    };

    public static string[] FriendInviteCBCuocLo10 = 
    {
        "Cược lỗ 10",
        string.Empty
    };

    public static string[] FriendInviteCuocLa =
    {
        "Cược lá: ",
        string.Empty
    };

    public static string[] FriendInviteCuocLo10 =
    {
        "Mức cược lỗ 10: ",
        string.Empty
    };

    public static string[] FriendInviteSoLaBai =
    {
        "Số lá bài: ",
        string.Empty
    };

    public static string[] FriendInviteSoSeo =
    {
        "Số sẹo: ",
        string.Empty
    };

    public static string[] HelpTitle =
    {
        "GÓP Ý",
        string.Empty
    };

    public static string[] HelpButtonHotline =
    {
        "Liên Hệ",
        string.Empty
    };

    public static string[] HelpButtonComment =
    {
        "Góp Ý",
        string.Empty
    };

    public static string[] HelpButtonIntro =
    {
        "Giới Thiệu",
        string.Empty
    };

    public static string[] HelpLabelReson =
    {
        "LÝ DO GÓP Ý",
        string.Empty
    };

    public static string[] HelpLabelContent =
    {
        "NỘI DUNG GÓP Ý",
        string.Empty
    };

    public static string[] HelpLabelContentPH =
    {
        "NHẬP NỘI DUNG",
        string.Empty
    };

    public static string[] HelpButtonSend =
    {
        "GỬI GÓP Ý",
        string.Empty
    };

    public static string[] HelpTitleHotline =
    {
        "LIÊN HỆ",
        string.Empty
    };

    public static string[] HelpTitleCallMobile =
    {
        "Gọi điện",
        string.Empty
    };

    public static string[] HelpTitleSendMail =
    {
        "Gửi mail",
        string.Empty
    };

    public static string[] HelpTitleOpenWeb =
    {
        "Mở website",
        string.Empty
    };

    /// <summary>
    /// HelpPop1 to HelpPop3 are standalone strings and are not tied to HelpReson. Editing a reason
    /// there leaves these untouched, and the reverse is also true.
    /// </summary>
    public static string[] HelpPop1 =
    {
        "Tôi thích Pool Tuor",
        string.Empty
    };

    public static string[] HelpPop2 =
    {
        "Tôi ghét Pool Tuor",
        string.Empty
    };

    public static string[] HelpPop3 =
    {
        "Tôi cần trợ giúp",
        string.Empty
    };

    /// <summary>
    /// The outer index selects the language, with 0 for Vietnamese and 1 for English as marked. The
    /// inner index selects the reason. Both inner arrays hold 7 entries in matching order, so
    /// HelpReson[1][4] is "Report a bug" and corresponds to HelpReson[0][4]. Adding a reason to one
    /// list but not the other makes that index throw IndexOutOfRangeException for the shorter
    /// language.
    /// </summary>
    public static string[][] HelpReson =
    {
        // VIE
        new string[] 
        {
            "Tôi thích PoolTour",
            "Tôi ghét PoolTour",
            "Tôi cần giúp đỡ",
            "Tôi không thể chơi được",
            "Thông báo lỗi",
            "Ý kiến nâng cấp ứng dụng",
            "Lý do khác"
        },
        // ENG
        new string[] 
        {
            "I like PoolTour",
            "I hate PoolTour",
            "I need help",
            "I'm not into playing",
            "Report a bug",
            "Comments Upgrade game",
            "Other reasons"
        }
    };

    /// <summary>
    /// IntroTitle and the Intro lines below it make up the about panel. Only the four lines that
    /// append ShareNetWork values vary from build to build.
    /// </summary>
    public static string[] IntroTitle =
    {
        "GIỚI THIỆU",
        string.Empty
    };

    /// <summary>
    /// The version text is appended once, when this class's static fields are initialized. A later
    /// change to ShareNetWork.versionname does not update this string. If the value is null at that
    /// moment, C# concatenation treats it as empty and the label ends after the prefix.
    /// </summary>
    public static string[] IntroVersion =
    {
        "PHIÊN BẢN :  " + ShareNetWork.versionname + " ",
        string.Empty
    };

    /// <summary>
    /// Built the same way as IntroVersion, appending ShareNetWork.ngaycapnhat a single time at
    /// static initialization.
    /// </summary>
    public static string[] IntroDateUpdate =
    {
        "CẬP NHẬP : " + ShareNetWork.ngaycapnhat,
        string.Empty
    };

    /// <summary>
    /// Appends ShareNetWork.versioncode once. If it is not a string, its ToString result is what
    /// gets stored.
    /// </summary>
    public static string[] IntroCodeVersion =
    {
        "MÃ PHIÊN BẢN : " + ShareNetWork.versioncode,
        string.Empty
    };

    /// <summary>
    /// Appends ShareNetWork.sizeapp once during static initialization, so the value is fixed for
    /// the rest of the run.
    /// </summary>
    public static string[] IntroFileSize =
    {
        "KÍCH CỠ : " + ShareNetWork.sizeapp,
        string.Empty
    };

    /// <summary>
    /// Fixed text that is not tied to the language slot being read. Slot 1 is empty here as in
    /// every other two-slot field.
    /// </summary>
    public static string[] IntroLanguage =
    {
        "NGÔN NGỮ :  TIẾNG VIỆT",
        string.Empty
    };

    public static string[] IntroDevBy =
    {
        "PHÁT HÀNH BỞI : Bright Cue Games",
        string.Empty
    };

    public static string[] IntroCopyRight =
    {
        "2017 COPYRIGHT",
        string.Empty
    };

    /// <summary>
    /// Holds the word without the trailing space found in MenuBack.
    /// </summary>
    public static string[] RoomSelectMenu =
    {
        "BACK",
        string.Empty
    };

    public static string[] RoomSelectMailBox =
    {
        "HỘP THƯ",
        string.Empty
    };

    /// <summary>
    /// RoomSelectRoom1 to RoomSelectRoom5 are five separate fields. A room number has to be mapped
    /// to its field by name, because there is no array to index.
    /// </summary>
    public static string[] RoomSelectRoom1 =
    {
        "PHÒNG 1",
        string.Empty
    };

    public static string[] RoomSelectRoom2 =
    {
        "PHÒNG 2",
        string.Empty
    };

    public static string[] RoomSelectRoom3 =
    {
        "PHÒNG 3",
        string.Empty
    };

    public static string[] RoomSelectRoom4 =
    {
        "PHÒNG 4",
        string.Empty
    };

    public static string[] RoomSelectRoom5 =
    {
        "PHÒNG 5",
        string.Empty
    };

    /// <summary>
    /// RoomSelectTable, RoomSelectStatus, RoomSelectBet and RoomSelectPlayers are table column
    /// headers. They carry no separators.
    /// </summary>
    public static string[] RoomSelectTable =
    {
        "Bàn",
        string.Empty
    };

    public static string[] RoomSelectStatus =
    {
        "Trạng thái",
        string.Empty
    };

    public static string[] RoomSelectBet =
    {
        "Mức cược",
        string.Empty
    };

    public static string[] RoomSelectPlayers =
    {
        "Số người",
        string.Empty
    };

    public static string[] RoomSelectFriends =
    {
        "BẠN BÈ",
        string.Empty
    };

    public static string[] RoomSelectAchievement =
    {
        "NHIỆM VỤ",
        string.Empty
    };

    public static string[] RoomSelectRank =
    {
        "XẾP HẠNG",
        string.Empty
    };

    public static string[] RoomSelectStore =
    {
        "CỬA HÀNG",
        string.Empty
    };

    public static string[] RoomSelectChat =
    {
        "CHAT",
        string.Empty
    };

    public static string[] RoomSelectCreateTable =
    {
        "TẠO BÀN CHƠI",
        string.Empty
    };

    public static string[] RoomSelectPlayNow =
    {
        "CHƠI NGAY",
        string.Empty
    };

    /// <summary>
    /// RoomSelectAgree and RoomSelectRefuse use sentence case, whereas MenuDialogAccept and
    /// MenuDialogCancel use uppercase for similar choices.
    /// </summary>
    public static string[] RoomSelectAgree =
    {
        "Đồng ý",
        string.Empty
    };

    public static string[] RoomSelectRefuse =
    {
        "Từ chối",
        string.Empty
    };

    public static string[] RoomSelectBetRoom =
    {
        "Cược lá",
        string.Empty
    };

    public static string[] RoomSelectBet10 =
    {
        "Lỗ 10",
        string.Empty
    };

    public static string[] RoomSelectCancel =
    {
        "BỎ QUA",
        string.Empty
    };

    /// <summary>
    /// A fixed wait message shown while a server reply is pending. Nothing in this class tracks
    /// that wait.
    /// </summary>
    public static string[] RoomSelectPleaseWait =
    {
        "Vui lòng chờ phản hồi từ máy chủ",
        string.Empty
    };

    public static string[] RoomSelectNumPen =
    {
        "Số sẹo",
        string.Empty
    };

    /// <summary>
    /// Ends with an exclamation mark attached directly to the text, with no preceding space, unlike
    /// LoginDisconnect.
    /// </summary>
    public static string[] RoomSelectNotEMoney =
    {
        "Bạn không đủ tiền để vào phòng!",
        string.Empty
    };

    public static string[] RoomSelectSoLaBai =
    {
        "Số lá",
        string.Empty
    };

    /// <summary>
    /// The MailBox fields serve the mailbox panel: tab captions first, then table headers, then
    /// status messages.
    /// </summary>
    public static string[] MailBoxMailNotification =
    {
        "TIN NHẮN",
        string.Empty
    };

    public static string[] MailBoxNotification = 
    {
        "THÔNG BÁO",
        string.Empty
    };

    public static string[] MailBoxMission =
    {
        "NHIỆM VỤ",
        string.Empty
    };

    public static string[] MailBoxTitleReward =
    {
        "NHIỆM VỤ NGÀY",
        string.Empty
    };

    public static string[] MailBoxCreateTime =
    {
        "NGÀY THÁNG",
        string.Empty
    };

    public static string[] MailBoxContent =
    {
        "NỘI DUNG",
        string.Empty
    };

    public static string[] MailBoxOpen =
    {
        "XEM",
        string.Empty
    };

    public static string[] MailBoxDelete =
    {
        "XÓA",
        string.Empty
    };

    public static string[] MailBoxContentReward =
    {
        "NHIỆM VỤ",
        string.Empty
    };

    public static string[] MailBoxReward =
    {
        "THƯỞNG",
        string.Empty
    };

    public static string[] MailBoxStatus =
    {
        "TRẠNG THÁI",
        string.Empty
    };

    /// <summary>
    /// MailBoxClaimReward is the claim button. MailBoxGetReward and MailBoxRewarded describe the
    /// states before and after claiming.
    /// </summary>
    public static string[] MailBoxClaimReward =
    {
        "Nhận thưởng",
        string.Empty
    };

    public static string[] MailBoxIsRewardTrue =
    {
        "BẠN ĐÃ NHẬN THƯỞNG NHIỆM VỤ NÀY!",
        string.Empty
    };

    public static string[] MailBoxGetReward =
    {
        "Đã hoàn thành nhiệm vụ",
        string.Empty
    };

    public static string[] MailBoxRewarded =
    {
        "Đã nhận",
        string.Empty
    };

    /// <summary>
    /// MailBoxCantDelete and MailBoxDeleteSuccess are the two outcomes of a delete request.
    /// </summary>
    public static string[] MailBoxCantDelete =
    {
        "Không thể xóa thư hệ thống!",
        string.Empty
    };

    public static string[] MailBoxDeleteSuccess =
    {
        "Xóa thư thành công!",
        string.Empty
    };

    /// <summary>
    /// The LuckyBox fields serve the spin panel. LuckyBoxTurn is a bare unit word for placing
    /// beside a turn count.
    /// </summary>
    public static string[] LuckyBoxTitle =
    {
        "QUAY THƯỞNG",
        string.Empty
    };

    public static string[] LuckyBoxAddFreeTurn =
    {
        "Thêm lượt miễn phí",
        string.Empty
    };

    public static string[] LuckyBoxCongrats =
    {
        "Chúc mừng bạn đã nhận thưởng",
        string.Empty
    };

    public static string[] LuckyBoxShare =
    {
        "Chia sẻ",
        string.Empty
    };

    public static string[] LuckyBoxCancel =
    {
        "Đóng",
        string.Empty
    };

    public static string[] LuckyBoxTurn =
    {
        "Lượt",
        string.Empty
    };

    /// <summary>
    /// The embedded \n breaks the message into two lines in any label that renders newlines, and a
    /// single-line label shows it however that label treats line breaks.
    /// </summary>
    public static string[] LuckyBoxCantSpin =
    {
        "Hết lượt quay.\nVui lòng mua thêm lượt hoặc chờ đến thời gian thưởng tiếp theo.",
        string.Empty
    };

    /// <summary>
    /// Tells the player to log in again to receive free spins. The text only states this and does
    /// not trigger it.
    /// </summary>
    public static string[] LuckyBoxLogOutToAddFreeTurn =
    {
        "Vui lòng đăng nhập lại để nhận lượt quay miễn phí.",
        string.Empty
    };

    /// <summary>
    /// The outer index selects the language, with 0 for Vietnamese and 1 for English as marked.
    /// Each inner list holds 16 phrases in matching order, so ChatSuggetText[0][1] and
    /// ChatSuggetText[1][1] are the same suggestion in two languages. Both lists hold "Hehe" at
    /// index 10. Keep the counts equal when adding phrases, or the shorter list throws
    /// IndexOutOfRangeException at the new index.
    /// </summary>
    public static string[][] ChatSuggetText =
    {
        // VIE
        new string[] {
            "Chơi tất tay?",
            "Chúc may mắn",
            "Cám ơn nhiều",
            "Hãy nhìn đây!",
            "Quả là cao thủ",
            "Đẳng cấp!",
            "Đường cơ đẹp",
            "Chơi tốt đấy",
            "Nhanh nào",
            "Quá rùa!",
            "Hehe",
            "Gà quá",
            "Gậy khủng đấy",
            "Còn phải cố gắng",
            "Chơi tiếp?",
            "Hẹn lần sau nhé!"
        },
        // ENG
        new string[] {
            "Play All-In?",
            "Good luck",
            "Thanks",
            "See my turn!",
            "You're Master",
            "Good job!",
            "Nice shot",
            "Well played",
            "Hurry up!",
            "So lucky!",
            "Hehe",
            "Look like a beginner",
            "Nice stick",
            "Try more",
            "One more game?",
            "See you again, bye!"
        }
    };

    /// <summary>
    /// RankingRich, RankingMaster and RankingOnlineTime are tab captions. Each pairs with a
    /// RankingTitle field of the same suffix that heads that tab's value column.
    /// </summary>
    public static string[] RankingTitle =
    {
        "XẾP HẠNG",
        string.Empty
    };

    public static string[] RankingRich = 
    {
        "ĐẠI GIA",
        string.Empty
    };

    public static string[] RankingMaster =
    {
        "CAO THỦ",
        string.Empty
    };

    /// <summary>
    /// The field name mentions online time but the text is about stars. The matching value header
    /// is RankingTitleOnlineTime.
    /// </summary>
    public static string[] RankingOnlineTime =
    {
        "TOP SAO",
        string.Empty
    };

    public static string[] RankingRank =
    {
        "HẠNG",
        string.Empty
    };

    public static string[] RankingLevel =
    {
        "CẤP ĐỘ",
        string.Empty
    };

    public static string[] RankingName =
    {
        "TÊN NGƯỜI CHƠI",
        string.Empty
    };

    public static string[] RankingAchievement =
    {
        "TRÌNH ĐỘ",
        string.Empty
    };

    public static string[] RankingMoney =
    {
        "SỐ TIỀN THẮNG",
        string.Empty
    };

    /// <summary>
    /// The leading zero in "03" is part of the text, not a formatted number.
    /// </summary>
    public static string[] Ranking3Reward =
    {
        "03 GIẢI THƯỞNG",
        string.Empty
    };

    /// <summary>
    /// Ends with a space so a remaining-time value can follow.
    /// </summary>
    public static string[] RankingTimeLeft =
    {
        "Thời gian còn lại: ",
        string.Empty
    };

    public static string[] RankingTitleRich =
    {
        "TÀI SẢN",
        string.Empty
    };

    public static string[] RankingTitleMaster =
    {
        "TIỀN THẮNG",
        string.Empty
    };

    public static string[] RankingTitleOnlineTime =
    {
        "SỐ SAO",
        string.Empty
    };

    public static string[] BuyVIPTitle =
    {
        "MUA VIP",
        string.Empty
    };

    public static string[] BuyVIPButton =
    {
        "MUA",
        string.Empty
    };

    /// <summary>
    /// Shares its text with BuySkinnyTimeLeftDay as a separate array.
    /// </summary>
    public static string[] BuyVIPDays =
    {
        "Ngày",
        string.Empty
    };

    public static string[] BuyVIPNotEnough = 
    {
        "Không đủ kim cương để mua vip",
        string.Empty
    };

    public static string[] BuyVIPSuccess =
    {
        "MUA VIP THÀNH CÔNG",
        string.Empty
    };

    public static string[] BuyVIPTimeLeft =
    {
        "Thời gian còn:",
        string.Empty
    };

    public static string[] BuyVIPBuyDone =
    {
        "ĐÃ MUA",
        string.Empty
    };

    /// <summary>
    /// {0} takes the package name and {1} the price. string.Format(BuyVIPConfirm[0],
    /// TypeVIPWeek[0], 50) yields "Bạn có đồng ý sử dụng gói VIP Tuần với giá 50?".
    /// </summary>
    public static string[] BuyVIPConfirm =
    {
        "Bạn có đồng ý sử dụng gói {0} với giá {1}?",
        string.Empty
    };

    /// <summary>
    /// A fixed warning that buying a new VIP package ends the current one. The rule itself lives
    /// wherever purchases are handled.
    /// </summary>
    public static string[] BuyVIPWarning =
    {
        "Lưu ý: Các gói VIP đang sử dụng sẽ mất hiệu lực khi bạn đăng ký gói VIP mới",
        string.Empty
    };

    /// <summary>
    /// Lowercase unit words for placing after amounts. For example, 200 + " " + GoldUnit[0] gives
    /// "200 xu".
    /// </summary>
    public static string[] GoldUnit =
    {
        "xu",
        string.Empty
    };

    public static string[] DiamondUnit =
    {
        "kim cương",
        string.Empty
    };

    /// <summary>
    /// The DailyLoginReward fields caption the daily reward panel. DailyLoginRewardToday marks the
    /// current day's slot.
    /// </summary>
    public static string[] DailyLoginRewardTitle =
    {
        "Thưởng đăng nhập hàng ngày",
        string.Empty
    };

    public static string[] DailyLoginRewardGetReward =
    {
        "NHẬN THƯỞNG",
        string.Empty
    };

    public static string[] DailyLoginRewardToday =
    {
        "Hôm nay",
        string.Empty
    };

    /// <summary>
    /// {0} takes the number of spins. string.Format(MiniGameBuyDiamond1[0], 10) gives "MUA 10 LƯỢT
    /// QUAY".
    /// </summary>
    public static string[] MiniGameBuyDiamond1 =
    {
        "MUA {0} LƯỢT QUAY",
        string.Empty
    };

    public static string[] DialogBuyTurnContent =
    {
        "Bạn không đủ kim cương để mua lượt quay",
        string.Empty
    };

    /// <summary>
    /// ButtonTut matches TutorialTitle, and ButtonRule matches RuleTitle. The button and the panel
    /// title are kept as separate fields.
    /// </summary>
    public static string[] ButtonTut =
    {
        "HƯỚNG DẪN CHƠI",
        string.Empty
    };

    public static string[] ButtonRule =
    {
        "LUẬT CHƠI",
        string.Empty
    };

    public static string[] TutorialTitle =
    {
        "HƯỚNG DẪN CHƠI",
        string.Empty
    };

    public static string[] RuleTitle =
    {
        "LUẬT CHƠI",
        string.Empty
    };

    public static string[] TitleChangeAdward =
    {
        "TIÊU XU",
        string.Empty
    };

    /// <summary>
    /// TotalGoldChangeAdward and MoneyChangeAdward are captions on the spending screen, and
    /// ButtonChangeAdward is its action button.
    /// </summary>
    public static string[] TotalGoldChangeAdward =
    {
        "Tổng số Xu",
        string.Empty
    };

    public static string[] MoneyChangeAdward =
    {
        "Giá trị",
        string.Empty
    };

    public static string[] ButtonChangeAdward =
    {
        "Tiêu xu",
        string.Empty
    };

    public static string[] LabelCardNumber =
    {
        "Số thẻ",
        string.Empty
    };

    /// <summary>
    /// This prefix is concatenated into five arrays: the four card buttons below and
    /// AdwardInfoCard. It must stay declared above them, because static field initializers run in
    /// textual order. If it were declared after them it would still be null when they are built,
    /// and the concatenation would silently drop it.
    /// </summary>
    public static string strla = "Thẻ";

    /// <summary>
    /// strtel, strvi, strmo and strit are each the tail of one button label below. As with strla,
    /// they must be declared before the arrays that read them.
    /// </summary>
    public static string strtel = "iettel";

    public static string strvi = "ina";

    public static string strmo = "obi";

    public static string strit = "T";

    /// <summary>
    /// Joins strla, the literal " V" and strtel once, at static initialization. Reassigning strla
    /// or strtel later does not change this array's stored text.
    /// </summary>
    public static string[] ButtonViettelChangeAdward =
    {
        strla + " V" + strtel,
        string.Empty
    };

    /// <summary>
    /// Built the same way from strla, " V" and strvi. Its text is fixed as soon as the class
    /// initializes.
    /// </summary>
    public static string[] ButtonvinaChangeAdward =
    {
        strla + " V" + strvi,
        string.Empty
    };

    /// <summary>
    /// Joins strla, " M" and strmo. Like its siblings, it is evaluated once and not recomputed.
    /// </summary>
    public static string[] ButtonMobiChangeAdward =
    {
        strla + " M" + strmo,
        string.Empty
    };

    /// <summary>
    /// Joins strla, " BI" and strit, so the text ends with the letters BIT, matching the name used
    /// in BuyGoldDiamondDialogBITTitle.
    /// </summary>
    public static string[] ButtonBITChangeAdward =
    {
        strla + " BI" + strit,
        string.Empty
    };

    /// <summary>
    /// A plain literal. Unlike the four buttons above, it takes nothing from the short string
    /// fields.
    /// </summary>
    public static string[] ButtonItemChangeAdward =
    {
        "Vật Phẩm",
        string.Empty
    };

    /// <summary>
    /// {0} takes the Xu amount and {1} the reward name. The \n puts the reward on its own line.
    /// string.Format(AdwardDialogTitle[0], 50000, "X") gives "Bạn muốn đổi 50000 Xu lấy", a line
    /// break, then "X?".
    /// </summary>
    public static string[] AdwardDialogTitle =
    {
        "Bạn muốn đổi {0} Xu lấy \n{1}?",
        string.Empty
    };

    /// <summary>
    /// AdwardDialogTitleInsertCard and AdwardDialogTitleCancel are yes-or-no questions.
    /// AdwardCancelLabel and AdwardInsertedLabel are the matching status words.
    /// </summary>
    public static string[] AdwardDialogTitleInsertCard =
    {
        "Quý khách có muốn mua xu nhanh không?",
        string.Empty
    };

    public static string[] AdwardDialogTitleCancel =
    {
        "Quý khách có muốn hủy tiêu xu không?",
        string.Empty
    };

    public static string[] AdwardCancelLabel =
    {
        "Đã hủy",
        string.Empty
    };

    public static string[] AdwardInsertedLabel =
    {
        "Đã mua",
        string.Empty
    };

    public static string[] AdwardPackageName =
    {
        "Tên gói",
        string.Empty
    };

    /// <summary>
    /// Appends strla once at initialization, so it shares strla's word with the four card buttons.
    /// It is evaluated after them because it appears later in the file.
    /// </summary>
    public static string[] AdwardInfoCard =
    {
        "Thông tin " + strla,
        string.Empty
    };

    public static string[] AdwardHisTitle =
    {
        "LỊCH SỬ TIÊU XU",
        string.Empty
    };

    public static string[] AdwardButtonAdward =
    {
        "TIÊU XU",
        string.Empty
    };

    /// <summary>
    /// {0} takes the required level and {1} the room name. string.Format(TypeRoomRQLevel[0], 10,
    /// "B") gives "Bạn phải đạt Level 10 để vào cửa B".
    /// </summary>
    public static string[] TypeRoomRQLevel =
    {
        "Bạn phải đạt Level {0} để vào cửa {1}",
        string.Empty
    };

    /// <summary>
    /// TypeRoomRQDiamond and TypeRoomRQGold share the layout of TypeRoomRQLevel. {0} is the amount
    /// required and {1} is the room name.
    /// </summary>
    public static string[] TypeRoomRQDiamond =
    {
        "Bạn chưa đủ {0} Kim Cương để vào cửa {1}",
        string.Empty
    };

    public static string[] TypeRoomRQGold =
    {
        "Bạn chưa đủ {0} Xu để vào cửa {1}",
        string.Empty
    };

    public static string[] TypeRoomRQVIP =
    {
        "Bạn phải là VIP mới được chơi cửa này",
        string.Empty
    };

    /// <summary>
    /// TypeVIPDay, TypeVIPWeek and TypeVIPMonth are package names. They fit the {0} of
    /// BuyVIPConfirm.
    /// </summary>
    public static string[] TypeVIPDay =
    {
        "VIP Ngày",
        string.Empty
    };

    public static string[] TypeVIPWeek =
    {
        "VIP Tuần",
        string.Empty
    };

    public static string[] TypeVIPMonth =
    {
        "VIP Tháng",
        string.Empty
    };

    /// <summary>
    /// FBShareTitle and FBShareContent hold identical text as separate arrays, so the share title
    /// and body can diverge later.
    /// </summary>
    public static string[] FBShareNameGame =
    {
        "Bida bài",
        string.Empty
    };

    public static string[] FBShareTitle =
    {
        "Chơi Bida cùng các cơ thủ",
        string.Empty
    };

    public static string[] FBShareContent =
    {
        "Chơi Bida cùng các cơ thủ",
        string.Empty
    };

    /// <summary>
    /// UnitBillion, UnitMillion and UnitThousand are short suffixes for large amounts. UnitMillion
    /// holds the same letter as strit, but the two fields are independent.
    /// </summary>
    public static string[] UnitBillion =
    {
        "Tỉ",
        string.Empty
    };

    public static string[] UnitMillion =
    {
        "T",
        string.Empty
    };

    public static string[] UnitThousand =
    {
        "N",
        string.Empty
    };

    /// <summary>
    /// PockerQuy and PockerAuto are captions for one mini game. The misspelled-looking prefix is
    /// simply the field name used by callers.
    /// </summary>
    public static string[] PockerQuy =
    {
        "Quỹ",
        string.Empty
    };

    public static string[] PockerAuto =
    {
        "Tự động quay",
        string.Empty
    };

    public static string[] MiniGameCantChangeWhilePlay =
    {
        "Không thể đổi mức cược khi đang chơi",
        string.Empty
    };

    /// <summary>
    /// MiniGameNotEnoughMoney1 is a general balance message. MiniGameNotEnoughMoney states a 100 Xu
    /// minimum that exists only as text here.
    /// </summary>
    public static string[] MiniGameNotEnoughMoney1 =
    {
        "Bạn không đủ số dư tài khoản",
        string.Empty
    };

    public static string[] MiniGameNotEnoughMoney =
    {
        "Bạn phải đặt lớn hơn 100 Xu để chơi",
        string.Empty
    };

    /// <summary>
    /// States a one-diamond minimum as text. Changing the number here does not change any limit.
    /// </summary>
    public static string[] MiniGameNotEnoughJewel =
    {
        "Bạn phải đặt lớn 1 Kim Cương để chơi",
        string.Empty
    };

    public static string[] MiniGameNotResponse =
    {
        "Mạng lỗi, bạn có thể quay lại",
        string.Empty
    };

    public static string[] MiniGameCanotChangeMType =
    {
        "Bạn phải dừng quay để chuyển phòng",
        string.Empty
    };

    public static string[] MiniGameWait =
    {
        "Bạn vui lòng đợi một chút",
        string.Empty
    };

    /// <summary>
    /// MiniGameNHTTLat, Rut, Theo, Bo and Cuoc are five one-word action captions for the same mini
    /// game, each in its own array.
    /// </summary>
    public static string[] MiniGameNHTTLat =
    {
        "Lật",
        string.Empty
    };

    public static string[] MiniGameNHTTRut =
    {
        "Rút",
        string.Empty
    };

    public static string[] MiniGameNHTTTheo =
    {
        "Theo",
        string.Empty
    };

    public static string[] MiniGameNHTTBo =
    {
        "Bỏ",
        string.Empty
    };

    public static string[] MiniGameNHTTCuoc =
    {
        "Cược",
        string.Empty
    };

    /// <summary>
    /// The MiniGameBauCua fields are status messages for one betting mini game. They cover the
    /// closed window, a successful bet, a prompt to choose, a confirm request, a single re-bet
    /// limit and missing bet data.
    /// </summary>
    public static string[] MiniGameBauCuaTimeEnd =
    {
        "Hết thời gian đặt cửa",
        string.Empty
    };

    public static string[] MiniGameBauCuaPutOk =
    {
        "Đặt cửa thành công",
        string.Empty
    };

    public static string[] MiniGameBauCuaPut =
    {
        "Xin vui lòng chọn cửa để đặt",
        string.Empty
    };

    public static string[] MiniGameBauCuaYeuCauXN =
    {
        "Nhấn xác nhận để hoàn tất",
        string.Empty
    };

    /// <summary>
    /// The "only once" in this message is text. Enforcing a single re-bet is not something this
    /// class does.
    /// </summary>
    public static string[] MiniGameBauCuaChiDL1 =
    {
        "Chỉ được đặt lại 1 lần",
        string.Empty
    };

    public static string[] MiniGameBauCuaNoData =
    {
        "Chưa có dữ liệu đặt cửa",
        string.Empty
    };

    public static string[] MiniGameBauCuaVanTruocChuaDat =
    {
        "Ván trước bạn chưa đặt cửa",
        string.Empty
    };

    /// <summary>
    /// The last entry keeps the same two-slot layout as the rest, so reading slot 1 returns the
    /// empty string.
    /// </summary>
    public static string[] MiniCanotBet =
    {
        "Hệ thống đã dừng nhận đặt cửa",
        string.Empty
    };

}
