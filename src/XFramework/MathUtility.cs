/*
 * Static helpers for angles and digit counts. Two methods shift angles by 360 in one direction,
 * and one counts the base-10 digits of a number.
 */
using UnityEngine;

namespace XFramework
{
    public class MathUtility
    {
        //角度一维化处理
        public static float cover2Angle(float angle)
        {
            if (angle < 0)
            {
                // Only one 360 is added, so -30 becomes 330, but -400 becomes -40.
                return 360 + angle;
            }
            return angle;
        }

        //角度大于300，转换成小于0
        public static float cover2SmallAngle(float angle)
        {
            if (angle > 300)
            {
                // 350 becomes -10; 300 itself is left as it is.
                return angle - 360;
            }
            return angle;
        }

        //获取指定数字的位数,单位基于10
        public static int GetCountOfNumber(float num)
        {
            // The loop divides by 10 until the value drops below 1. For 345: 34.5, then 3.45, then
            // 0.345, which gives 3. Anything under 10, including 0 and negatives, gives 1.
            int count = 1;
            float division = 10;
            num = num / division;
            while (num >= 1)
            {
                count++;
                num = num / division;
            }
            return count;
        }
    }
}
