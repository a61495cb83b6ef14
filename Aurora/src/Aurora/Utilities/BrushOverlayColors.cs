/*
 * Picks the brush cursor color from whether a key is held and which brush key code is active. When
 * nothing is pressed, or the code has no case, the cursor stays neutral gray.
 */
using System.Drawing;

namespace Aurora.Utilities
{
    public static class BrushOverlayColors
    {
        public static Color GetCursorColor(bool keydown, int keycode)
        {
            Color result = Color.FromArgb(120, 120, 120);

            if (!keydown)
                return result;

            // Codes 3 and 4, as well as 13, fall through to the gray default.
            switch (keycode)
            {
                case 0: // lighten
                    result = Color.CornflowerBlue;
                    break;

                case 1: // darken
                    result = Color.DeepPink;
                    break;

                case 2:
                    result = Color.ForestGreen;
                    break;

                case 5:
                    result = Color.Orange;
                    break;
            }

            return result;
        }
    }
}
