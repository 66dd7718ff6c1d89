using System.Text.RegularExpressions;

namespace NNViewModel.Converters
{
    /// <summary>
    /// Checks text as a phone number a message can be sent to.
    /// </summary>
    public static class StringToPhoneConverter
    {
        /// <summary>
        /// Spaces are ignored; the rest is '+' or '0' followed by 5 to 14 digits, so "07700 900123"
        /// and "+447700900123" pass while "7700900123" and "0770-900" do not.
        /// </summary>
        public static bool IsValid(string phoneNumber)
        {
            if (string.IsNullOrEmpty(phoneNumber)) return false;
            return Regex.IsMatch(phoneNumber.Replace(" ", ""), @"^[+0][0-9]{5,14}$");
        }
    }
}
