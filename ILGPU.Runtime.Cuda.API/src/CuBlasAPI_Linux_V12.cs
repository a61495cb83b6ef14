/*
 * Forwards each cuBLAS geam and dgmm override straight to the matching native function, passing
 * every argument through unchanged. No argument is checked or converted here, so pointers, sizes
 * and leading dimensions must already be valid, and errors surface only as the returned
 * CuBlasStatus.
 */
using System;
using System.Runtime.InteropServices;

namespace ILGPU.Runtime.Cuda.API;

/// <summary>
/// Represents the specialized cuBLAS V12 implementation on Linux.
/// </summary>
internal sealed partial class CuBlasAPI_Linux_V12 : CuBlasAPI
{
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
        // Single-precision complex geam computes C = alpha*op(A) + beta*op(B) for an m-by-n C.
        // With column-major storage, m=3 and no transpose, lda, ldb and ldc must each be at least
        // 3.
        return cublasCgeam(handle, transa, transb, m, n, alpha, a, lda, beta, b, ldb, c, ldc);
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
        // Works like Cgeam, but alpha, beta and all three matrices hold double-precision complex
        // values.
        return cublasZgeam(handle, transa, transb, m, n, alpha, a, lda, beta, b, ldb, c, ldc);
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
        // dgmm scales A by the diagonal held in x, read every incx elements. With the left side
        // mode x supplies m entries and scales rows; with the right side mode it supplies n
        // entries and scales columns.
        return cublasSdgmm(handle, mode, m, n, a, lda, x, incx, c, ldc);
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
        // Double-precision real variant of Sdgmm.
        return cublasDdgmm(handle, mode, m, n, a, lda, x, incx, c, ldc);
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
        // Single-precision complex variant of Sdgmm.
        return cublasCdgmm(handle, mode, m, n, a, lda, x, incx, c, ldc);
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
        // Double-precision complex variant of Sdgmm.
        return cublasZdgmm(handle, mode, m, n, a, lda, x, incx, c, ldc);
    }

    #endregion
}
