/*
 * Declares source-generated native entry points into the cuBLAS shared library, one per routine,
 * all bound to the single library name below. Every routine returns a CuBlasStatus that these
 * declarations pass back without checking. The usual order is to call cublasCreate_v2 first to
 * obtain the opaque handle, then configure it (stream, pointer mode, atomics mode, math mode),
 * then run BLAS routines that take that handle as their first argument, and finally call
 * cublasDestroy_v2. The handle's pointer mode is state shared by every later call on that handle,
 * and it decides whether scalar arguments such as alpha, beta and result are read as host or
 * device addresses. Vector and matrix arguments are raw void* device addresses that are passed
 * through as they are, so the caller owns their allocation, lifetime and sizing.
 */
using System.Runtime.InteropServices;

#pragma warning disable CA1707 // Remove the underscores from member name
#pragma warning disable IDE1006 // Naming rule  violation
#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
#pragma warning disable IDE0060 // Remove unused parameter
#pragma warning disable IDE1006 // Naming rule  violation

namespace ILGPU.Runtime.Cuda.API;

/// <summary>
/// Wraps cublas API methods for Linux.
/// </summary>
internal sealed partial class CuBlasAPI_Linux_V10 : CuBlasAPI
{
    /// <summary>
    /// File name that every LibraryImport in this class resolves. The runtime looks it up by name
    /// through the legacy search paths. If no library with exactly this soname can be found, the
    /// first call to any declaration throws DllNotFoundException rather than failing when the class
    /// loads. Changing the value retargets all entry points at once.
    /// </summary>
    public const string LibName = "libcublas.so.10";

    #region Natives

    /// <summary>
    /// Creates a cuBLAS context and writes its opaque pointer into handle. Only a success status
    /// means the returned handle may be passed to the other calls. Each handle obtained here is
    /// meant to be released once with cublasDestroy_v2. LegacyBehavior keeps the platform's
    /// ordinary library search order instead of a restricted set of directories.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCreate_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static partial CuBlasStatus cublasCreate_v2(out nint handle);
    /// <summary>
    /// Releases the context behind handle. The handle must not be passed to any other declaration
    /// here afterwards, including a second destroy.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDestroy_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static partial CuBlasStatus cublasDestroy_v2(nint handle);
    /// <summary>
    /// Writes the integer version reported by the loaded library into version. This is the version
    /// of the library that was actually resolved at run time, read through an existing handle.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasGetVersion_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static partial CuBlasStatus cublasGetVersion_v2(nint handle, out int version);
    /// <summary>
    /// Binds all later calls on this handle to the given CUDA stream, so their work is queued on
    /// that stream and runs asynchronously to the host. Passing zero selects the default stream.
    /// Buffers used by queued calls must stay valid until that stream's work completes.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSetStream_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static partial CuBlasStatus cublasSetStream_v2(nint handle, nint stream);
    /// <summary>
    /// Reads back the stream currently bound to the handle, which is zero if none was set.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasGetStream_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static partial CuBlasStatus cublasGetStream_v2(nint handle, out nint stream);
    /// <summary>
    /// Reads the handle's pointer mode, the shared setting that tells every scalar-taking routine
    /// below whether its alpha, beta, c, s or result pointers refer to host or device memory.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasGetPointerMode_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static partial CuBlasStatus cublasGetPointerMode_v2(nint handle, out CuBlasPointerMode mode);
    /// <summary>
    /// Changes how later calls interpret scalar pointers. In host mode, routines that produce a
    /// scalar (amax, asum, nrm2, dot) write through a host pointer and block until the value is
    /// ready. In device mode, they write to device memory and return without waiting. The mode must
    /// match where each scalar actually lives, because the void* arguments carry no location of
    /// their own.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSetPointerMode_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static partial CuBlasStatus cublasSetPointerMode_v2(nint handle, CuBlasPointerMode mode);
    /// <summary>
    /// Reads whether the handle permits routines that use atomic operations. Those routines can
    /// produce results that differ slightly from run to run.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasGetAtomicsMode")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static partial CuBlasStatus cublasGetAtomicsMode(nint handle, out CuBlasAtomicsMode mode);
    /// <summary>
    /// Allows or forbids atomics-based implementations, such as those of the symmetric and
    /// Hermitian matrix-vector products, for later calls on this handle.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSetAtomicsMode")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static partial CuBlasStatus cublasSetAtomicsMode(nint handle, CuBlasAtomicsMode mode);
    /// <summary>
    /// Reads the handle's math mode, which governs which arithmetic paths, and therefore which
    /// precision behaviour, later routines may use.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasGetMathMode")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static partial CuBlasStatus cublasGetMathMode(nint handle, out CuBlasMathMode mode);
    /// <summary>
    /// Sets the math mode for later calls. A mode that permits reduced-precision paths can change
    /// the low-order bits of gemm-style results.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSetMathMode")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static partial CuBlasStatus cublasSetMathMode(nint handle, CuBlasMathMode mode);

