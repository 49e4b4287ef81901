/*
 * Turns a localized price string into one showing a twelfth of that amount, keeping the currency
 * text before or after the number as in the input.
 */
using System;
namespace ArtImageGenerator.Common
{
    public class Utils
    {
        /// <summary>
        /// Example: "$59.99" splits into "$" and "59.99"; 59.99 / 12 = 4.99916…, which rounds (to
        /// even on midpoints) to 5.00, and since the input starts with a non-digit the result is "$
        /// 5.00". Parsing follows the current culture's separators, and input without digits fails
        /// in decimal.Parse.
        /// </summary>
        public static string ParseCurrency(string currencyString)
        {
            string r = GetNonDigitString(currencyString).Trim();
            decimal d = decimal.Parse(GetDigitString(currencyString)) / 12;

            // Determine if formatting is "1,123.45 TICKER" or "TICKER 1,123.45"
            string result;
            if (IsFirstDigit(currencyString.Trim()))
                result = string.Format("{0} {1}", decimal.Round(d, 2), r);
            else
                result = string.Format("{0} {1}", r, decimal.Round(d, 2));

            Console.WriteLine(result);
            return result;
        }

        public static string GetDigitString(string currencyString)
        {
            string retstring = "";

            foreach (char c in currencyString)
                if (Char.IsNumber(c) || c == ',' || c == '.')
                    retstring += c;
            return retstring;
        }

        /// <summary>
        /// Keeps every character GetDigitString drops, spaces included, which is why ParseCurrency
        /// trims the result.
        /// </summary>
        public static string GetNonDigitString(string currencyString)
        {
            string retstring = "";

            foreach (char c in currencyString)
                if (!Char.IsNumber(c) && c != ',' && c != '.')
                    retstring += c;

            return retstring;
        }

        public static bool IsFirstDigit(string currencyString)
        {
            return Char.IsNumber(currencyString[0]);
        }
    }
}
