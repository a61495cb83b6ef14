using System;
using Color = System.Drawing.Color;

namespace Aurora.PainterlyTypes
{
    public class Painting
    {

        // Aurora gradient: purple, blue, cyan, green, white
        public static Color AuroraColor(float t)
        {
            t = Math.Max(0, Math.Min(1, t)); // Ensure 0-1 range

            Color c1, c2;
            float blend;

            if (t < 0.25f)
            {
                c1 = Color.FromArgb(180, 0, 255); // Purple
                c2 = Color.FromArgb(0, 100, 255); // Blue
                blend = t / 0.25f;
            }
            else if (t < 0.5f)
            {
                c1 = Color.FromArgb(0, 100, 255); // Blue
                c2 = Color.FromArgb(0, 255, 200); // Cyan
                blend = (t - 0.25f) / 0.25f;
            }
            else if (t < 0.75f)
            {
                c1 = Color.FromArgb(0, 255, 200); // Cyan
                c2 = Color.FromArgb(120, 255, 0); // Green
                blend = (t - 0.5f) / 0.25f;
            }
            else
            {
                c1 = Color.FromArgb(120, 255, 0); // Green
                c2 = Color.FromArgb(255, 255, 255); // White
                blend = (t - 0.75f) / 0.25f;
            }

            int r = (int)(c1.R + (c2.R - c1.R) * blend);
            int g = (int)(c1.G + (c2.G - c1.G) * blend);
            int b = (int)(c1.B + (c2.B - c1.B) * blend);

            return Color.FromArgb(r, g, b);
        }

        public static Color RedAuroraColor(float t)
        {
            t = Math.Max(0, Math.Min(1, t)); // Ensure 0-1 range

            // Define the colors in sequence
            Color[] colors = new Color[]
            {
                Color.FromArgb(255, 105, 180), // Pink
                Color.FromArgb(255, 165, 0),   // Orange
                Color.FromArgb(255, 0, 0),     // Red
                Color.FromArgb(128, 0, 128),   // Purple
                Color.FromArgb(0, 0, 255),     // Blue
                Color.FromArgb(173, 216, 230), // Light Blue
                Color.FromArgb(255, 255, 255)  // White
            };

            // Calculate which segment we're in
            int numSegments = colors.Length - 1;
            float segmentT = t * numSegments;
            int segment = (int)Math.Floor(segmentT);
            float localT = segmentT - segment;

            // Clamp to the last segment if t is 1.0
            if (segment >= numSegments)
            {
                return colors[numSegments];
            }

            // Interpolate between the two colors in this segment
            Color c1 = colors[segment];
            Color c2 = colors[segment + 1];

            int r = (int)(c1.R + (c2.R - c1.R) * localT);
            int g = (int)(c1.G + (c2.G - c1.G) * localT);
            int b = (int)(c1.B + (c2.B - c1.B) * localT);

            return Color.FromArgb(r, g, b);
        }

        public static Color PinkAuroraColor(float t)
        {
            t = Math.Max(0, Math.Min(1, t)); // Ensure 0-1 range

            // Define the colors in sequence (starting with pink instead of red)
            Color[] colors = new Color[]
            {
                Color.FromArgb(255, 0, 255),   // Magenta Pink
                Color.FromArgb(180, 0, 255),   // Purple
                Color.FromArgb(0, 100, 255),   // Blue
                Color.FromArgb(0, 255, 200),   // Cyan
                Color.FromArgb(173, 216, 230), // Light Blue
                Color.FromArgb(255, 255, 255)  // White
            };

            // Calculate which segment we're in
            int numSegments = colors.Length - 1;
            float segmentT = t * numSegments;
            int segment = (int)Math.Floor(segmentT);
            float localT = segmentT - segment;

            // Clamp to the last segment if t is 1.0
            if (segment >= numSegments)
            {
                return colors[numSegments];
            }

            // Interpolate between the two colors in this segment
            Color c1 = colors[segment];
            Color c2 = colors[segment + 1];

            int r = (int)(c1.R + (c2.R - c1.R) * localT);
            int g = (int)(c1.G + (c2.G - c1.G) * localT);
            int b = (int)(c1.B + (c2.B - c1.B) * localT);

            return Color.FromArgb(r, g, b);
        }
    }
}
