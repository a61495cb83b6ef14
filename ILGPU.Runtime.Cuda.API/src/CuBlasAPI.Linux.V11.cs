/*
 * Maps the abstract cuBLAS method set of CuBlasAPI onto native cuBLAS v11 entry points for Linux,
 * covering triangular matrix-vector products and solves, general, symmetric and triangular
 * matrix-matrix routines, and matrix addition. Each override is a one-line pass-through. It hands
 * its handle, enum flags, sizes, leading dimensions and raw pointers to the matching cublas
 * function in the same order. It then returns that function's CuBlasStatus unchanged, without
 * checking arguments or throwing. Callers must therefore create the handle, place matrices in
 * column-major memory and set the pointer mode before calling, and must inspect the returned
 * status themselves. The class keeps no state of its own: everything a call needs travels through
 * its parameters and the handle.
 */
using System;
using System.Runtime.InteropServices;

namespace ILGPU.Runtime.Cuda.API
{
    /// <summary>
    /// CuBlas API Version 11 on Linux
    /// </summary>
    sealed partial class CuBlasAPI_Linux_V11 : CuBlasAPI
    {
        /// <inheritdoc/>
        public unsafe override CuBlasStatus Dtrmv_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx)
        {
            // Computes x = op(A)·x in double precision and overwrites x with the result. A is an
            // n×n triangular matrix whose used half is picked by uplo; diag says whether its
            // diagonal is read or taken as ones. With n = 3 and incx = 2 the elements are read and
            // written at x[0], x[2] and x[4], so the buffer needs at least 1 + (n − 1)·|incx| = 5
            // doubles.
            return cublasDtrmv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Ctrmv_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx)
        {
            // Same product as Dtrmv_v2 but for single-precision complex data, so each element
            // behind a and x is a pair of floats. trans may also request the conjugate transpose,
            // which differs from the plain transpose only for complex types.
            return cublasCtrmv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Ztrmv_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx)
        {
            // Double-precision complex variant, with 16 bytes per element. lda counts elements,
            // not bytes, and must be at least max(1, n). For a 4×4 triangle stored inside a 10-row
            // array, lda = 10 and element (i, j) lies at a + i + j·10.
            return cublasZtrmv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Strsv_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx)
        {
            // Solves op(A)·x = b in single precision; b is supplied in x and replaced by the
            // solution. The library makes no singularity test, so a zero on a read diagonal yields
            // infinities or NaNs rather than an error status.
            return cublasStrsv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Dtrsv_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx)
        {
            // Double-precision triangular solve. Because x is both the right-hand side and the
            // output, a caller who still needs b must copy it before this call. Setting diag to
            // unit skips the stored diagonal entirely, so whatever is stored there is ignored.
            return cublasDtrsv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Ctrsv_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx)
        {
            // Single-precision complex triangular solve. Only the triangle selected by uplo is
            // read, so the other half of the array may hold unrelated data without changing the
            // result.
            return cublasCtrsv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Ztrsv_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx)
        {
            // Double-precision complex triangular solve. A negative incx walks the vector
            // backwards from its end, following the usual BLAS stride rule, while an incx of zero
            // is outside the allowed range.
            return cublasZtrsv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Sgemm_v2(
            [In] IntPtr handle,
            [In] CuBlasOperation transa,
            [In] CuBlasOperation transb,
            [In] int m,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Computes C = alpha·op(A)·op(B) + beta·C in single precision, with op(A) m×k, op(B)
            // k×n and C m×n. For m = 4, n = 3, k = 5 and no transposes, A is 4×5 (lda ≥ 4), B is
            // 5×3 (ldb ≥ 5) and C is 4×3 (ldc ≥ 4). If transa is transpose, A is stored as 5×4 and
            // lda must be ≥ 5.
            return cublasSgemm_v2(
                handle,
                transa,
                transb,
                m,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Dgemm_v2(
            [In] IntPtr handle,
            [In] CuBlasOperation transa,
            [In] CuBlasOperation transb,
            [In] int m,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Double-precision general product. alpha and beta are passed by pointer, and the
            // pointer mode set on the handle decides whether they are read from host or device
            // memory. When beta is zero, C is written without its prior contents being used, so it
            // need not be initialized.
            return cublasDgemm_v2(
                handle,
                transa,
                transb,
                m,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Cgemm_v2(
            [In] IntPtr handle,
            [In] CuBlasOperation transa,
            [In] CuBlasOperation transb,
            [In] int m,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Single-precision complex product, in which alpha and beta are complex scalars too,
            // each a pair of floats. Plain or conjugate transposition applies to A and B
            // independently through transa and transb.
            return cublasCgemm_v2(
                handle,
                transa,
                transb,
                m,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Zgemm_v2(
            [In] IntPtr handle,
            [In] CuBlasOperation transa,
            [In] CuBlasOperation transb,
            [In] int m,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Double-precision complex product. If m or n is zero there is nothing to write; with
            // k = 0 the product term vanishes and C is only scaled by beta. Negative sizes or
            // leading dimensions smaller than the stored row counts come back through the returned
            // status, not as an exception.
            return cublasZgemm_v2(
                handle,
                transa,
                transb,
                m,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Hgemm(
            [In] IntPtr handle,
            [In] CuBlasOperation transa,
            [In] CuBlasOperation transb,
            [In] int m,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Half-precision product: a, b, c and the alpha and beta scalars all point to 16-bit
            // floating-point values. Result magnitudes above 65504 cannot be represented in C and
            // become infinity, so large k or large inputs overflow sooner than in Sgemm_v2.
            return cublasHgemm(
                handle,
                transa,
                transb,
                m,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Ssymm_v2(
            [In] IntPtr handle,
            [In] CuBlasSideMode side,
            [In] CuBlasFillMode uplo,
            [In] int m,
            [In] int n,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Computes C = alpha·A·B + beta·C when side is left, or C = alpha·B·A + beta·C when
            // side is right; A is symmetric and only its uplo triangle is read. For m = 6 and n =
            // 2, side left needs A as 6×6 (lda ≥ 6) and side right needs it as 2×2 (lda ≥ 2). B
            // and C are m×n in both cases.
            return cublasSsymm_v2(
                handle,
                side,
                uplo,
                m,
                n,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Dsymm_v2(
            [In] IntPtr handle,
            [In] CuBlasSideMode side,
            [In] CuBlasFillMode uplo,
            [In] int m,
            [In] int n,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Double-precision symmetric product. There is no transpose flag because transposing a
            // symmetric A gives A again; the library rebuilds the mirror half from the stored
            // triangle.
            return cublasDsymm_v2(
                handle,
                side,
                uplo,
                m,
                n,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Csymm_v2(
            [In] IntPtr handle,
            [In] CuBlasSideMode side,
            [In] CuBlasFillMode uplo,
            [In] int m,
            [In] int n,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Single-precision complex symmetric product. Symmetric here means A equals its plain
            // transpose, not its conjugate transpose, so a Hermitian matrix stored in one triangle
            // gives different results through this call.
            return cublasCsymm_v2(
                handle,
                side,
                uplo,
                m,
                n,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Zsymm_v2(
            [In] IntPtr handle,
            [In] CuBlasSideMode side,
            [In] CuBlasFillMode uplo,
            [In] int m,
            [In] int n,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Double-precision complex symmetric product. ldb and ldc must each be at least max(1,
            // m), because B and C are m×n column-major arrays.
            return cublasZsymm_v2(
                handle,
                side,
                uplo,
                m,
                n,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Ssyrk_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Rank-k update C = alpha·op(A)·op(A)ᵀ + beta·C in single precision, where C is n×n
            // and only its uplo triangle is written. With trans none A is n×k (lda ≥ n); with
            // transpose A is k×n (lda ≥ k). For example, n = 3 and k = 8 without transpose give a
            // 3×3 result from a 3×8 A.
            return cublasSsyrk_v2(
                handle,
                uplo,
                trans,
                n,
                k,
                alpha,
                a,
                lda,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Dsyrk_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Double-precision rank-k update. The triangle of C opposite to uplo is neither read
            // nor written, so code that later needs the full matrix must mirror it itself.
            return cublasDsyrk_v2(
                handle,
                uplo,
                trans,
                n,
                k,
                alpha,
                a,
                lda,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Csyrk_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Single-precision complex rank-k update. The product uses the plain transpose, so C
            // stays complex symmetric rather than Hermitian, and its diagonal may carry imaginary
            // parts.
            return cublasCsyrk_v2(
                handle,
                uplo,
                trans,
                n,
                k,
                alpha,
                a,
                lda,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Zsyrk_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Double-precision complex rank-k update. When k or alpha is zero, the result reduces
            // to scaling the selected triangle of C by beta.
            return cublasZsyrk_v2(
                handle,
                uplo,
                trans,
                n,
                k,
                alpha,
                a,
                lda,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Ssyr2k_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Rank-2k update C = alpha·(op(A)·op(B)ᵀ + op(B)·op(A)ᵀ) + beta·C in single precision.
            // A and B share one shape, n×k when trans is none and k×n when transposed, so lda and
            // ldb follow the same rule.
            return cublasSsyr2k_v2(
                handle,
                uplo,
                trans,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Dsyr2k_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Double-precision rank-2k update. The added mirror term makes the result symmetric
            // even when A and B differ, which is why storing one triangle of C suffices. Example:
            // n = 2, k = 1, A = [1, 2]ᵀ, B = [3, 4]ᵀ, alpha = 1, beta = 0 gives [[6, 10], [10,
            // 16]].
            return cublasDsyr2k_v2(
                handle,
                uplo,
                trans,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Csyr2k_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Single-precision complex rank-2k update. alpha and beta are complex scalars, and
            // both transposes are plain, not conjugated.
            return cublasCsyr2k_v2(
                handle,
                uplo,
                trans,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Zsyr2k_v2(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Double-precision complex rank-2k update. ldc must be at least max(1, n) because C is
            // n×n.
            return cublasZsyr2k_v2(
                handle,
                uplo,
                trans,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Ssyrkx(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Computes C = alpha·op(A)·op(B)ᵀ + beta·C and writes only the uplo triangle of C.
            // Unlike the syr2k calls it adds no mirrored term, so the stored triangle describes a
            // symmetric matrix only when op(A)·op(B)ᵀ is itself symmetric, as when B equals A.
            return cublasSsyrkx(
                handle,
                uplo,
                trans,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Dsyrkx(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Double-precision variant. With B equal to A it yields the same triangle as Dsyrk_v2.
            // The separate B pointer lets a caller pass, for example, a column-scaled copy of A to
            // get A·D·Aᵀ with D diagonal.
            return cublasDsyrkx(
                handle,
                uplo,
                trans,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Csyrkx(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Single-precision complex variant. A and B must have the same shape: n×k without
            // transpose, or k×n with it.
            return cublasCsyrkx(
                handle,
                uplo,
                trans,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Zsyrkx(
            [In] IntPtr handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* beta,
            [In] void* c,
            [In] int ldc)
        {
            // Double-precision complex variant. Only the uplo triangle of C is written, so its
            // other half keeps whatever it held before the call.
            return cublasZsyrkx(
                handle,
                uplo,
                trans,
                n,
                k,
                alpha,
                a,
                lda,
                b,
                ldb,
                beta,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Strmm_v2(
            [In] IntPtr handle,
            [In] CuBlasSideMode side,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int m,
            [In] int n,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* c,
            [In] int ldc)
        {
            // Computes C = alpha·op(A)·B for side left, or C = alpha·B·op(A) for side right, with
            // A triangular, in single precision. The result goes to a separate c; passing c equal
            // to b with ldc equal to ldb gives the in-place result.
            return cublasStrmm_v2(
                handle,
                side,
                uplo,
                trans,
                diag,
                m,
                n,
                alpha,
                a,
                lda,
                b,
                ldb,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Dtrmm_v2(
            [In] IntPtr handle,
            [In] CuBlasSideMode side,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int m,
            [In] int n,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* c,
            [In] int ldc)
        {
            // Double-precision triangular product. A's order follows side: with m = 5 and n = 3,
            // side left makes A 5×5 (lda ≥ 5) and side right makes it 3×3 (lda ≥ 3). B and C are
            // 5×3 either way.
            return cublasDtrmm_v2(
                handle,
                side,
                uplo,
                trans,
                diag,
                m,
                n,
                alpha,
                a,
                lda,
                b,
                ldb,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Ctrmm_v2(
            [In] IntPtr handle,
            [In] CuBlasSideMode side,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int m,
            [In] int n,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* c,
            [In] int ldc)
        {
            // Single-precision complex triangular product. diag set to unit treats A's diagonal as
            // ones without reading it, and trans may request the conjugate transpose.
            return cublasCtrmm_v2(
                handle,
                side,
                uplo,
                trans,
                diag,
                m,
                n,
                alpha,
                a,
                lda,
                b,
                ldb,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Ztrmm_v2(
            [In] IntPtr handle,
            [In] CuBlasSideMode side,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int m,
            [In] int n,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb,
            [In] void* c,
            [In] int ldc)
        {
            // Double-precision complex triangular product. The triangle of A not selected by uplo
            // is never read.
            return cublasZtrmm_v2(
                handle,
                side,
                uplo,
                trans,
                diag,
                m,
                n,
                alpha,
                a,
                lda,
                b,
                ldb,
                c,
                ldc);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Strsm_v2(
            [In] IntPtr handle,
            [In] CuBlasSideMode side,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int m,
            [In] int n,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb)
        {
            // Solves op(A)·X = alpha·B (side left) or X·op(A) = alpha·B (side right) for X in
            // single precision, and overwrites B with X. Unlike trmm there is no separate output,
            // so the input B is lost. No singularity test is made.
            return cublasStrsm_v2(
                handle,
                side,
                uplo,
                trans,
                diag,
                m,
                n,
                alpha,
                a,
                lda,
                b,
                ldb);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Dtrsm_v2(
            [In] IntPtr handle,
            [In] CuBlasSideMode side,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int m,
            [In] int n,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb)
        {
            // Double-precision triangular solve that handles all n right-hand-side columns at once
            // when side is left. With alpha = 2 the result solves for twice the stored B, which
            // saves a separate scaling pass.
            return cublasDtrsm_v2(
                handle,
                side,
                uplo,
                trans,
                diag,
                m,
                n,
                alpha,
                a,
                lda,
                b,
                ldb);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Ctrsm_v2(
            [In] IntPtr handle,
            [In] CuBlasSideMode side,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int m,
            [In] int n,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb)
        {
            // Single-precision complex triangular solve. alpha is a complex scalar, read from host
            // or device memory according to the handle's pointer mode.
            return cublasCtrsm_v2(
                handle,
                side,
                uplo,
                trans,
                diag,
                m,
                n,
                alpha,
                a,
                lda,
                b,
                ldb);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Ztrsm_v2(
            [In] IntPtr handle,
            [In] CuBlasSideMode side,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int m,
            [In] int n,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* b,
            [In] int ldb)
        {
            // Double-precision complex triangular solve. ldb must be at least max(1, m) because B
            // is m×n and receives X in the same layout.
            return cublasZtrsm_v2(
                handle,
                side,
                uplo,
                trans,
                diag,
                m,
                n,
                alpha,
                a,
                lda,
                b,
                ldb);
        }

        /// <inheritdoc/>
        public unsafe override CuBlasStatus Sgeam(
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
            // Computes C = alpha·op(A) + beta·op(B) in single precision, with every operand m×n
            // after its op. beta here comes before b in the argument list, unlike the gemm calls.
            // With beta = 0 and transa transpose this is an out-of-place transpose: m = 7, n = 3
            // turns a 3×7 A (lda ≥ 3) into a 7×3 C.
            return cublasSgeam(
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
        public unsafe override CuBlasStatus Dgeam(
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
            // Double-precision matrix addition. In-place use is accepted when c equals a with ldc
            // equal to lda and transa none, or likewise for b. Other overlapping layouts are
            // rejected with an invalid-value status.
            return cublasDgeam(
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
    }
}
