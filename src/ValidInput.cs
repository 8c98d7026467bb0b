/*
 * Static input checks. The bool methods report whether a string matches a pattern, while the user
 * name, password and minimum-length checks return an empty string when valid or a localized
 * DefineLanguage message otherwise. All methods except the user name and password checks throw on
 * null input.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class ValidInput  {
    public enum TextType
    {
        UserName,
        Password,
        Email,
    }

    /// <summary>
    /// Check Valid Email
    /// Dung Regular Expression
    /// </summary>
    /// <param name="email"></param>
    /// <returns></returns>
    public static bool ValidEmail(string email) {
        string pattern = @"^([0-9a-zA-Z]"
                 + @"([-\.\w]*[0-9a-zA-Z])*@([0-9a-zA-Z]"
                + @"[-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,9})$";
        if (Regex.IsMatch(email, pattern)) {
            return true;
        }
        return false;
    }

    public static bool ValidPhone(string email) {
        // The string must be 10 to 13 digits only, so a leading + or any space fails.
        string pattern = @"^[0-9]{10,13}$";
        if (Regex.IsMatch(email, pattern))
        {
            return true;
        }
        return false;
    }

    #region USER NAME + PASSWORD + EMAIL

    /// <summary>
    /// Length 5–30 is checked before the character set, so abc! gets the length message and abcde_
    /// gets the special-character message.
    /// </summary>
    public static string ValidLengthUserName(string text) {
        if (string.IsNullOrEmpty(text)) {
            return DefineLanguage.NotifyAccName [GlobalVariable.Instance.indexLanguage];
        }
        if (text.Length < 5) {
            return DefineLanguage.NotifyAccName [GlobalVariable.Instance.indexLanguage];
        }

        if (text.Length > 30) {
            return DefineLanguage.NotifyAccName [GlobalVariable.Instance.indexLanguage];
        }

        string pattern = @"^[a-zA-Z0-9]+$";
        if (!Regex.IsMatch(text, pattern))
        {
            return DefineLanguage.NotifyAccNameSpecial [GlobalVariable.Instance.indexLanguage];
        }
        return string.Empty;
    }

    public static string ValidPassword(string text) {
        if (string.IsNullOrEmpty(text)) {
            return DefineLanguage.NotifyPassword [GlobalVariable.Instance.indexLanguage];
        }
        if (text.Length < 4)
        {
            return DefineLanguage.NotifyPassword [GlobalVariable.Instance.indexLanguage];
        }

        // Only the space character is checked, and there is no upper length limit.
        if (text.Contains(" "))
        {
            return DefineLanguage.NotifyPasswordHasSpace [GlobalVariable.Instance.indexLanguage];
        }
        return string.Empty;
    }

	/// <summary>
	/// typeName and length are passed to the format as arguments 0 and 1.
	/// </summary>
	public static string ValidLengthText(string text,int length,string typeName){
		if (text.Length<length) {
			return string.Format(DefineLanguage.NotifyContentLargeThan [GlobalVariable.Instance.indexLanguage],typeName,length);
		}
		return string.Empty;
	}
    #endregion


    #region GOLD

    /// <summary>
    /// Check Number
    /// Match Chu so => nieu hon la false
    /// </summary>
    /// <param name="digit"></param>
    /// <returns></returns>
    public static bool ValidDigit(string digit) {
        if (digit.Trim().Length == 0) {
            return false;
        }
        // The emptiness test trims, but the pattern runs on the raw string, so " 12" passes the
        // first check yet fails here.
        string pattern = @"^[0-9]*$";
        if (Regex.IsMatch(digit, pattern))
        {
            return true;
        }
        return false;
    }

    public static bool ValidDigitSplit(string digit)
    {
        if (digit.Trim().Length == 0)
	    {
            return false;
	    }
        // Spaces and commas may appear anywhere, so 1,000 000 passes.
        string pattern = @"^[0-9 ,]*$";
        if (Regex.IsMatch(digit, pattern))
        {
            return true;
        }
        return false;
    }
    #endregion


    /// <summary>
    /// Valid giftcode in gift web
    /// </summary>
    /// <param name="card"></param>
    /// <returns></returns>
    public static bool ValidCard(string card)
    {
        // The length limits apply to the trimmed text, but surrounding spaces still fail the
        // pattern.
        if (card.Trim().Length == 0 || card.Trim().Length > 30)
        {
            return false;
        }
        string pattern = @"^[a-zA-Z0-9]*$";
        if (Regex.IsMatch(card, pattern))
        {
            return true;
        }
        return false;
    }

    public static bool ValidGiftCode(string giftCode)
    {
        if (giftCode.Trim().Length < 5 ||
            giftCode.Trim().Length > 20)
        {
            return false;
        }
        string pattern = @"^[a-zA-Z0-9]*$";
        if (Regex.IsMatch(giftCode, pattern))
        {
            return true;
        }
        return false;
    }
}
