using System;
using System.Text;

namespace ElbeTix
{
    public class RandomUtil
    {
        /// <summary>
        /// Characters run from 48 to 126 ('0' to '~'). NextDouble is below 1, so the cast never
        /// reaches 127.
        /// </summary>
        public static string rand(int num)
        {
            //default length is 8
            if (num <= 0)
                num = 8;

            Random ro = new Random();

            byte[] buffer = new byte[num];
            for (int i = 0; i < num; i++)
            {
                //ascii table bet. 48-127. See http://asciitable.com
                //some are not used
                buffer[i] = (byte)((ro.NextDouble() * 79) + 48);
            }

            return Encoding.ASCII.GetString(buffer);
        }
    }
}
