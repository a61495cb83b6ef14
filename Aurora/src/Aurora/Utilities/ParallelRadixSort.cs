/*
 * Sorts an int key array and moves a paired value array with it, using a least-significant-digit
 * radix sort. Each pass counts digits per thread chunk in parallel. It then turns the counts into
 * exclusive offsets ordered by bin and then by thread, and scatters in parallel into a second
 * buffer. Source and destination swap after every pass. If the sorted data ends up in the scratch
 * arrays, it is copied back once at the end.
 */
using System;
using System.Threading.Tasks;

namespace Aurora.Utilities
{
    /// <summary>
    /// Parallel LSD radix sort for int keys with paired values.
    /// </summary>
    public static class ParallelRadixSort
    {
        public static void Sort(
            int[] keys,
            int[] values,
            int bitsPerPass = 8,
            int maxDegreeOfParallelism = -1)
        {
            if (keys == null) throw new ArgumentNullException(nameof(keys));
            if (values == null) throw new ArgumentNullException(nameof(values));
            if (keys.Length != values.Length) throw new ArgumentException("keys and values must have same length.");
            // Arrays of length 0 or 1 return before bitsPerPass is checked, so a bad bit width
            // goes unreported for them.
            if (keys.Length <= 1) return;
            if (bitsPerPass < 4 || bitsPerPass > 12) throw new ArgumentOutOfRangeException(nameof(bitsPerPass), "Use 4..12 bits per pass (8 is a good default).");

            int n = keys.Length;

            // Small inputs use Array.Sort
            if (n < (1 << 16)) // 64k
            {
                // Array.Sort(keys, values) keeps the pairs together. Below 65,536 elements, this
                // path skips the parallel setup.
                Array.Sort(keys, values);
                return;
            }

            int dop = (maxDegreeOfParallelism <= 0) ? Environment.ProcessorCount : maxDegreeOfParallelism;
            // The parallelism is capped at n, so no thread gets an empty range by that limit
            // alone.
            dop = Math.Max(1, Math.Min(dop, n));

            int bins = 1 << bitsPerPass;
            int mask = bins - 1;
            // The ceiling of 32 / bitsPerPass gives the passes that cover all 32 bits. For 8 bits
            // that is 4 passes, and for 12 bits it is 3, where the last pass reads bits 24 to 35.
            int passes = (32 + bitsPerPass - 1) / bitsPerPass;

            int[] tmpKeys = new int[n];
            int[] tmpValues = new int[n];

            int[] localCounts = new int[dop * bins];
            int[] threadOffsets = new int[dop * bins];
            int[] binBase = new int[bins];

            int[] starts = new int[dop];
            int[] ends = new int[dop];
            // Threads get contiguous chunks of the ceiling of n / dop elements, and the last chunk
            // is cut at n. For example, n = 100,000 with dop = 8 gives chunks of 12,500.
            int chunk = (n + dop - 1) / dop;
            for (int t = 0; t < dop; t++)
            {
                int start = t * chunk;
                int end = start + chunk;
                if (end > n) end = n;
                starts[t] = start;
                ends[t] = end;
            }

            var po = new ParallelOptions { MaxDegreeOfParallelism = dop };

            int[] srcKeys = keys;
            int[] srcValues = values;
            int[] dstKeys = tmpKeys;
            int[] dstValues = tmpValues;

            for (int pass = 0; pass < passes; pass++)
            {
                int shift = pass * bitsPerPass;

                Array.Clear(localCounts, 0, localCounts.Length);

                Parallel.For(0, dop, po, t =>
                {
                    int start = starts[t];
                    int end = ends[t];
                    int tOff = t * bins;

                    for (int i = start; i < end; i++)
                    {
                        // Flipping the sign bit makes unsigned order match signed order.
                        // int.MinValue maps to 0, -1 to 0x7FFFFFFF, and 0 to 0x80000000.
                        uint u = unchecked((uint)srcKeys[i] ^ 0x80000000u);
                        int d = (int)((u >> shift) & (uint)mask);
                        localCounts[tOff + d]++;
                    }
                });

                int globalOffset = 0;
                for (int b = 0; b < bins; b++)
                {
                    int sum = 0;
                    for (int t = 0; t < dop; t++)
                        sum += localCounts[t * bins + b];

                    // binBase[b] is the first output slot of bin b, found as the sum of all counts
                    // in lower bins.
                    binBase[b] = globalOffset;
                    globalOffset += sum;
                }

                // Add prefix per thread bin: offsets[t][b] = binBase[b] + sum_{s<t} localCounts[s][b]
                for (int b = 0; b < bins; b++)
                {
                    int running = binBase[b];
                    for (int t = 0; t < dop; t++)
                    {
                        int idx = t * bins + b;
                        // Within a bin, lower thread indices come first. Since chunks are in input
                        // order, equal digits keep their input order. Each later pass relies on
                        // that stability.
                        threadOffsets[idx] = running;
                        running += localCounts[idx];
                    }
                }

                Parallel.For(0, dop, po, t =>
                {
                    int start = starts[t];
                    int end = ends[t];
                    int tOff = t * bins;

                    // Local cursor for each bin in this thread
                    int[] cursor = new int[bins];
                    Array.Copy(threadOffsets, tOff, cursor, 0, bins);

                    for (int i = start; i < end; i++)
                    {
                        int k = srcKeys[i];
                        uint u = unchecked((uint)k ^ 0x80000000u);
                        int d = (int)((u >> shift) & (uint)mask);

                        // Each thread writes to its own reserved slot range in every bin. No two
                        // threads write the same index, so no locking is needed. For example, if
                        // bin 3 starts at 10 and thread 0 has 5 items in it, thread 0 fills 10 to
                        // 14 and thread 1 starts at 15.
                        int outIndex = cursor[d]++;

                        dstKeys[outIndex] = k;
                        dstValues[outIndex] = srcValues[i];
                    }
                });

                // Swap src/dst for next pass
                var tk = srcKeys; srcKeys = dstKeys; dstKeys = tk;
                // After an even number of passes the data is back in the caller's arrays. An odd
                // count, such as 3 passes at 12 bits, leaves it in the scratch arrays.
                var tv = srcValues; srcValues = dstValues; dstValues = tv;
            }

            // If the final result landed in temp buffers, copy back once.
            if (!ReferenceEquals(srcKeys, keys))
            {
                // BlockCopy counts bytes, which is why the length is n × sizeof(int).
                Buffer.BlockCopy(srcKeys, 0, keys, 0, n * sizeof(int));
                Buffer.BlockCopy(srcValues, 0, values, 0, n * sizeof(int));
            }
        }
    }
}
