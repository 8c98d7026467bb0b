/*
 * Fills the labels of the start, login, register, password-reset and quit panels with text from
 * the DefineLanguage tables when the scene starts. Each table is indexed by the static
 * indexLanguage, which Start passes to all five init methods. The text is set once, so changing
 * indexLanguage later does not relabel these panels.
 */
using UnityEngine;

public class Language : MonoBehaviour {

    /// <summary>
    /// Index into every DefineLanguage table used here; an out-of-range value throws on the first
    /// lookup. Being static, it is shared by all instances.
    /// </summary>
    public static int indexLanguage = 0;

    /// <summary>
    /// All labels are inspector references; one left unassigned makes its init method throw and
    /// stops the methods called after it in Start.
    /// </summary>
    public UILabel startLoginButtonPlay;
    public UILabel startLoginButtonLoginNormal;
    public UILabel startLoginButtonLoginFB;
    public UILabel startLoginButtonRegister;
    public UILabel startLoginLabelHelp;

    public UILabel labelLoginTitle;
    public UILabel labelLoginUserName;
    public UILabel labelLoginPassword;
    public UILabel labelLoginPHUserName;
    public UILabel labelLoginPHPassword;
    public UILabel labelLoginRememberPw;
    public UILabel labelLoginLosePw;
    public UILabel labelLoginBtLogin;
    public UILabel labelLoginBtRegister;

    public UILabel labelRegRegisterTitle;
    public UILabel labelRegUserName;
    public UILabel labelRegPassword;
    public UILabel labelRegRepassword;
    public UILabel labelRegEmail;
    public UILabel labelPHRegUserName;
    public UILabel labelPHRegPassword;
    public UILabel labelPHRegRepassword;
    public UILabel labelPHRegEmail;
    public UILabel labelRegRegister;

    public UILabel labelResetPwUserName;
    public UILabel labelResetPwEmail;
    public UILabel labelResetPwPHUserName;
    public UILabel labelResetPwPHEmail;
    public UILabel labelResetPwTitle;
    public UILabel labelResetPwReset;

    public UILabel labelDialogWarningQuitGame;
    public UILabel labelDialogButtonQuitGame;
    public UILabel labelDialogButtonCancel;

    void Start()
    {
        InitTextPanelStartLogin(indexLanguage);
        InitTextPanelLogin(indexLanguage);
        InitTextPanelRegister(indexLanguage);
        InitTextPanelReset(indexLanguage);
        InitTextDialogQuit(indexLanguage);
    }

    private void InitTextPanelStartLogin(int index)
    {
        startLoginButtonPlay.text = DefineLanguage.BGLoginPlay[index];
        startLoginButtonLoginNormal.text = DefineLanguage.BGLoginLogin[index];
        startLoginButtonLoginFB.text = DefineLanguage.BGLoginLoginFB[index];
        startLoginButtonRegister.text = DefineLanguage.BGLoginRegister[index];
        startLoginLabelHelp.text = DefineLanguage.BGLoginHelp[index];
    }

    private void InitTextPanelLogin(int index)
    {
        labelLoginTitle.text = DefineLanguage.LoginLoginTitle[index];
        labelLoginUserName.text = DefineLanguage.LoginUserName[index];
        labelLoginPassword.text = DefineLanguage.LoginPassWord[index];

        // PlayerPrefs.GetString returns an empty string for a missing key, so the placeholder is
        // set only when no username is saved; otherwise the label keeps its existing text.
        if (PlayerPrefs.GetString("UserName") == string.Empty)
        {
            labelLoginPHUserName.text = DefineLanguage.LoginPHUserName[index];
        }

        // The password placeholder works the same way, keyed on the saved "Password" entry.
        if (PlayerPrefs.GetString("Password") == string.Empty)
        {
            labelLoginPHPassword.text = DefineLanguage.LoginPHPassword[index];
        }
        
        labelLoginRememberPw.text = DefineLanguage.LoginRemember[index];
        labelLoginLosePw.text = DefineLanguage.LoginLosePassword[index];
        labelLoginBtLogin.text = DefineLanguage.LoginLogin[index];
        labelLoginBtRegister.text = DefineLanguage.LoginRegister[index];
    }

    private void InitTextPanelRegister(int index)
    {
        // The register title and the register button both take their text from RegisterRegister.
        labelRegRegisterTitle.text = DefineLanguage.RegisterRegister[index];
        labelRegUserName.text = DefineLanguage.RegisterUserName[index];
        labelRegPassword.text = DefineLanguage.RegisterPassword[index];
        labelRegRepassword.text = DefineLanguage.RegisterRePassword[index];
        labelRegEmail.text = DefineLanguage.RegisterEmail[index];
        labelPHRegUserName.text = DefineLanguage.RegisterPHUserName[index];
        labelPHRegPassword.text = DefineLanguage.RegisterPHPassword[index];
        labelPHRegRepassword.text = DefineLanguage.RegisterPHRePassword[index];
        labelPHRegEmail.text = DefineLanguage.RegisterPHEmail[index];
        labelRegRegister.text = DefineLanguage.RegisterRegister[index];
    }

    private void InitTextPanelReset(int index)
    {
        // Reset panel labels use the same index as the other panels.
        labelResetPwUserName.text = DefineLanguage.ResetUserName[index];
        labelResetPwEmail.text = DefineLanguage.ResetEmail[index];
        labelResetPwPHUserName.text = DefineLanguage.ResetPHUserName[index];
        labelResetPwPHEmail.text = DefineLanguage.ResetPHEmail[index];
        labelResetPwTitle.text = DefineLanguage.ResetTitle[index];
        labelResetPwReset.text = DefineLanguage.ResetReset[index];
    }

    private void InitTextDialogQuit(int index)
    {
        // The quit dialog's warning and both buttons are localised here.
        labelDialogWarningQuitGame.text = DefineLanguage.DialogQuitWarning[index];
        labelDialogButtonQuitGame.text = DefineLanguage.DialogButtonQuit[index];
        labelDialogButtonCancel.text = DefineLanguage.DialogButtonCancel[index];
    }
}
