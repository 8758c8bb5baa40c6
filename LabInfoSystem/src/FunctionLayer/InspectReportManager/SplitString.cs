/*
 * Extracts the trailing number from a sample code such as "N,D00010" and returns -2 when no number
 * can be parsed. GetIntValue and GetIntValueEx scan back from the end over at most seven digit
 * characters. GetIntValueEx also skips leading zeros and reports where the significant digits
 * start. GetIntValueRegex uses the right-to-left regex built in the constructor.
 */
using System.Text.RegularExpressions;

namespace LabInfoSystem.FunctionLayer.InspectReportManager
{
    public class SplitString
    {
        //处理样本的类型比如N,D00010 拆分为N和000000010 数值类型
        public SplitString(int NumLength)
        {
            MaxNumLen = NumLength;
            // Matched right to left, this finds the last run of digits that ends at a word
            // boundary; for "N,D00010" it matches "00010".
            string pattern = @"[0-9]+\b";
            regex = new Regex(pattern, RegexOptions.Singleline | RegexOptions.CultureInvariant | RegexOptions.RightToLeft);
        }
        private int MaxNumLen;
        Regex regex;

        public int GetIntValue(string str)
        {
            //字符串的长度
            int StrLen = str.Length;
            //字符串最后一个字符的下标
            int MaxIndex = StrLen - 1;

            //不能超过7位数
            for (; MaxIndex >= StrLen - 7 && MaxIndex >= 0; MaxIndex--)
            {
                char ch = str[MaxIndex];
                if (!char.IsNumber(ch))
                {
                    break;
                }
            }
            // After the loop, MaxIndex sits one before the first trailing digit, so the increment
            // points at it. For "D00010" the loop stops on 'D' at 0, MaxIndex becomes 1, and the
            // substring "00010" parses to 10. At most seven digits are kept, e.g. "123456789"
            // yields 3456789, so int.Parse cannot overflow.
            MaxIndex++;

            string strNumber = str.Substring(MaxIndex, StrLen - MaxIndex);
            // -2 is the result when there is no trailing digit: the substring is empty and
            // int.Parse throws FormatException.
            int intNumber = -2;
            try
            {
                intNumber = int.Parse(strNumber);
            }
            catch (System.ArgumentException)
            {
                // inumber string must not be null
                //标识是有问题的 
            }
            catch (System.FormatException)
            {
                //number string format Exception
            }

            return intNumber;
        }

        public int GetIntValueEx(string str, out int Index)
        {
            //字符串的长度
            int StrLen = str.Length;
            //字符串最后一个字符的下标
            int MaxIndex = StrLen - 1;
            Index = -1;
            //不能超过7位数
            for (; MaxIndex >= StrLen - 7 && MaxIndex >= 0; MaxIndex--)
            {
                char ch = str[MaxIndex];
                if (!char.IsNumber(ch))
                {
                    break;
                }
            }

                int intNumber = -2;
             try 
              {
            
                // Skips leading zeros but never past the last character, so at least one digit
                // stays. "D00010" gives Index 4 and 10; "D000" gives Index 3 and 0.
                MaxIndex++;
                for (; (MaxIndex != (StrLen - 1)) && str[MaxIndex] == '0'; MaxIndex++)
                {

                }

                Index = MaxIndex;
                string strNumber = str.Substring(MaxIndex, StrLen - MaxIndex);
              
                try
                {
                    intNumber = int.Parse(strNumber);
                }
                catch (System.ArgumentException)
                {
                    // inumber string must not be null
                    //标识是有问题的 
                }
                catch (System.FormatException)
                {
                    //number string format Exception
                }
                
             }

               catch (System.IndexOutOfRangeException) //到最后一个数的时候就会被-1，越界
                {
                    // Reached when the string is empty or ends in a non-digit, e.g. "ND". Index
                    // becomes the string length and the result stays -2.
                    Index = StrLen;
                }
             return intNumber;
        }

        public int GetIntValueRegex(string str)
        {
            System.Text.RegularExpressions.Match m = regex.Match(str);
            int intNumber = -2;
            try
            {
                // A failed match has an empty Value, so int.Parse throws FormatException and -2 is
                // returned.
                intNumber = int.Parse(m.Value);
            }
            catch (System.ArgumentException)
            {
                // inumber string must not be null
                //标识是有问题的 
            }
            catch (System.FormatException)
            {
                //number string format Exception
            }

            return intNumber;
        }
    }
}
