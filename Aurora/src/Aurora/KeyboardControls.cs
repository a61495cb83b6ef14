/*
 * Polls Windows key state through GetAsyncKeyState and turns it into a combination code. The list
 * overload of CheckKeys fills one flag per virtual-key code and counts how many are down. Its
 * boolsOut and keyCount then feed ProcessKeys, which matches the pressed set by list position to a
 * code, or -1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace Aurora
{
    public class KeyboardControls
    {
        [DllImport("user32.dll", EntryPoint = "GetAsyncKeyState", SetLastError = true)]
        private static extern short GetAsyncKeyState(int vKey);

        /// <summary>
        /// The result depends only on the current poll: any nonzero state gives true and zero gives
        /// false, so the incoming keyDown never changes the outcome.
        /// </summary>
        public static bool CheckKeys(int vk, bool keyDown)
        {
            // Any nonzero return counts as down, including the low bit Windows sets when the key
            // was pressed since the previous query.
            if (Convert.ToBoolean(GetAsyncKeyState(vk)))
            {
                if (!keyDown)
                {
                    keyDown = true;
                }
            }
            else
            {
                keyDown = false;
            }
            return keyDown;
        }

        public static bool CheckKeys(List<int> vk, List<bool> vk_bools, bool keyDown, out int keyCount, out List<bool> boolsOut)
        {
            keyCount = 0;
            // An empty list or lists of different lengths skip polling; the else branch then hands
            // back a fresh all-false list of the flags' length and leaves the caller's list as it
            // was.
            if (vk.Count > 0 && vk.Count == vk_bools.Count)
            {
                for (int i = 0; i < vk_bools.Count; i++)
                {
                    // Writes into the caller's list in place, so boolsOut is that same list
                    // object.
                    vk_bools[i] = Convert.ToBoolean(GetAsyncKeyState(vk[i]));
                    if (vk_bools[i])
                    {
                        keyCount++;
                    }
                }

                keyDown = keyCount > 0;
            }
            else
            {
                keyDown = false;
                vk_bools = new bool[vk_bools.Count].ToList();
            }

            boolsOut = vk_bools;
            return keyDown;
        }

        /// <summary>
        /// Indexes up to 9, so vk_bools needs at least ten entries. Later matches overwrite earlier
        /// ones: with kCount 2 and flags 0 and 8 set, the result is 9. Any kCount other than 1, 2
        /// or 3 returns -1.
        /// </summary>
        public static int ProcessKeys(List<bool> vk_bools, int kCount)
        {
            int keyCombination = -1;

            if (kCount == 1)
            {
                if (vk_bools[0]) keyCombination = 0;
                if (vk_bools[1]) keyCombination = 1;
                if (vk_bools[2]) keyCombination = 2;
                if (vk_bools[8]) keyCombination = 11111111;
                if (vk_bools[9]) keyCombination = 11111111;
            }

            if (kCount == 2)
            {
                if (vk_bools[0] && vk_bools[2]) keyCombination = 3;
                if (vk_bools[0] && vk_bools[1]) keyCombination = 4;
                if (vk_bools[1] && vk_bools[2]) keyCombination = 5;
                if (vk_bools[0] && vk_bools[5]) keyCombination = 6;
                if (vk_bools[0] && vk_bools[6]) keyCombination = 7;
                if (vk_bools[0] && vk_bools[7]) keyCombination = 8;
                if (vk_bools[0] && vk_bools[8]) keyCombination = 9;
                if (vk_bools[0] && vk_bools[9]) keyCombination = 10;
            }

            if (kCount == 3)
            {
                if (vk_bools[0] && vk_bools[2] && vk_bools[3]) keyCombination = 11;
                if (vk_bools[0] && vk_bools[2] && vk_bools[4]) keyCombination = 12;
                if (vk_bools[0] && vk_bools[1] && vk_bools[2]) keyCombination = 13;
            }

            return keyCombination;
        }
    }
}
