using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Runtime.InteropServices;

namespace EZStoredProc
{
    /// <summary>
    /// Static helpers only, with no state apart from the character list and MagicKey.
    /// </summary>
    public class CommonFunction
    {
        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);

        // summary:
        //		Is connected to internet
        public static bool IsConnectedToInternet()
        {
            int Desc;
            // Desc receives connection flags but is discarded; only the returned bool is used, and
            // the reserved argument must stay 0.
            return InternetGetConnectedState(out Desc, 0);
        }

        // summary:
        //		Utility to conpute Encrypted String
        // parameters:
        //		- stringToEncrypt: String to be encrypted
        //		- key: the key used in String Encryption
        public static string GetEncryptedString(string stringToEncrypt, int key)
        {
            CryptoSymmetric cryptoSymmetric;
            // The int key is turned into its decimal text, so decrypting needs the same int that
            // was used to encrypt.
            cryptoSymmetric = new CryptoSymmetric(key.ToString());
            return cryptoSymmetric.EncryptString(stringToEncrypt);
        }

        // summary:
        //		Utility to compute decrypted String
        // parameters:
        //		- stringToDecrypt: string to be decrypted
        //		- key: the key that is used to decrypt the string
        public static string GetDecryptedString(string stringToDecrypt, int key)
        {
            CryptoSymmetric cryptoSymmetric;	
            cryptoSymmetric = new CryptoSymmetric(key.ToString());
            return cryptoSymmetric.DecryptString(stringToDecrypt);
        }

        // summary:
        //		Pattern matching for for positive integer (positive whole number or zero)
        // parameters:
        //		- numberString: string to be verified
        public static bool IsPositiveInteger(string numberString)
        {
            // True only for strings made of digits with at least one nonzero digit, so "007"
            // passes and "12a" or an empty string fails.
            System.Text.RegularExpressions.Regex anyNumber = new System.Text.RegularExpressions.Regex("[^0-9]");
            System.Text.RegularExpressions.Regex zero = new System.Text.RegularExpressions.Regex("0*[1-9][0-9]*");
            return !anyNumber.IsMatch(numberString) && zero.IsMatch(numberString);
        }


        // summary:
        //		Pattern matching for an e-mail address (name@domain.tld)
        // parameters:
        //		- emailString: string to be verified
        public static bool IsEmailAddress(string emailString)
        {
            return System.Text.RegularExpressions.Regex.IsMatch(emailString, @"^[^@\s]+@[^@\s]+\.[^@\s]+$");
        }

        /// <summary>
        /// The space is listed, so spaces are removed too; '-', '_' and letters are kept.
        /// </summary>
        private static string nonAlphaNumericStrings = "!@#$%^&*()+=<>?,./|{}[]\\:;\'~` ";
        // summary:
        //		Strip off any offensive characters
        // parameters:
        //		- originalString: string to be tested and stripped off
        public static string StripOffOffensiveCharacters(string originalString)
        {
            StringBuilder stringBuilder;
            stringBuilder = new StringBuilder(originalString);
            return getAlphaNumericString(stringBuilder);
        }

        /// <summary>
        /// Removes one listed character per call and recurses, so depth grows with the number
        /// removed; "a-b c!" becomes "a-bc".
        /// </summary>
        private static string getAlphaNumericString(StringBuilder stringBuilder)
        {
            int indexOf = stringBuilder.ToString().IndexOfAny(nonAlphaNumericStrings.ToCharArray());
            if (indexOf >= 0)
            {
                stringBuilder = stringBuilder.Remove(indexOf, 1);
                return getAlphaNumericString(stringBuilder);
            }
            else
            {
                return stringBuilder.ToString();
            }

        }

        /// <summary>
        /// Public and not readonly, so an assignment changes the value for every later reader.
        /// </summary>
        public static int MagicKey = 51897564;
    }
}
