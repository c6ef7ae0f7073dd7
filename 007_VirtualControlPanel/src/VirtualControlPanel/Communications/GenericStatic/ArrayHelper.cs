/*
 * Copies length elements from offset into a new array: {5,6,7,8}.SubArray(1, 2) gives {6,7};
 * out-of-range requests throw.
 */
using System;
using System.Linq;

namespace VirtualControlPanel.Communications.GenericStatic
{
    public static class ArrayHelper
    {
        // Sub Array from Original Array
        public static T[] SubArray<T>(this T[] array, int offset, int length)
        {
            T[] result = new T[length];
            Array.Copy(array, offset, result, 0, length);
            return result;
        }
    }
}
