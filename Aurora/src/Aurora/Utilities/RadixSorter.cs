/*
 * Sorts integer key/value pairs by radix sort. ParallelRadixSort runs on the CPU, one bit per
 * pass: it flags each key as zero or one at the current bit, takes an exclusive prefix sum of the
 * zero flags with ParallelExclusiveScan, and scatters zeros before ones in their original order.
 * The ILGPU kernels are building blocks for the same scheme on a device: digit extraction,
 * histograms, atomic ranking, chunked prefix sums with block offsets, and scatters that turn ranks
 * into output positions. The kernels share nothing; they communicate only through the buffers
 * passed between them, in whatever order the launching code chooses.
 */
using ILGPU;
using ILGPU.Algorithms.RadixSortOperations;
using ILGPU.Runtime;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Aurora.Utilities
{
    public static class RadixSorter
    {

        /// <summary>
        /// Writes each pair to its bucket's start offset plus its rank within the bucket. The digit
        /// is recomputed from the key with the same shift and mask as the histogram pass, and
        /// bucketOff must already hold each digit bucket's start.
        /// </summary>
        public static void FusedScatterKernel(ILGPU.Index1D idx, ILGPU.ArrayView<int> srcKeys, ILGPU.ArrayView<int> srcVals, ILGPU.ArrayView<int> localIdx, ILGPU.ArrayView<int> bucketOff, int shift, int mask, ILGPU.ArrayView<int> dstKeys, ILGPU.ArrayView<int> dstVals)
        {
            int i = (int)idx;
            int key = srcKeys[i];
            int digit = (key >> shift) & mask;
            int gpos = bucketOff[digit] + localIdx[i];
            dstKeys[gpos] = key;
            dstVals[gpos] = srcVals[i];
        }

        /// <summary>
        /// Takes the final output position straight from localIdxBuf, so that buffer must already
        /// hold global positions rather than per-bucket ranks.
        /// </summary>
        public static void FusedScatterKernel(ILGPU.Index1D idx, ILGPU.ArrayView<int> srcKeys, ILGPU.ArrayView<int> srcVals, ILGPU.ArrayView<int> localIdxBuf, ILGPU.ArrayView<int> dstKeys, ILGPU.ArrayView<int> dstVals)
        {
            int i = (int)idx;
            int gpos = localIdxBuf[i];
            dstKeys[gpos] = srcKeys[i];
            dstVals[gpos] = srcVals[i];
        }

        /// <summary>
        /// Atomic.Add returns the counter's previous value, which becomes this element's rank
        /// within its digit. Equal digits are therefore ranked in the order the atomics complete,
        /// not in input order. After the kernel, prefixBuf[d] has grown by the number of keys with
        /// digit d.
        /// </summary>
        public static void LocalIdxKernel(ILGPU.Index1D idx, ILGPU.ArrayView<int> digitBuf, ILGPU.ArrayView<int> prefixBuf, ILGPU.ArrayView<int> localIdxBuf)
        {
            int digit = digitBuf[idx];
            int rank = ILGPU.Atomic.Add(ref prefixBuf[digit], 1);
            localIdxBuf[idx] = rank;
        }

        /// <summary>
        /// Counts keys per digit. hist needs mask + 1 slots, and they must start at zero because
        /// the kernel only adds to them.
        /// </summary>
        public static void HistogramKernel(ILGPU.Index1D idx, ILGPU.ArrayView<int> srcKeys, ILGPU.ArrayView<int> hist, int shift, int mask)
        {
            int digit = (srcKeys[idx] >> shift) & mask;
            ILGPU.Atomic.Add(ref hist[digit], 1);
        }

        /// <summary>
        /// Same placement as FusedScatterKernel, but it reads the digit precomputed by
        /// ComputeDigitKernel instead of recomputing it from the key.
        /// </summary>
        public static void StableScatterKernel(ILGPU.Index1D idx, ILGPU.ArrayView<int> srcKeys, ILGPU.ArrayView<int> srcVals, ILGPU.ArrayView<int> digitBuf, ILGPU.ArrayView<int> localIdx, ILGPU.ArrayView<int> bucketOff, ILGPU.ArrayView<int> dstKeys, ILGPU.ArrayView<int> dstVals)
        {
            int i = (int)idx;
            int d = digitBuf[i];
            int pos = bucketOff[d] + localIdx[i];
            dstKeys[pos] = srcKeys[i];
            dstVals[pos] = srcVals[i];
        }

        /// <summary>
        /// Example: key 0x1A3 with shift 4 and mask 0xF gives digit 0xA.
        /// </summary>
        public static void ComputeDigitKernel(ILGPU.Index1D idx, ILGPU.ArrayView<int> srcKeys, ILGPU.ArrayView<int> digitBuf, int shift, int mask)
        {
            int key = srcKeys[idx];
            digitBuf[idx] = (key >> shift) & mask;
        }

        /// <summary>
        /// Takes its slot by atomically advancing bucketOff[digit]. bucketOff must start at each
        /// bucket's start offset, and afterwards each entry holds its bucket's end. Order within a
        /// bucket follows atomic completion order.
        /// </summary>
        public static void AtomicScatterKernel(ILGPU.Index1D idx, ILGPU.ArrayView<int> srcKeys, ILGPU.ArrayView<int> srcVals, ILGPU.ArrayView<int> digitBuf, ILGPU.ArrayView<int> bucketOff, ILGPU.ArrayView<int> dstKeys, ILGPU.ArrayView<int> dstVals)
        {
            int digit = digitBuf[idx];
            int outputIndex = ILGPU.Atomic.Add(ref bucketOff[digit], 1);

            dstKeys[outputIndex] = srcKeys[idx];
            dstVals[outputIndex] = srcVals[idx];
        }
        /// <summary>
        /// Writes complementary flags for one bit: flags is 1 where the bit is set, and zeroMask is
        /// 1 where it is clear.
        /// </summary>
        public static void BuildFlagsKernel(ILGPU.Index1D index, ILGPU.ArrayView<int> srcKeys, ILGPU.ArrayView<int> flags, ILGPU.ArrayView<int> zeroMask, int bitMask)
        {
            bool isZero = (srcKeys[index] & bitMask) == 0;
            flags[index] = isZero ? 0 : 1;
            zeroMask[index] = isZero ? 1 : 0;
        }

        /// <summary>
        /// Passing -1 as zeroCount makes the kernel write nothing. Otherwise isZero must hold the
        /// exclusive scan of the zero flags, and the placement matches ParallelRadixSort's scatter.
        /// </summary>
        public static void ScatterKernel(ILGPU.Index1D index, ILGPU.ArrayView<int> srcKeys, ILGPU.ArrayView<int> srcVals, ILGPU.ArrayView<int> isZero, ILGPU.ArrayView<int> flags, ILGPU.ArrayView<int> dstKeys, ILGPU.ArrayView<int> dstVals, int zeroCount)
        {
            if (zeroCount != -1)
            {
                if (flags[index] == 0)
                {
                    int targetIndex = isZero[index];
                    dstKeys[targetIndex] = srcKeys[index];
                    dstVals[targetIndex] = srcVals[index];
                }
                else
                {
                    int targetIndex = zeroCount + ((int)index - isZero[index]);
                    dstKeys[targetIndex] = srcKeys[index];
                    dstVals[targetIndex] = srcVals[index];
                }
            }
        }

        /// <summary>
        /// LSD radix sort with one stable two-way split per bit, reordering values along with keys.
        /// The input arrays are reused as scratch buffers, so the caller's originals may be
        /// overwritten. keys and values are reassigned to whichever buffers hold the result. With n
        /// = 0, no pass runs and the arrays come back untouched.
        /// </summary>
        public static void ParallelRadixSort(ref int[] keys, ref int[] values)
        {
            int n = keys.Length;
            int[] srcKeys = keys;
            int[] srcValues = values;
            int[] dstKeys = new int[n];
            int[] dstValues = new int[n];

            int[] flags = new int[n];
            int[] isZero = new int[n];
            int orKeys = 0;
            for (int i = 0; i < n; i++)
            {
                orKeys |= srcKeys[i];
            }

            // Finds the highest bit set in any key, so that no passes run over bits every key has
            // clear. For keys {5, 2}, the OR is 7 and maxBits becomes 2. A negative key keeps the
            // arithmetic shift non-zero, so maxBits reaches 31.
            int maxBits = -1;
            while (maxBits < 31 && (orKeys >> (maxBits + 1)) != 0)
            {
                maxBits++;
            }

            for (int bit = 0; bit <= maxBits; bit++)
            {
                int bitMask = 1 << bit;

                Parallel.For(0, n, i =>
                {
                    // On bit 31, the test is inverted so keys with the sign bit set are classed as
                    // zeros and placed first. This makes negative keys sort before non-negative
                    // ones.
                    bool isZeroFlag = ((srcKeys[i] & bitMask) == 0) != (bit == 31);
                    flags[i] = isZeroFlag ? 0 : 1;
                    isZero[i] = isZeroFlag ? 1 : 0;
                });

                ParallelExclusiveScan(isZero);

                // The exclusive scan's last entry counts the zeros before the final element;
                // adding that element's own flag gives the total zero count.
                int zeroCount = isZero[n - 1] + (flags[n - 1] == 0 ? 1 : 0);

                // A zero goes to its rank among zeros. A one goes after all zeros, offset by i -
                // isZero[i], the number of ones before it. For keys [3, 2, 1] on bit 0: isZero
                // after the scan is [0, 0, 1] and zeroCount is 1. Key 2 goes to 0, key 3 to 1, and
                // key 1 to 1 + 2 - 1 = 2, giving [2, 3, 1] with order kept among equal bits.
                Parallel.For(0, n, i =>
                {
                    if (flags[i] == 0)
                    {
                        int targetIndex = isZero[i];
                        dstKeys[targetIndex] = srcKeys[i];
                        dstValues[targetIndex] = srcValues[i];
                    }
                    else
                    {
                        int targetIndex = zeroCount + i - isZero[i];
                        dstKeys[targetIndex] = srcKeys[i];
                        dstValues[targetIndex] = srcValues[i];
                    }
                });

                // The output of this pass becomes the input of the next, so the sorted data always
                // ends up in srcKeys/srcValues.
                Swap(ref srcKeys, ref dstKeys);
                Swap(ref srcValues, ref dstValues);
            }

            keys = srcKeys;
            values = srcValues;
        }

        public static void Swap(ref int[] a, ref int[] b)
        {
            int[] t = a;
            a = b;
            b = t;
        }

        /// <summary>
        /// Scans in place in three phases. Each chunk is scanned locally and its total recorded.
        /// The chunk totals are then summed serially into running totals. Finally, every chunk
        /// after the first adds the running total of the chunks before it. Example: [1, 0, 1, 1]
        /// with two chunks of 2 gives [0, 1] and [0, 1], running totals [1, 3], and the result [0,
        /// 1, 1, 2].
        /// </summary>
        public static void ParallelExclusiveScan(int[] data)
        {
            int n = data.Length;
            int numTasks = Environment.ProcessorCount;
            int chunkSize = (n + numTasks - 1) / numTasks;
            int[] sums = new int[numTasks];

            Parallel.For(0, numTasks, t =>
            {
                // When n is smaller than the task count, trailing chunks have start ≥ n, so they
                // scan nothing and contribute a sum of 0.
                int start = t * chunkSize;
                int end = Math.Min(start + chunkSize, n);
                int sum = 0;
                for (int i = start; i < end; i++)
                {
                    int val = data[i];
                    data[i] = sum;
                    sum += val;
                }

                sums[t] = sum;
            });

            for (int t = 1; t < numTasks; t++)
            {
                sums[t] += sums[t - 1];
            }

            Parallel.For(1, numTasks, t =>
            {
                int offset = sums[t - 1];
                int start = t * chunkSize;
                int end = Math.Min(start + chunkSize, n);
                for (int i = start; i < end; i++)
                {
                    data[i] += offset;
                }
            });
        }

        public static void ExclusiveScan(ILGPU.Runtime.Accelerator accel, ILGPU.ArrayView<int> isZero, int length)
        {

        }

        /// <summary>
        /// Each thread scans one chunk of isZero in place and stores that chunk's total in
        /// blockSums[block]. The result is a per-chunk scan, not yet a global one.
        /// </summary>
        public static void BlockScanKernel(ILGPU.Index1D index, ILGPU.ArrayView<int> isZero, ILGPU.ArrayView<int> blockSums, int chunkSize)
        {
            int length = (int)isZero.Length;
            int block = index.X;
            int start = block * chunkSize;
            int end = Min(start + chunkSize, length);
            int localSum = 0;
            for (int i = start; i < end; i++)
            {
                int val = isZero[i];
                isZero[i] = localSum;
                localSum += val;
            }

            blockSums[block] = localSum;
        }

        public static void ScanBlockSums()
        {
        }

        /// <summary>
        /// Adds blockSums[block - 1] to every entry of the chunk, so blockSums must already hold
        /// running totals of the chunk sums, as in ParallelExclusiveScan. Chunk 0 needs no offset
        /// and is skipped.
        /// </summary>
        public static void AddOffSetKernel(ILGPU.Index1D index, ILGPU.ArrayView<int> isZero, ILGPU.ArrayView<int> blockSums, int chunkSize)
        {
            int block = index.X;
            if (block > 0)
            {
                int length = (int)isZero.Length;
                int offset = blockSums[block - 1];
                int start = block * chunkSize;
                int end = Min(start + chunkSize, length);
                for (int i = start; i < end; i++)
                {
                    isZero[i] += offset;
                }
            }
        }

        /// <summary>
        /// Same zero-first placement as ParallelRadixSort, with zeroMask holding the exclusive scan
        /// of the zero flags.
        /// </summary>
        public static void OffsetScatterKernel(ILGPU.Index1D idx, ILGPU.ArrayView<int> srcKeys, ILGPU.ArrayView<int> srcVals, ILGPU.ArrayView<int> zeroMask, ILGPU.ArrayView<int> flags, ILGPU.ArrayView<int> dstKeys, ILGPU.ArrayView<int> dstVals, int zeroCount)
        {
            int i = (int)idx;
            int targetIndex = flags[i] == 0 ? zeroMask[i] : zeroCount + i - zeroMask[i];

            dstKeys[targetIndex] = srcKeys[i];
            dstVals[targetIndex] = srcVals[i];
        }

        /// <summary>
        /// Combines the offset step with the scatter. isZero holds only per-chunk scans from
        /// BlockScanKernel, and blockSums holds running chunk totals, so each element adds its
        /// chunk's offset before being placed. Example: chunkSize 4, i = 5 is in chunk 1 and gets
        /// offset blockSums[0].
        /// </summary>
        public static void OffsetScatterKernel(ILGPU.Index1D index, ILGPU.ArrayView<int> srcKeys, ILGPU.ArrayView<int> srcVals, ILGPU.ArrayView<int> isZero, ILGPU.ArrayView<int> flags, ILGPU.ArrayView<int> blockSums, int chunkSize, ILGPU.ArrayView<int> dstKeys, ILGPU.ArrayView<int> dstVals, int zeroCount)
        {
            int i = index.X;
            _ = isZero.Length;
            int block = i / chunkSize;
            int offset = 0;
            if (block > 0)
            {
                offset = blockSums[block - 1];
            }

            int scannedPos = isZero[i] + offset;
            if (flags[i] == 0)
            {
                int tgt = scannedPos;
                dstKeys[tgt] = srcKeys[i];
                dstVals[tgt] = srcVals[i];
            }
            else
            {
                // i minus the global number of zeros before i is the number of ones before i,
                // which gives this element's position after all zeros.
                int rank = i - scannedPos;
                int tgt = zeroCount + rank;
                dstKeys[tgt] = srcKeys[i];
                dstVals[tgt] = srcVals[i];
            }
        }

        /// <summary>
        /// Plain integer minimum; the kernels above call this helper for their chunk bounds.
        /// </summary>
        public static int Min(int a, int b)
        {
            return a < b ? a : b;
        }
    }



}
