/*
 * Sizes a sparse brick pool and its hash table from frame to frame, keeping both at powers of two.
 * Each frame the owner passes EnsureCapacityForActiveCount the active count, the brick count of
 * the last solve and whether that solve overflowed. It grows at once on overflow, or when a
 * prediction from a running verts-per-brick average nears capacity. Frames whose solve used under
 * a quarter of MaxBricks are counted, and MaybeShrink lowers MaxBricks only after enough of them
 * in a row. HashCapacity stays at least MaxBricks / MaxLoadFactor and never decreases.
 */
using System;

public sealed class SparseEulerianCapacityController
{
    public int MaxBricks { get; private set; }
    public int HashCapacity { get; private set; }

    public float GrowHeadroom = 1.75f;
    public float ShrinkHeadroom = 2.0f;
    public float MaxLoadFactor = 0.25f;

    public int MinMaxBricks = 4096;
    public int MaxMaxBricks = 1 << 22;

    public int ShrinkAfterStableFrames = 60;
    public float ShrinkIfUnderUtilized = 0.25f;

    float _vertsPerSolveBrickEma = 32.0f; // start conservative
    int _underUtilizedFrames = 0;
    int _lastActiveCount = 0;
    int _lastSolveBrickCount = 0;

    public SparseEulerianCapacityController(int initialMaxBricks, int initialHashCapacity)
    {
        // Example: 5000 stays 5000 after clamping and rounds up to 8192; HashCapacity then becomes
        // at least 8192 / 0.25 = 32768.
        MaxBricks = NextPow2(Clamp(initialMaxBricks, MinMaxBricks, MaxMaxBricks));
        HashCapacity = NextPow2(Math.Max(initialHashCapacity, (int)(MaxBricks / MaxLoadFactor)));
    }

    // Called once per frame by the owner, before solve.
    public bool EnsureCapacityForActiveCount(int activeCount, int lastSolveBrickCount, bool lastOverflowed)
    {
        // If the previous solve overflowed, we MUST grow (deterministic).
        if (lastOverflowed)
        {
            // The target is at least double the current MaxBricks, or double the last solve if
            // that is larger. GrowTo still caps it at MaxMaxBricks, and true is returned whether
            // or not the cap let it grow.
            int targetFromWork = lastSolveBrickCount > 0 ? lastSolveBrickCount * 2 : MaxBricks * 2;
            GrowTo(Math.Max(MaxBricks * 2, targetFromWork));
            _lastActiveCount = activeCount;
            _underUtilizedFrames = 0;
            return true;
        }

        // Update verts/brick estimate from the last frame ratio (stable EMA).
        // ratio = activeVerts / brickCount from last solve.
        if (lastSolveBrickCount > 0 && activeCount > 0)
        {
            float ratio = (float)activeCount / (float)Math.Max(1, lastSolveBrickCount);
            // The old estimate is weighted 0.8 and the new ratio 0.2, so one odd frame moves it
            // little. Example prediction: 10000 active at 32 per brick gives ceil(312.5) = 313,
            // times 1.75 gives 548, plus 1024 gives 1572, under the 3276 grow line for 4096
            // bricks.
            _vertsPerSolveBrickEma = _vertsPerSolveBrickEma * 0.8f + ratio * 0.2f;
        }

        // Predict brickCount from active count (leading indicator).
        int predictedBricks =
              (int)Math.Ceiling((int)Math.Ceiling(activeCount / Math.Max(1.0f, _vertsPerSolveBrickEma)) * GrowHeadroom)
              + 1024;

        // Optional: spike guard (if activeCount jumped a lot, force growth).
        if (_lastActiveCount > 0 && activeCount > _lastActiveCount * 2)
        {
            predictedBricks = (int)(predictedBricks * 1.25f);
        }

        // If predicted bricks exceed 80% of MaxBricks, grow.
        if (predictedBricks > (int)(MaxBricks * 0.8f))
        {
            int target = predictedBricks;
            GrowTo(target);
            _lastActiveCount = activeCount;
            _underUtilizedFrames = 0;
            return true;
        }

        // Track sustained underutilization.
        // Use last solve work as a cheap proxy.
        if (lastSolveBrickCount > 0 && (lastSolveBrickCount < (int)(MaxBricks * ShrinkIfUnderUtilized)))
            _underUtilizedFrames++;
        else
            _underUtilizedFrames = 0;

        _lastActiveCount = activeCount;
        _lastSolveBrickCount = lastSolveBrickCount;
        return false;
    }

    public bool MaybeShrink()
    {
        if (_underUtilizedFrames < ShrinkAfterStableFrames)
            return false;

        int wouldSet = NextPow2(Clamp(
              (int)Math.Ceiling(_lastSolveBrickCount * ShrinkHeadroom) + 1024,
              MinMaxBricks, MaxBricks));

        // Shrinks only to below three quarters of the current size. Example: MaxBricks 65536 and a
        // last solve of 500 give 2024, clamped up to 4096, which passes.
        if (wouldSet <= 0 || wouldSet >= (int)(MaxBricks * 0.75f))
            return false;

        MaxBricks = wouldSet;
        HashCapacity = NextPow2(Math.Max(HashCapacity, (int)(MaxBricks / MaxLoadFactor)));
        _underUtilizedFrames = 0;
        return true;
    }

    void GrowTo(int targetMaxBricks)
    {
        int next = NextPow2(Clamp(targetMaxBricks, MinMaxBricks, MaxMaxBricks));
        if (next <= MaxBricks) return;
        MaxBricks = next;
        HashCapacity = NextPow2(Math.Max(HashCapacity, (int)(MaxBricks / MaxLoadFactor)));
    }

    static int NextPow2(int v)
    {
        if (v <= 1) return 1;
        v--;
        // Smears the highest set bit into every lower bit, so 4999 becomes 8191 and the increment
        // gives 8192; the earlier decrement keeps exact powers such as 4096 unchanged.
        v |= v >> 1; v |= v >> 2; v |= v >> 4; v |= v >> 8; v |= v >> 16;
        v++;
        return v;
    }

    static int Clamp(int v, int lo, int hi) => v < lo ? lo : (v > hi ? hi : v);
}
