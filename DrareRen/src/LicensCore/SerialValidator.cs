/*
 * Checks a serial against a system key: each hex digit of the key, shifted by its position and a
 * checksum, must match the serial letter at that position, read as A=0. Any exception, such as a
 * non-hex key character or a serial shorter than the key, yields false.
 */
using System;


namespace LicensCore
{
    public class SerialValidator
    {
        //这个静态方法用于由系统的特征码和用户输入的序列号来验证注册码的合法性
        public static bool ValidateSerialKey(string systemKey, string serialKey)
        {
            return CheckSerialNumberLogic(systemKey, serialKey);
        }

        //Logic 用于实际的验证码和序列号的校验 
        private static bool CheckSerialNumberLogic(string serialNumberCheck, string serialNumberCheckCode)
        {
            try
            {
                // A blank key must be rejected here, since an empty array would skip the loop in
                // Validate and return true.
                if (serialNumberCheck.Trim().Length == 0)
                    return false;

                int[] serialNumberCheckArray = ConvertStringToIntArrayNumberOnly(serialNumberCheck);
                int[] serialNumberCheckCodeArray = ConvertStringToIntArrayAlphaOnly(serialNumberCheckCode);

                return Validate(serialNumberCheckArray, serialNumberCheckCodeArray);
            }
            catch (Exception)
            {
                return false;
            }
        }


        //Converts a hexadecimal string into a decimal array.
        private static int[] ConvertStringToIntArrayNumberOnly(string serialNumber)
        {
            int[] result = new int[serialNumber.Length];
            for (int i = 0; i < serialNumber.Length; i++)
            {
                result[i] = int.Parse(serialNumber[i].ToString(), System.Globalization.NumberStyles.HexNumber);
            }
            return result;
        }

        //Converts a string into a decimal array.
        //A..Z---(转换)->0..25
        private static int[] ConvertStringToIntArrayAlphaOnly(string serialNumberCheckCode)
        {
            int[] result = new int[serialNumberCheckCode.Length];
            for (int i = 0; i < serialNumberCheckCode.Length; i++)
            {
                // 'A'..'P' map to 0..15; other characters fall outside that range and never match
                // a mod-16 result.
                result[i] = serialNumberCheckCode[i] - 65;
            }
            return result;
        }

        
        private static bool Validate(int[] serialNumber, int[] serialNumberCheckCode)
        {
            int sum = GetStringSum(serialNumber);
            // Only the key's length is looped, so extra serial letters are ignored.
            for (int i = 0; i < serialNumber.Length; i++)
            {
                if (i % 2 == 0)
                {
                    // Example: key "1A" gives digits [1,10] and sum 13, so position 0 expects
                    // (1+0+13)%16=14 ('O') and position 1 expects (10+1+13)%16=8 ('I'), and the
                    // serial is "OI".
                    if ((serialNumber[i] + i * 2 + sum) % 16 != serialNumberCheckCode[i])
                        return false;
                }
                else
                {
                    if ((serialNumber[i] + i + sum) % 16 != serialNumberCheckCode[i])
                        return false;
                }
            }
            return true;
        }

        
        private static int GetStringSum(int[] serialNumber)
        {
            // The checksum starts from the digit count, so key length shifts every expected
            // letter.
            int length = serialNumber.Length;

            for (int i = 0; i < serialNumber.Length; i++)
            {
                length += serialNumber[i];
            }

            return length % 16;
        }
    }
}