    /// <summary>
    /// Writes to the int at result the 1-based index of the first float element with the largest
    /// absolute value, visiting x[0], x[incx], x[2*incx] and so on for n elements. For example,
    /// with x=[3,-7,5] and incx=1 the result is 2. When n or incx is not positive, the result is 0.
    /// Whether result is a host or device address follows the pointer mode.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasIsamax_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasIsamax_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Same as cublasIsamax_v2 for double elements. Each step of incx moves 8 bytes instead of 4,
    /// and the index written is still a 1-based 32-bit int.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasIdamax_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasIdamax_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Complex-float version of the argmax. The magnitude compared is |re|+|im|, not the true
    /// modulus, so (3,4) scores 7 and outranks (0,6.5), which scores 6.5.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasIcamax_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasIcamax_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Complex-double version using the same |re|+|im| measure. Each element is 16 bytes, so incx
    /// counts whole complex numbers, not components.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasIzamax_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasIzamax_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Writes the 1-based index of the first element with the smallest absolute value. Ties keep
    /// the earliest position, so x=[4,-1,1] yields 2. As with the max routines, a non-positive n or
    /// incx gives 0.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasIsamin_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasIsamin_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Double version of the argmin. Only the element type and stride width differ from the float
    /// form.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasIdamin_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasIdamin_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Complex-float argmin ranking elements by |re|+|im|, so (1,1) at 2 loses to (0,1.5) at 1.5.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasIcamin_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasIcamin_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Complex-double argmin using the same |re|+|im| ranking over 16-byte elements.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasIzamin_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasIzamin_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Sums the absolute values of n strided float elements into result. For example, x=[1,-2,3]
    /// gives 6. With n of 0 or less, the result is 0.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSasum_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSasum_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Double version of the absolute-value sum. result points to a double.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDasum_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDasum_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Sums |re|+|im| over complex-float elements and writes a real float. For example, (1,-2) and
    /// (3,0) give 3+3=6.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasScasum_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasScasum_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Complex-double version of cublasScasum_v2. The result written is a real double.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDzasum_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDzasum_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Computes the Euclidean norm sqrt(sum of x_i squared) into result without squaring large
    /// values directly, so inputs near the float limit do not overflow. For example, x=[3,4] gives
    /// 5.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSnrm2_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSnrm2_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Double Euclidean norm. Apart from the element size, it behaves like the float version.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDnrm2_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDnrm2_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Norm of a complex-float vector, taken as the square root of the sum of squared moduli. The
    /// result is real, so (3,4) alone gives 5.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasScnrm2_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasScnrm2_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Complex-double norm written as a real double.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDznrm2_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDznrm2_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* result);
    /// <summary>
    /// Overwrites y with alpha*x + y over n elements and leaves x unchanged. With incx=2 and n=3,
    /// it reads x[0], x[2] and x[4]. alpha is read through the pointer mode like every other
    /// scalar. When alpha is zero, y keeps its values.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSaxpy_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSaxpy_v2(
        nint handle,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy);
    /// <summary>
    /// Double axpy. Both vectors and alpha hold 8-byte values.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDaxpy_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDaxpy_v2(
        nint handle,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy);
    /// <summary>
    /// Complex-float axpy. alpha is itself a complex number, so a pure imaginary alpha of (0,1)
    /// rotates each x_i by 90 degrees before adding it.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCaxpy_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCaxpy_v2(
        nint handle,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy);
    /// <summary>
    /// Complex-double axpy with a 16-byte complex alpha.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZaxpy_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZaxpy_v2(
        nint handle,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy);
    /// <summary>
    /// Writes the sum of x_i*y_i over n strided pairs to result. For example, x=[1,2] and y=[3,4]
    /// give 11. In host pointer mode, the call blocks until the sum is available.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSdot_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSdot_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy,
        void* result);
    /// <summary>
    /// Double dot product. result points to a double.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDdot_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDdot_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy,
        void* result);
    /// <summary>
    /// Unconjugated complex dot product, the sum of x_i*y_i. For example, x=(0,1) and y=(0,1) give
    /// -1.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCdotu_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCdotu_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy,
        void* result);
    /// <summary>
    /// Conjugated complex dot product, the sum of conj(x_i)*y_i. The same x=(0,1) and y=(0,1) give
    /// +1, which is the difference from cublasCdotu_v2.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCdotc_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCdotc_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy,
        void* result);
    /// <summary>
    /// Applies the modified Givens transformation to the strided pairs of x and y in place. The
    /// final pointer, named result here, is passed to the native routine as it is.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSrotm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSrotm_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy,
        void* result);
    /// <summary>
    /// Double form of the modified Givens transformation, with the same argument layout as the
    /// float form.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDrotm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDrotm_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy,
        void* result);
    /// <summary>
    /// Applies a plane rotation to each pair in place: x_i becomes c*x_i + s*y_i and y_i becomes
    /// -s*x_i + c*y_i. For example, c=0 and s=1 turn x into y and y into -x.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSrot_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSrot_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy,
        void* c,
        void* s);
    /// <summary>
    /// Double plane rotation. c and s point to doubles, located as the pointer mode says.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDrot_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDrot_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy,
        void* c,
        void* s);
    /// <summary>
    /// Rotates complex-float vectors using real c and s. Each component is scaled by the same real
    /// factors.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCsrot_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCsrot_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy,
        void* c,
        void* s);
    /// <summary>
    /// Rotates complex-double vectors with real double c and s.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZdrot_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZdrot_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy,
        void* c,
        void* s);
    /// <summary>
    /// Builds a rotation from a and b. It computes c and s so that the rotation zeroes b, then
    /// overwrites a with r and b with a reconstruction value. For example, a=3 and b=4 give r=5,
    /// c=0.6 and s=0.8. All four pointers are both read and written.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSrotg_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSrotg_v2(
        nint handle,
        void* a,
        void* b,
        void* c,
        void* s);
    /// <summary>
    /// Double version of the rotation construction. It has no handle-bound vector arguments, only
    /// the four scalars.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDrotg_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDrotg_v2(
        nint handle,
        void* a,
        void* b,
        void* c,
        void* s);
    /// <summary>
    /// Complex-float rotation construction. c comes back real while s is complex.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCrotg_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCrotg_v2(
        nint handle,
        void* a,
        void* b,
        void* c,
        void* s);
    /// <summary>
    /// Complex-double rotation construction with a real double c and a complex-double s.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZrotg_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZrotg_v2(
        nint handle,
        void* a,
        void* b,
        void* c,
        void* s);
    /// <summary>
    /// Scales n strided float elements in place by alpha. For example, [1,2,3] with alpha=2 becomes
    /// [2,4,6]. Elements outside the stride are not touched.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSscal_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSscal_v2(
        nint handle,
        int n,
        void* alpha,
        void* x,
        int incx);
    /// <summary>
    /// Double in-place scaling.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDscal_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDscal_v2(
        nint handle,
        int n,
        void* alpha,
        void* x,
        int incx);
    /// <summary>
    /// Complex-float scaling with a complex alpha. alpha=(0,1) maps (1,0) to (0,1).
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCscal_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCscal_v2(
        nint handle,
        int n,
        void* alpha,
        void* x,
        int incx);
    /// <summary>
    /// Complex-double scaling with a complex-double alpha.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZscal_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZscal_v2(
        nint handle,
        int n,
        void* alpha,
        void* x,
        int incx);
    /// <summary>
    /// Exchanges n strided elements between x and y. The two vectors may use different increments,
    /// for example swapping a column (incx=1) with a row (incy=lda).
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSswap_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSswap_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy);
    /// <summary>
    /// Double element swap.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDswap_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDswap_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy);
    /// <summary>
    /// Complex-float swap that moves whole 8-byte complex values.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCswap_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCswap_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy);
    /// <summary>
    /// Complex-double swap that moves 16-byte complex values.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZswap_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZswap_v2(
        nint handle,
        int n,
        void* x,
        int incx,
        void* y,
        int incy);

    /// <summary>
    /// Computes y = alpha*op(A)*x + beta*y for an m×n band matrix with kl sub-diagonals and ku
    /// super-diagonals stored column by column. A(i,j) lives at a[(ku+i-j) + j*lda], which requires
    /// lda &gt;= kl+ku+1. For example, with kl=1 and ku=2, lda must be at least 4, and A(3,2) sits
    /// at a[3 + 2*lda]. When beta is zero, y's input values are not used.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSgbmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSgbmv_v2(
        nint handle,
        CuBlasOperation trans,
        int m,
        int n,
        int kl,
        int ku,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Double band matrix-vector product using the same band layout.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDgbmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDgbmv_v2(
        nint handle,
        CuBlasOperation trans,
        int m,
        int n,
        int kl,
        int ku,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Complex-float band product. trans can also request the conjugate transpose.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCgbmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCgbmv_v2(
        nint handle,
        CuBlasOperation trans,
        int m,
        int n,
        int kl,
        int ku,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Complex-double band product.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZgbmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZgbmv_v2(
        nint handle,
        CuBlasOperation trans,
        int m,
        int n,
        int kl,
        int ku,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Computes y = alpha*op(A)*x + beta*y for a column-major m×n matrix, so A(i,j) is a[i + j*lda]
    /// with lda &gt;= max(1,m). For example, with lda=5, A(2,3) is a[17]. Without a transpose, x
    /// has n elements and y has m; with one, the lengths swap.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSgemv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSgemv_v2(
        nint handle,
        CuBlasOperation trans,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Double general matrix-vector product.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDgemv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDgemv_v2(
        nint handle,
        CuBlasOperation trans,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Complex-float general matrix-vector product. trans selects none, transpose or conjugate
    /// transpose.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCgemv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCgemv_v2(
        nint handle,
        CuBlasOperation trans,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Complex-double general matrix-vector product.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZgemv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZgemv_v2(
        nint handle,
        CuBlasOperation trans,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Rank-1 update A = alpha*x*y^T + A, where x has m elements and y has n. For example, x=[1,2],
    /// y=[3,4] and alpha=1 add [[3,4],[6,8]] to a 2×2 A.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSger_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSger_v2(
        nint handle,
        int m,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy,
        void* a,
        int lda);
    /// <summary>
    /// Double rank-1 update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDger_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDger_v2(
        nint handle,
        int m,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy,
        void* a,
        int lda);
    /// <summary>
    /// Complex-float rank-1 update without conjugating y, so it adds alpha*x_i*y_j to each entry.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCgeru_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCgeru_v2(
        nint handle,
        int m,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy,
        void* a,
        int lda);
    /// <summary>
    /// Complex-double unconjugated rank-1 update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZgeru_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZgeru_v2(
        nint handle,
        int m,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy,
        void* a,
        int lda);
    /// <summary>
    /// y = alpha*A*x + beta*y for an n×n symmetric band matrix with k off-diagonals. Only the
    /// triangle named by uplo is read, from band storage with lda &gt;= k+1. In upper storage,
    /// A(i,j) is at a[(k+i-j) + j*lda].
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSsbmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSsbmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Double symmetric band product.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDsbmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDsbmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Hermitian band product for complex floats. The stored triangle defines the other as its
    /// conjugate, and the imaginary parts of the diagonal are taken as zero.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasChbmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasChbmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Complex-double Hermitian band product.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZhbmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZhbmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// y = alpha*A*x + beta*y with a symmetric A packed into ap, which holds n(n+1)/2 elements of
    /// the uplo triangle. In upper packing, A(i,j) with i&lt;=j is ap[i + j(j+1)/2]. For example,
    /// n=4 needs 10 elements, and A(1,3) is ap[7].
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSspmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSspmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* ap,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Double packed symmetric product.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDspmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDspmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* ap,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Complex-float packed Hermitian product. The diagonal's imaginary parts are taken as zero.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasChpmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasChpmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* ap,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Complex-double packed Hermitian product.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZhpmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZhpmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* ap,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Packed symmetric rank-1 update A = alpha*x*x^T + A. Only the n(n+1)/2 entries of the uplo
    /// triangle in ap are written.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSspr_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSspr_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* ap);
    /// <summary>
    /// Double packed rank-1 update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDspr_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDspr_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* ap);
    /// <summary>
    /// Packed Hermitian rank-1 update A = alpha*x*x^H + A. alpha is real here even though x is
    /// complex.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasChpr_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasChpr_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* ap);
    /// <summary>
    /// Complex-double packed Hermitian rank-1 update with a real double alpha.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZhpr_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZhpr_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* ap);
    /// <summary>
    /// Packed symmetric rank-2 update A = alpha*x*y^T + alpha*y*x^T + A. It writes only the uplo
    /// triangle stored in ap.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSspr2_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSspr2_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy,
        void* ap);
    /// <summary>
    /// Double packed rank-2 update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDspr2_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDspr2_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy,
        void* ap);
    /// <summary>
    /// Packed Hermitian rank-2 update A = alpha*x*y^H + conj(alpha)*y*x^H + A, which keeps A
    /// Hermitian.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasChpr2_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasChpr2_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy,
        void* ap);
    /// <summary>
    /// Complex-double packed Hermitian rank-2 update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZhpr2_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZhpr2_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy,
        void* ap);
    /// <summary>
    /// y = alpha*A*x + beta*y with a full-storage symmetric n×n A of which only the uplo triangle
    /// is read. The atomics mode set on the handle can let this routine use a faster,
    /// non-deterministic path.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSsymv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSsymv_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Double symmetric matrix-vector product.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDsymv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDsymv_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Complex-float symmetric product. The mirror is a plain transpose without conjugation, unlike
    /// the Hermitian variants.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCsymv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCsymv_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Complex-double symmetric product.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZsymv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZsymv_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* x,
        int incx,
        void* beta,
        void* y,
        int incy);
    /// <summary>
    /// Symmetric rank-1 update A = alpha*x*x^T + A in full storage. It writes only the uplo
    /// triangle, so the other triangle keeps stale values.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSsyr_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSsyr_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* a,
        int lda);
    /// <summary>
    /// Double symmetric rank-1 update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDsyr_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDsyr_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* a,
        int lda);
    /// <summary>
    /// Complex-float symmetric rank-1 update using x*x^T without conjugation.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCsyr_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCsyr_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* a,
        int lda);
    /// <summary>
    /// Complex-double symmetric rank-1 update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZsyr_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZsyr_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* a,
        int lda);
    /// <summary>
    /// Symmetric rank-2 update A = alpha*(x*y^T + y*x^T) + A, limited to the uplo triangle.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSsyr2_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSsyr2_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy,
        void* a,
        int lda);
    /// <summary>
    /// Double symmetric rank-2 update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDsyr2_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDsyr2_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy,
        void* a,
        int lda);
    /// <summary>
    /// Complex-float symmetric rank-2 update with no conjugation of either vector.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCsyr2_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCsyr2_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy,
        void* a,
        int lda);
    /// <summary>
    /// Complex-double symmetric rank-2 update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZsyr2_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZsyr2_v2(
        nint handle,
        CuBlasFillMode uplo,
        int n,
        void* alpha,
        void* x,
        int incx,
        void* y,
        int incy,
        void* a,
        int lda);
    /// <summary>
    /// Overwrites x with op(A)*x for an n×n triangular band matrix with k off-diagonals. When diag
    /// is unit, the diagonal entries are not read and are taken as 1, so they may hold anything.
    /// There is no separate output vector.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasStbmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasStbmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        int k,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Double triangular band multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDtbmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDtbmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        int k,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Complex-float triangular band multiply. trans may request the conjugate transpose.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCtbmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCtbmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        int k,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Complex-double triangular band multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZtbmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZtbmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        int k,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Solves op(A)*z = x for a triangular band A and writes z over x. The right-hand side goes in
    /// and the solution comes out of the same buffer.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasStbsv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasStbsv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        int k,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Double triangular band solve.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDtbsv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDtbsv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        int k,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Complex-float triangular band solve.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCtbsv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCtbsv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        int k,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Complex-double triangular band solve.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZtbsv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZtbsv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        int k,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Overwrites x with op(A)*x for a triangular A packed into ap. ap holds n(n+1)/2 elements, for
    /// example 6 when n=3.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasStpmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasStpmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* ap,
        void* x,
        int incx);
    /// <summary>
    /// Double packed triangular multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDtpmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDtpmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* ap,
        void* x,
        int incx);
    /// <summary>
    /// Complex-float packed triangular multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCtpmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCtpmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* ap,
        void* x,
        int incx);
    /// <summary>
    /// Complex-double packed triangular multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZtpmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZtpmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* ap,
        void* x,
        int incx);
    /// <summary>
    /// Solves op(A)*z = x with a packed triangular A, replacing x with z in place.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasStpsv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasStpsv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* ap,
        void* x,
        int incx);
    /// <summary>
    /// Double packed triangular solve.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDtpsv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDtpsv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* ap,
        void* x,
        int incx);
    /// <summary>
    /// Complex-float packed triangular solve.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCtpsv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCtpsv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* ap,
        void* x,
        int incx);
    /// <summary>
    /// Complex-double packed triangular solve.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZtpsv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZtpsv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* ap,
        void* x,
        int incx);
    /// <summary>
    /// Overwrites x with op(A)*x for a full-storage triangular n×n A. Only the uplo triangle is
    /// read, and diag decides whether the diagonal is read or taken as 1.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasStrmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasStrmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Double triangular multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDtrmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDtrmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Complex-float triangular multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCtrmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCtrmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Complex-double triangular multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZtrmv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZtrmv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Solves op(A)*z = x with a full-storage triangular A and writes z over x.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasStrsv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasStrsv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Double triangular solve.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDtrsv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDtrsv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Complex-float triangular solve.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCtrsv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCtrsv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* a,
        int lda,
        void* x,
        int incx);
    /// <summary>
    /// Complex-double triangular solve.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZtrsv_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZtrsv_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int n,
        void* a,
        int lda,
        void* x,
        int incx);

    /// <summary>
    /// Computes C = alpha*op(A)*op(B) + beta*C with op(A) m×k, op(B) k×n and C m×n, all
    /// column-major. For example, m=2, n=3 and k=4 without transposes need lda&gt;=2, ldb&gt;=4 and
    /// ldc&gt;=2. If transa transposes, A is stored 4×2, so lda&gt;=4. When beta is zero, C's input
    /// is not used.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSgemm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSgemm_v2(
        nint handle,
        CuBlasOperation transa,
        CuBlasOperation transb,
        int m,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Double matrix multiply with the same dimension rules.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDgemm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDgemm_v2(
        nint handle,
        CuBlasOperation transa,
        CuBlasOperation transb,
        int m,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-float matrix multiply. Each op may also be a conjugate transpose.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCgemm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCgemm_v2(
        nint handle,
        CuBlasOperation transa,
        CuBlasOperation transb,
        int m,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-double matrix multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZgemm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZgemm_v2(
        nint handle,
        CuBlasOperation transa,
        CuBlasOperation transb,
        int m,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Half-precision matrix multiply. The entry point has no _v2 suffix. Elements are 2 bytes, and
    /// alpha and beta are read as half values, so the caller must pass pointers to values of that
    /// width.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasHgemm")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasHgemm(
        nint handle,
        CuBlasOperation transa,
        CuBlasOperation transb,
        int m,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Symmetric matrix multiply. On the left side it computes C = alpha*A*B + beta*C with A of
    /// size m×m. On the right side it computes C = alpha*B*A + beta*C with A of size n×n. Either
    /// way, only A's uplo triangle is read.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSsymm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSsymm_v2(
        nint handle,
        CuBlasSideMode side,
        CuBlasFillMode uplo,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Double symmetric matrix multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDsymm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDsymm_v2(
        nint handle,
        CuBlasSideMode side,
        CuBlasFillMode uplo,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-float symmetric matrix multiply without conjugation.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCsymm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCsymm_v2(
        nint handle,
        CuBlasSideMode side,
        CuBlasFillMode uplo,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-double symmetric matrix multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZsymm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZsymm_v2(
        nint handle,
        CuBlasSideMode side,
        CuBlasFillMode uplo,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Rank-k update C = alpha*op(A)*op(A)^T + beta*C with an n×n C and op(A) of size n×k. It
    /// writes only C's uplo triangle. Without a transpose, A is n×k with lda&gt;=n; with one, A is
    /// k×n with lda&gt;=k.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSsyrk_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSsyrk_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Double rank-k update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDsyrk_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDsyrk_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-float symmetric rank-k update using a plain transpose.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCsyrk_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCsyrk_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-double symmetric rank-k update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZsyrk_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZsyrk_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Rank-2k update C = alpha*(op(A)*op(B)^T + op(B)*op(A)^T) + beta*C. A and B share the same
    /// shape, and only C's uplo triangle is written.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSsyr2k_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSsyr2k_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Double rank-2k update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDsyr2k_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDsyr2k_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-float symmetric rank-2k update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCsyr2k_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCsyr2k_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-double symmetric rank-2k update.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZsyr2k_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZsyr2k_v2(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Computes C = alpha*op(A)*op(B)^T + beta*C but writes only the uplo triangle. The result is a
    /// valid symmetric matrix only when that product is symmetric. The entry point has no _v2
    /// suffix.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSsyrkx")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSsyrkx(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Double variant of the triangle-only product.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDsyrkx")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDsyrkx(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-float variant of the triangle-only product.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCsyrkx")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCsyrkx(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-double variant of the triangle-only product.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZsyrkx")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZsyrkx(
        nint handle,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        int n,
        int k,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* beta,
        void* c,
        int ldc);
    /// <summary>
    /// Triangular matrix multiply that reads B and writes C = alpha*op(A)*B on the left side or
    /// alpha*B*op(A) on the right side. Because output goes to C, B can be kept. A is m×m on the
    /// left side and n×n on the right.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasStrmm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasStrmm_v2(
        nint handle,
        CuBlasSideMode side,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* c,
        int ldc);
    /// <summary>
    /// Double triangular matrix multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDtrmm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDtrmm_v2(
        nint handle,
        CuBlasSideMode side,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-float triangular matrix multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCtrmm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCtrmm_v2(
        nint handle,
        CuBlasSideMode side,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-double triangular matrix multiply.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZtrmm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZtrmm_v2(
        nint handle,
        CuBlasSideMode side,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb,
        void* c,
        int ldc);
    /// <summary>
    /// Solves op(A)*X = alpha*B on the left side or X*op(A) = alpha*B on the right side for a
    /// triangular A. X overwrites B, since there is no separate output matrix.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasStrsm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasStrsm_v2(
        nint handle,
        CuBlasSideMode side,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb);
    /// <summary>
    /// Double triangular solve with multiple right-hand sides.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDtrsm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDtrsm_v2(
        nint handle,
        CuBlasSideMode side,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb);
    /// <summary>
    /// Complex-float triangular solve with multiple right-hand sides.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCtrsm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCtrsm_v2(
        nint handle,
        CuBlasSideMode side,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb);
    /// <summary>
    /// Complex-double triangular solve with multiple right-hand sides.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZtrsm_v2")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZtrsm_v2(
        nint handle,
        CuBlasSideMode side,
        CuBlasFillMode uplo,
        CuBlasOperation trans,
        CuBlasDiagType diag,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* b,
        int ldb);
    /// <summary>
    /// Computes C = alpha*op(A) + beta*op(B) for an m×n C. Setting beta to zero with a transpose on
    /// A produces an out-of-place transpose. For example, m=2, n=3 and transa transposed mean A is
    /// stored 3×2 with lda&gt;=3 while ldc&gt;=2. The entry point has no _v2 suffix.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSgeam")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSgeam(
        nint handle,
        CuBlasOperation transa,
        CuBlasOperation transb,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* beta,
        void* b,
        int ldb,
        void* c,
        int ldc);
    /// <summary>
    /// Double matrix add and transpose.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDgeam")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDgeam(
        nint handle,
        CuBlasOperation transa,
        CuBlasOperation transb,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* beta,
        void* b,
        int ldb,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-float matrix add, where either op may conjugate.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCgeam")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCgeam(
        nint handle,
        CuBlasOperation transa,
        CuBlasOperation transb,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* beta,
        void* b,
        int ldb,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-double matrix add.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZgeam")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZgeam(
        nint handle,
        CuBlasOperation transa,
        CuBlasOperation transb,
        int m,
        int n,
        void* alpha,
        void* a,
        int lda,
        void* beta,
        void* b,
        int ldb,
        void* c,
        int ldc);
    /// <summary>
    /// Scales A by a diagonal matrix built from x. On the left side it computes C = diag(x)*A,
    /// where x has m elements. On the right side it computes C = A*diag(x), where x has n elements.
    /// For example, on the left side with x=[2,3], row 0 is doubled and row 1 tripled. With no
    /// alpha or beta, the pointer mode does not affect it.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasSdgmm")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSdgmm(
        nint handle,
        CuBlasSideMode mode,
        int m,
        int n,
        void* a,
        int lda,
        void* x,
        int incx,
        void* c,
        int ldc);
    /// <summary>
    /// Double diagonal scaling.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasDdgmm")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDdgmm(
        nint handle,
        CuBlasSideMode mode,
        int m,
        int n,
        void* a,
        int lda,
        void* x,
        int incx,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-float diagonal scaling with complex x entries.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasCdgmm")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCdgmm(
        nint handle,
        CuBlasSideMode mode,
        int m,
        int n,
        void* a,
        int lda,
        void* x,
        int incx,
        void* c,
        int ldc);
    /// <summary>
    /// Complex-double diagonal scaling. It has the same left or right rule, with 16-byte elements
    /// in A, x and C.
    /// </summary>
    [LibraryImport(LibName, EntryPoint = "cublasZdgmm")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZdgmm(
        nint handle,
        CuBlasSideMode mode,
        int m,
        int n,
        void* a,
        int lda,
        void* x,
        int incx,
        void* c,
        int ldc);

    #endregion
}
