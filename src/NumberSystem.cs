using System;

namespace LannoVel
{
    /// <summary>
    /// A positional number system whose digits are the characters of an alphabet, in order: the
    /// custom serial counters (serialtype 4, LabelForm.VariableValues.cs) count in it. With the alphabet
    /// "ABC", "A" is 0, "C" is 2 and "BA" is 3.
    /// </summary>
    public class NumberSystem
    {
        private readonly string digits;

        public NumberSystem(string alphabet)
        {
            this.digits = alphabet;
        }

        /// <summary>Reads text as a number; a character outside the alphabet throws.</summary>
        public long FromString(string text)
        {
            long value = 0;
            foreach (char c in text)
            {
                int digit = this.digits.IndexOf(c);
                if (digit < 0)
                {
                    throw new FormatException("'" + c + "' is not a digit of " + this.digits);
                }
                value = value * this.digits.Length + digit;
            }
            return value;
        }

        /// <summary>Writes a number with the alphabet's digits, without padding.</summary>
        public string ToString(long value)
        {
            string text = "";
            do
            {
                text = this.digits[(int)(value % this.digits.Length)] + text;
                value /= this.digits.Length;
            }
            while (value > 0);
            return text;
        }
    }
}
