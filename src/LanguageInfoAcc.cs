/*
 * Fills the static captions of the account panel from DefineLanguage arrays indexed by
 * GlobalVariable.Instance.indexLanguage. The full InfoAcc mode sets the top bar, middle, history
 * and unit labels. Dialog mode sets only the unit labels and the skinny caption, and puts the
 * level caption into labelButtonAchievment. The texts are set only in Start.
 */
using UnityEngine;
using SimpleJSON;

public class LanguageInfoAcc : MonoBehaviour
{


    /// <summary>
    /// Chooses which caption groups Start fills. In Dialog mode the top bar, middle and history
    /// labels are left as they are.
    /// </summary>
    public InfoAcc.PanelInfoType infoType;

    //Top bar
    public UILabel titlePanel;
    public UILabel labelButtonTransferGold;
    public UILabel labelButtonFriend;
    public UILabel labelButtonAchievment;
    public UILabel labelButtonSchedule;
    //end

    //Mid
    public UILabel labelLevel;
    public UILabel labelSkinnyUsed;
    public UILabel labelID;
    //end

    //donvi
    public UILabel donviTranUNhanhNhat;
    public UILabel donviTongSoTran;
    public UILabel donviSoCoTrungBinh1TranU;
    public UILabel donviSoCoTrungbinh1Tran;
    public UILabel donviThangLienTiepNhieuNhat;
    public UILabel donviThangLienTiep;
    public UILabel donviTiLeTranThuaViSEO;
    public UILabel donviTiLeTranMOM;
    public UILabel donviSoSeoTrungBinh1Tran;
    public UILabel donviSolaTrungBinh1Tran;

    //Bottom
    public UILabel labelButtonShowFull;
    public UILabel labelLabelShowFull;

    //top bar history
    public UILabel labelHistoryTitle;
    public UILabel labelButtonHisFriend;
    public UILabel labelButtonHisAchie;
    public UILabel labelButtonHisHis;
    //end

    //Top Table
    public UILabel labelTTBanChoi;
    public UILabel labelCuocLaCuocLo;
    public UILabel labelDuongDan;
    public UILabel labelChiTiet;
    public UILabel labelThoiGian;


    void Start()
    {
        if (infoType == InfoAcc.PanelInfoType.InfoAcc)
        {
            InitLabelTopBar(GlobalVariable.Instance.indexLanguage);
            InitLabelMid(GlobalVariable.Instance.indexLanguage);
            InitLabelHistoryDT(GlobalVariable.Instance.indexLanguage); 
            InitLabelDV(GlobalVariable.Instance.indexLanguage);
        }
        else
        {
            // In Dialog mode labelButtonAchievment carries the level caption instead of the
            // achievement button text.
            InitLabelDV(GlobalVariable.Instance.indexLanguage);
            labelSkinnyUsed.text = DefineLanguage.InfoAccSkinnyUsed[GlobalVariable.Instance.indexLanguage];
            labelButtonAchievment.text = DefineLanguage.InfoAccLevel[GlobalVariable.Instance.indexLanguage];
        }

    }

    void InitLabelTopBar(int indexLanguage)
    {
        titlePanel.text = DefineLanguage.InfoAccTitlePanel[indexLanguage];
        labelButtonFriend.text = DefineLanguage.InfoAccButtonFriend[indexLanguage];
        labelButtonAchievment.text = DefineLanguage.InfoAccButtonAchievement[indexLanguage];
        labelButtonSchedule.text = DefineLanguage.InfoAccButtonSchedule[indexLanguage];
    }

    void InitLabelMid(int indexLanguage)
    {
        labelLevel.text = DefineLanguage.InfoAccLevel[indexLanguage];
        labelSkinnyUsed.text = DefineLanguage.InfoAccSkinnyUsed[indexLanguage];
        labelID.text = DefineLanguage.InfoAccID[indexLanguage];
    }

    /// <summary>
    /// The history view has its own top bar, which gets the same title and button texts as the info
    /// top bar; the table column headers follow below it.
    /// </summary>
    void InitLabelHistoryDT(int indexLanguage)
    {
        labelHistoryTitle.text = DefineLanguage.InfoAccTitlePanel[indexLanguage];
        labelButtonHisFriend.text = DefineLanguage.InfoAccButtonFriend[indexLanguage];
        labelButtonHisAchie.text = DefineLanguage.InfoAccButtonAchievement[indexLanguage];
        labelButtonHisHis.text = DefineLanguage.InfoAccButtonSchedule[indexLanguage];
        labelTTBanChoi.text = DefineLanguage.InfoAccTTBanChoi[indexLanguage];
        labelCuocLaCuocLo.text = DefineLanguage.InfoAccCuocLaCuocLo[indexLanguage];
        labelDuongDan.text = DefineLanguage.InfoAccDuongDan[indexLanguage];
        labelChiTiet.text = DefineLanguage.InfoAccChiTiet[indexLanguage];
        labelThoiGian.text = DefineLanguage.InfoAccThoiGian[indexLanguage];
    }

    /// <summary>
    /// Unit suffixes shown after the statistic values, in the same [CDFE02] color as the values.
    /// Three labels share the InfoAccDVCo unit and four share InfoAccDVTran.
    /// </summary>
    void InitLabelDV(int indexLanguage)
    {
        donviTranUNhanhNhat.text = "[CDFE02]"+DefineLanguage.InfoAccDVCo[indexLanguage];
        donviTongSoTran.text = "[CDFE02]"+DefineLanguage.InfoAccDVTran[indexLanguage];
        donviSoCoTrungBinh1TranU.text = "[CDFE02]"+DefineLanguage.InfoAccDVCo[indexLanguage];
        donviSoCoTrungbinh1Tran.text = "[CDFE02]"+DefineLanguage.InfoAccDVCo[indexLanguage];
        donviThangLienTiepNhieuNhat.text = "[CDFE02]"+DefineLanguage.InfoAccDVTran[indexLanguage];
        donviThangLienTiep.text = "[CDFE02]"+DefineLanguage.InfoAccDVTran[indexLanguage];
        donviTiLeTranThuaViSEO.text = "[CDFE02]"+DefineLanguage.InfoAccDVTran[indexLanguage];
        donviSoSeoTrungBinh1Tran.text = "[CDFE02]"+DefineLanguage.InfoAccDVSeo[indexLanguage];
        donviSolaTrungBinh1Tran.text = "[CDFE02]"+DefineLanguage.InfoAccDVLa1Tran[indexLanguage];
    }

}
