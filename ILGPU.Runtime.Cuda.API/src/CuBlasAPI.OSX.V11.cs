/*
 * Exposes six cuBLAS routines from the macOS cuBLAS 11 library to the rest of ILGPU: the complex
 * geam forms and the dgmm forms in all four element types. Each public override passes its
 * arguments unchanged to a matching P/Invoke declaration and returns the native CuBlasStatus as
 * is, so errors come back as status codes rather than exceptions. The handle must come from a live
 * cuBLAS context, and the matrix and vector pointers must address device memory that cuBLAS can
 * read.
 */
using System;
using System.Runtime.InteropServices;

namespace ILGPU.Runtime.Cuda.API;

/// <summary>
/// Represents the high-level binary wrapper around cuBlas (extra functions).
/// </summary>
internal sealed partial class CuBlasAPI_OSX_V11 : CuBlasAPI
{
    #region IL Methods

    /// <summary>
    /// Binds native cublasCgeam, which computes C = alpha*op(A) + beta*op(B) on single-precision
    /// complex matrices stored column-major. The library is resolved by file name through the
    /// legacy search order when the method is first called.
    /// </summary>
    [LibraryImport("libcublas.11.dylib")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCgeam(
        IntPtr handle,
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
    /// Binds the double-precision complex form of geam. It has the same parameter layout as
    /// cublasCgeam, but every element and scalar is a double-precision complex value.
    /// </summary>
    [LibraryImport("libcublas.11.dylib")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZgeam(
        IntPtr handle,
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
    /// Binds native cublasSdgmm, which scales the rows or columns of a single-precision m-by-n
    /// matrix A by the vector x. The side mode picks between diag(x)*A and A*diag(x).
    /// </summary>
    [LibraryImport("libcublas.11.dylib")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasSdgmm(
        IntPtr handle,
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
    /// Binds the double-precision real form of dgmm. It uses the same argument order as
    /// cublasSdgmm.
    /// </summary>
    [LibraryImport("libcublas.11.dylib")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasDdgmm(
        IntPtr handle,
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
    /// Binds the single-precision complex form of dgmm. The x vector and the matrices hold complex
    /// elements.
    /// </summary>
    [LibraryImport("libcublas.11.dylib")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasCdgmm(
        IntPtr handle,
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
    /// Binds the double-precision complex form of dgmm, completing the four element types.
    /// </summary>
    [LibraryImport("libcublas.11.dylib")]
    [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
    internal static unsafe partial CuBlasStatus cublasZdgmm(
        IntPtr handle,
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

    #region Methods

    /// <inheritdoc/>
    public sealed override unsafe CuBlasStatus Cgeam(
        [In] IntPtr handle,
        [In] CuBlasOperation transa,
        [In] CuBlasOperation transb,
        [In] int m,
        [In] int n,
        [In] void* alpha,
        [In] void* a,
        [In] int lda,
        [In] void* beta,
        [In] void* b,
        [In] int ldb,
        [In] void* c,
        [In] int ldc)
    {
        // Passes arguments straight through without checking them. The leading dimensions must fit
        // op(A): with transa as no-transpose, A is m-by-n and lda must be at least m. With
        // transpose and m=2, n=3, A is stored as 3-by-2, so lda must be at least 3.
        return cublasCgeam(
            handle,
            transa,
            transb,
            m,
            n,
            alpha,
            a,
            lda,
            beta,
            b,
            ldb,
            c,
            ldc);
    }

    /// <inheritdoc/>
    public sealed override unsafe CuBlasStatus Zgeam(
        [In] IntPtr handle,
        [In] CuBlasOperation transa,
        [In] CuBlasOperation transb,
        [In] int m,
        [In] int n,
        [In] void* alpha,
        [In] void* a,
        [In] int lda,
        [In] void* beta,
        [In] void* b,
        [In] int ldb,
        [In] void* c,
        [In] int ldc)
    {
        // Returns the native status unchanged. Whether alpha and beta are read from host or device
        // memory depends on the pointer mode set on the handle.
        return cublasZgeam(
            handle,
            transa,
            transb,
            m,
            n,
            alpha,
            a,
            lda,
            beta,
            b,
            ldb,
            c,
            ldc);
    }

    /// <inheritdoc/>
    public sealed override unsafe CuBlasStatus Sdgmm(
        [In] IntPtr handle,
        [In] CuBlasSideMode mode,
        [In] int m,
        [In] int n,
        [In] void* a,
        [In] int lda,
        [In] void* x,
        [In] int incx,
        [In] void* c,
        [In] int ldc)
    {
        // Passes arguments straight through. With the left side, x needs m entries; with the right
        // side it needs n. For example, m=3 with the left side gives C[i,j] = x[i]*A[i,j], reading
        // three x values at stride incx.
        return cublasSdgmm(
            handle,
            mode,
            m,
            n,
            a,
            lda,
            x,
            incx,
            c,
            ldc);
    }

    /// <inheritdoc/>
    public sealed override unsafe CuBlasStatus Ddgmm(
        [In] IntPtr handle,
        [In] CuBlasSideMode mode,
        [In] int m,
        [In] int n,
        [In] void* a,
        [In] int lda,
        [In] void* x,
        [In] int incx,
        [In] void* c,
        [In] int ldc)
    {
        // Forwards to the double-precision real binding. The rules on the size of x and on lda and
        // ldc are the same as in Sdgmm.
        return cublasDdgmm(
            handle,
            mode,
            m,
            n,
            a,
            lda,
            x,
            incx,
            c,
            ldc);
    }

    /// <inheritdoc/>
    public sealed override unsafe CuBlasStatus Cdgmm(
        [In] IntPtr handle,
        [In] CuBlasSideMode mode,
        [In] int m,
        [In] int n,
        [In] void* a,
        [In] int lda,
        [In] void* x,
        [In] int incx,
        [In] void* c,
        [In] int ldc)
    {
        // Forwards to the single-precision complex binding. Matrices are column-major, so ldc must
        // be at least m.
        return cublasCdgmm(
            handle,
            mode,
            m,
            n,
            a,
            lda,
            x,
            incx,
            c,
            ldc);
    }

    /// <inheritdoc/>
    public sealed override unsafe CuBlasStatus Zdgmm(
        [In] IntPtr handle,
        [In] CuBlasSideMode mode,
        [In] int m,
        [In] int n,
        [In] void* a,
        [In] int lda,
        [In] void* x,
        [In] int incx,
        [In] void* c,
        [In] int ldc)
    {
        // Forwards to the double-precision complex binding and returns its status unchanged to the
        // caller.
        return cublasZdgmm(
            handle,
            mode,
            m,
            n,
            a,
            lda,
            x,
            incx,
            c,
            ldc);
    }

    #endregion
}
