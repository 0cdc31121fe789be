/*
 * Checks the word-splitting helpers and MINMAXINFO marshaling against hand-packed values, with no
 * window or message loop. One test packs signed coordinates into an IntPtr and reads them back.
 * The other reads ten ints as a MINMAXINFO, edits it and writes it back.
 */
using System;
using System.Runtime.InteropServices;
using Style.Controls;
using Xunit;

namespace Style.Tests
{
    /// <summary>
    /// The rules under the hit-test and maximize jobs; WPF itself does not run here.
    /// </summary>
    public class NativeMethodsTests
    {
        [Fact]
        public void SignedWordsKeepTheSignOfEachCoordinate()
        {
            // A cursor at (-5, 300), packed as Windows packs it: y in the high word, x in the low.
            IntPtr lParam = new IntPtr((300 << 16) | (-5 & 0xFFFF));
            // -5 & 0xFFFF is 0xFFFB, and the cast to short turns it back into -5.
            Assert.Equal(-5, NativeMethods.SignedLOWORD(lParam));
            Assert.Equal(300, NativeMethods.SignedHIWORD(lParam));

            // Here the high word is negative: -20 << 16 sets the upper bits, and shifting right by
            // 16 then truncating to short gives -20.
            lParam = new IntPtr((-20 << 16) | (1700 & 0xFFFF));
            Assert.Equal(1700, NativeMethods.SignedLOWORD(lParam));
            Assert.Equal(-20, NativeMethods.SignedHIWORD(lParam));
        }

        [Fact]
        public void MinMaxInfoIsReadAndWrittenAtWindowsLayout()
        {
            // Ten ints fill the five POINT fields, so 1 and 2 land in ptReserved.
            int[] ints = { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
            IntPtr buffer = Marshal.AllocHGlobal(ints.Length * sizeof(int));
            try
            {
                Marshal.Copy(ints, 0, buffer, ints.Length);
                NativeMethods.MINMAXINFO mmi = (NativeMethods.MINMAXINFO)NativeMethods.PtrToStructure(buffer, typeof(NativeMethods.MINMAXINFO));
                Assert.Equal(3, mmi.ptMaxSize.x);
                Assert.Equal(4, mmi.ptMaxSize.y);
                Assert.Equal(5, mmi.ptMaxPosition.x);
                Assert.Equal(6, mmi.ptMaxPosition.y);

                mmi.ptMaxPosition.x = 0;
                mmi.ptMaxPosition.y = 40;
                mmi.ptMaxSize.x = 1920;
                mmi.ptMaxSize.y = 1040;
                Marshal.StructureToPtr(mmi, buffer, true);

                int[] written = new int[ints.Length];
                Marshal.Copy(buffer, written, 0, written.Length);
                // Only the four ints of ptMaxSize and ptMaxPosition change, which shows the field
                // order and offsets.
                Assert.Equal(new[] { 1, 2, 1920, 1040, 0, 40, 7, 8, 9, 10 }, written);
            }
            finally
            {
                Marshal.FreeHGlobal(buffer);
            }
            // The initializer gives 4 for cbSize, 16 for each RECT and 4 for dwFlags, which is 40.
            Assert.Equal(40, new NativeMethods.MONITORINFO().cbSize);
        }
    }
}
