/*
 * Binds the cuBLAS level-2 and level-3 routines, plus the geam extension, for macOS by overriding
 * the abstract CuBlasAPI members. Each override passes every argument to the cublas function of
 * the same name, unchanged and in the same order, and returns its CuBlasStatus as is. The class
 * holds no state of its own: every call carries the cuBLAS handle, and vectors, matrices and the
 * alpha and beta scalars all travel as raw pointers. Nothing here checks sizes, strides or
 * pointers, so the returned status is the only error report and the caller must test it. The S, D,
 * C, Z and H prefixes pick float, double, single-complex, double-complex and half elements, which
 * the void* signatures cannot enforce.
 */
using ILGPU.Util;
using System;
using System.Buffers;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;

namespace ILGPU.Runtime.Cuda.API
{
    /// <summary>
    /// An implementation of the cuBLAS V11 API primitives for MacOS.
    /// </summary>
    sealed partial class CuBlasAPI_OSX_V11 : CuBlasAPI
    {
        #region Overrides

        /// <summary>
        /// Computes the double-precision triangular product x = op(A)·x in place: the vector at x
        /// is both read and overwritten, so there is no separate output buffer. Only the triangle
        /// named by uplo is read, and a unit diag makes the diagonal count as 1 without being read.
        /// Example: n=3 with incx=2 touches elements x[0], x[2] and x[4].
        /// </summary>
        public sealed override unsafe CuBlasStatus Dtrmv_v2(
            [In] nint handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx) =>
            cublasDtrmv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);

        /// <summary>
        /// Single-complex form of the in-place triangular product. Each element takes eight bytes
        /// (two floats), so lda and incx count complex elements, not floats. In the complex
        /// variants trans can also ask for the conjugate transpose, which differs here from the
        /// plain transpose.
        /// </summary>
        public sealed override unsafe CuBlasStatus Ctrmv_v2(
            [In] nint handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx) =>
            cublasCtrmv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);

        /// <summary>
        /// Double-complex form, with sixteen bytes per element. The native status comes back
        /// untouched, so a bad n, lda or incx shows up only as a non-success CuBlasStatus and never
        /// as an exception from this method.
        /// </summary>
        public sealed override unsafe CuBlasStatus Ztrmv_v2(
            [In] nint handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx) =>
            cublasZtrmv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);

        /// <summary>
        /// Float triangular solve: on entry x holds the right-hand side b, and on return it holds
        /// the solution of op(A)·x = b. No singularity test is done, so a zero on a non-unit
        /// diagonal gives infinities or NaNs rather than an error status.
        /// </summary>
        public sealed override unsafe CuBlasStatus Strsv_v2(
            [In] nint handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx) =>
            cublasStrsv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);

        /// <summary>
        /// Double-precision solve. A is column-major with leading dimension lda, so entry (i, j) is
        /// element i + j·lda. With n=4 and lda=6 the last column starts at element 18, and only its
        /// first four entries are used.
        /// </summary>
        public sealed override unsafe CuBlasStatus Dtrsv_v2(
            [In] nint handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx) =>
            cublasDtrsv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);

        /// <summary>
        /// Single-complex solve. uplo, trans and diag go through as raw enum values, so their
        /// underlying numbers must match the native library's constants for the call to mean what
        /// the caller intended.
        /// </summary>
        public sealed override unsafe CuBlasStatus Ctrsv_v2(
            [In] nint handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx) =>
            cublasCtrsv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);

        /// <summary>
        /// Double-complex solve. cuBLAS queues the work on the handle's stream and may return
        /// before x has been overwritten, so the caller must synchronize before reading the result.
        /// </summary>
        public sealed override unsafe CuBlasStatus Ztrsv_v2(
            [In] nint handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] CuBlasDiagType diag,
            [In] int n,
            [In] void* a,
            [In] int lda,
            [In] void* x,
            [In] int incx) =>
            cublasZtrsv_v2(handle, uplo, trans, diag, n, a, lda, x, incx);

        /// <summary>
        /// Float product C = alpha·op(A)·op(B) + beta·C, where op(A) is m×k, op(B) is k×n and C is
        /// m×n. Example with m=2, n=3, k=4 and no transposes: A is 2×4 with lda ≥ 2, B is 4×3 with
        /// ldb ≥ 4, and C is 2×3 with ldc ≥ 2. alpha and beta are addresses whose location, host or
        /// device, follows the handle's pointer mode.
        /// </summary>
        public sealed override unsafe CuBlasStatus Sgemm_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasSgemm_v2(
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

        /// <summary>
        /// Double product. When beta points to zero, the old contents of C are not used, so C need
        /// not be initialised. alpha, a, b, beta and c are all void*, so the compiler cannot catch
        /// two of them swapped, and the forwarding order must stay exactly as written.
        /// </summary>
        public sealed override unsafe CuBlasStatus Dgemm_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasDgemm_v2(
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

        /// <summary>
        /// Single-complex product. alpha and beta must point to complex scalars of two floats each;
        /// a plain float address would have the next four bytes read as the imaginary part.
        /// </summary>
        public sealed override unsafe CuBlasStatus Cgemm_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasCgemm_v2(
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

        /// <summary>
        /// Double-complex product. With transa set to transpose, A is stored k×m, so lda must be at
        /// least k rather than m. For example, m=2 and k=4 need a stored 4×2 A with lda ≥ 4.
        /// </summary>
        public sealed override unsafe CuBlasStatus Zgemm_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasZgemm_v2(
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

        /// <summary>
        /// Half-precision product: the matrix elements are 16-bit floats. The override keeps the
        /// native name, which has no _v2 suffix, unlike the other gemm variants. Shapes and
        /// leading-dimension bounds follow the same rules as the gemm calls above.
        /// </summary>
        public sealed override unsafe CuBlasStatus Hgemm(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasHgemm(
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

        /// <summary>
        /// Float symmetric product. With side left it computes C = alpha·A·B + beta·C and A is m×m;
        /// with side right it computes C = alpha·B·A + beta·C and A is n×n. Only the uplo triangle
        /// of A is read, and the other half is taken as its mirror. Example with m=3, n=5 and side
        /// left: A is 3×3, and B and C are 3×5.
        /// </summary>
        public sealed override unsafe CuBlasStatus Ssymm_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasSsymm_v2(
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

        /// <summary>
        /// Double symmetric product. The lda bound follows side, so side right with m=3 and n=5
        /// makes A 5×5 and needs lda ≥ 5.
        /// </summary>
        public sealed override unsafe CuBlasStatus Dsymm_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasDsymm_v2(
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

        /// <summary>
        /// Single-complex symmetric product. A is treated as symmetric, not Hermitian, so the
        /// mirrored triangle is used without conjugation.
        /// </summary>
        public sealed override unsafe CuBlasStatus Csymm_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasCsymm_v2(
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

        /// <summary>
        /// Double-complex symmetric product. B and C are m×n for either side, so ldb and ldc must
        /// be at least m whichever side is chosen.
        /// </summary>
        public sealed override unsafe CuBlasStatus Zsymm_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasZsymm_v2(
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

        /// <summary>
        /// Float rank-k update C = alpha·op(A)·op(A)ᵀ + beta·C on an n×n symmetric C. Without
        /// transpose A is n×k; with transpose A is k×n. Only the uplo triangle of C is written, and
        /// the other triangle keeps its old values. Example with n=4, k=2 and no transpose: A is
        /// 4×2 with lda ≥ 4.
        /// </summary>
        public sealed override unsafe CuBlasStatus Ssyrk_v2(
            [In] nint handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* beta,
            [In] void* c,
            [In] int ldc) =>
            cublasSsyrk_v2(handle, uplo, trans, n, k, alpha, a, lda, beta, c, ldc);

        /// <summary>
        /// Double rank-k update. With k=0 the product term vanishes, leaving only C = beta·C on the
        /// stored triangle.
        /// </summary>
        public sealed override unsafe CuBlasStatus Dsyrk_v2(
            [In] nint handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* beta,
            [In] void* c,
            [In] int ldc) =>
            cublasDsyrk_v2(handle, uplo, trans, n, k, alpha, a, lda, beta, c, ldc);

        /// <summary>
        /// Single-complex rank-k update. The product uses the plain transpose, not the conjugate
        /// one, so the result is complex symmetric rather than Hermitian.
        /// </summary>
        public sealed override unsafe CuBlasStatus Csyrk_v2(
            [In] nint handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* beta,
            [In] void* c,
            [In] int ldc) =>
            cublasCsyrk_v2(handle, uplo, trans, n, k, alpha, a, lda, beta, c, ldc);

        /// <summary>
        /// Double-complex rank-k update. C is square, so ldc must be at least n.
        /// </summary>
        public sealed override unsafe CuBlasStatus Zsyrk_v2(
            [In] nint handle,
            [In] CuBlasFillMode uplo,
            [In] CuBlasOperation trans,
            [In] int n,
            [In] int k,
            [In] void* alpha,
            [In] void* a,
            [In] int lda,
            [In] void* beta,
            [In] void* c,
            [In] int ldc) =>
            cublasZsyrk_v2(handle, uplo, trans, n, k, alpha, a, lda, beta, c, ldc);

        /// <summary>
        /// Float rank-2k update C = alpha·(op(A)·op(B)ᵀ + op(B)·op(A)ᵀ) + beta·C. A and B have the
        /// same shape, n×k or k×n depending on trans, so lda and ldb share the same lower bound.
        /// </summary>
        public sealed override unsafe CuBlasStatus Ssyr2k_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasSsyr2k_v2(handle, uplo, trans, n, k, alpha, a, lda, b, ldb, beta, c, ldc);

        /// <summary>
        /// Double rank-2k update. With n=3, k=5 and trans set, A and B are each 5×3 with leading
        /// dimension at least 5, and C is 3×3 with only its uplo triangle written.
        /// </summary>
        public sealed override unsafe CuBlasStatus Dsyr2k_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasDsyr2k_v2(handle, uplo, trans, n, k, alpha, a, lda, b, ldb, beta, c, ldc);

        /// <summary>
        /// Single-complex rank-2k update, again with the unconjugated transpose, so the result is
        /// complex symmetric.
        /// </summary>
        public sealed override unsafe CuBlasStatus Csyr2k_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasCsyr2k_v2(handle, uplo, trans, n, k, alpha, a, lda, b, ldb, beta, c, ldc);

        /// <summary>
        /// Double-complex rank-2k update. Only the uplo triangle of C is touched, and the opposite
        /// triangle keeps whatever it held before.
        /// </summary>
        public sealed override unsafe CuBlasStatus Zsyr2k_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasZsyr2k_v2(handle, uplo, trans, n, k, alpha, a, lda, b, ldb, beta, c, ldc);

        /// <summary>
        /// Float update C = alpha·op(A)·op(B)ᵀ + beta·C, written only into the uplo triangle of C.
        /// The result is symmetric only when op(A)·op(B)ᵀ is itself symmetric, for example when B
        /// is A scaled by a diagonal matrix; otherwise the stored triangle is simply that part of
        /// the product.
        /// </summary>
        public sealed override unsafe CuBlasStatus Ssyrkx(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasSsyrkx(handle, uplo, trans, n, k, alpha, a, lda, b, ldb, beta, c, ldc);

        /// <summary>
        /// Double syrkx. Its parameter list has the same types and order as the rank-2k calls, so
        /// calling one in place of the other compiles without complaint and changes the result.
        /// </summary>
        public sealed override unsafe CuBlasStatus Dsyrkx(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasDsyrkx(handle, uplo, trans, n, k, alpha, a, lda, b, ldb, beta, c, ldc);

        /// <summary>
        /// Single-complex syrkx, using the unconjugated transpose of op(B), with shapes following
        /// trans as in syrk.
        /// </summary>
        public sealed override unsafe CuBlasStatus Csyrkx(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasCsyrkx(handle, uplo, trans, n, k, alpha, a, lda, b, ldb, beta, c, ldc);

        /// <summary>
        /// Double-complex syrkx. lda and ldb must be at least n without transpose or at least k
        /// with it.
        /// </summary>
        public sealed override unsafe CuBlasStatus Zsyrkx(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasZsyrkx(handle, uplo, trans, n, k, alpha, a, lda, b, ldb, beta, c, ldc);

        /// <summary>
        /// Float triangular product with a separate output. It writes alpha·op(A)·B for side left,
        /// or alpha·B·op(A) for side right, into C, where B and C are m×n. Giving the same pointer
        /// and leading dimension for B and C makes the product in place. Example with side left,
        /// m=3, n=2: A is 3×3, and B and C are 3×2.
        /// </summary>
        public sealed override unsafe CuBlasStatus Strmm_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasStrmm_v2(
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

        /// <summary>
        /// Double trmm. A is square of order m for side left and of order n for side right, and the
        /// lda bound follows that order.
        /// </summary>
        public sealed override unsafe CuBlasStatus Dtrmm_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasDtrmm_v2(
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

        /// <summary>
        /// Single-complex trmm. trans can choose the conjugate transpose of A, and a unit diag
        /// skips reading A's diagonal.
        /// </summary>
        public sealed override unsafe CuBlasStatus Ctrmm_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasCtrmm_v2(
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

        /// <summary>
        /// Double-complex trmm. It reads only the uplo triangle of A and writes all of C, m×n.
        /// </summary>
        public sealed override unsafe CuBlasStatus Ztrmm_v2(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasZtrmm_v2(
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

        /// <summary>
        /// Float triangular solve for many right-hand sides: it solves op(A)·X = alpha·B (side
        /// left) or X·op(A) = alpha·B (side right). X overwrites B in place, so there is no C
        /// argument. As with trsv, no singularity test is done.
        /// </summary>
        public sealed override unsafe CuBlasStatus Strsm_v2(
            [In] nint handle,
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
            [In] int ldb) =>
            cublasStrsm_v2(handle, side, uplo, trans, diag, m, n, alpha, a, lda, b, ldb);

        /// <summary>
        /// Double trsm. With m=4, n=3 and side left, A is 4×4 and B holds three right-hand sides of
        /// length 4, each replaced by its solution.
        /// </summary>
        public sealed override unsafe CuBlasStatus Dtrsm_v2(
            [In] nint handle,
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
            [In] int ldb) =>
            cublasDtrsm_v2(handle, side, uplo, trans, diag, m, n, alpha, a, lda, b, ldb);

        /// <summary>
        /// Single-complex trsm. alpha points to a complex scalar that scales B before the solve.
        /// </summary>
        public sealed override unsafe CuBlasStatus Ctrsm_v2(
            [In] nint handle,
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
            [In] int ldb) =>
            cublasCtrsm_v2(handle, side, uplo, trans, diag, m, n, alpha, a, lda, b, ldb);

        /// <summary>
        /// Double-complex trsm. ldb must be at least m, because B is m×n for either side.
        /// </summary>
        public sealed override unsafe CuBlasStatus Ztrsm_v2(
            [In] nint handle,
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
            [In] int ldb) =>
            cublasZtrsm_v2(handle, side, uplo, trans, diag, m, n, alpha, a, lda, b, ldb);

        /// <summary>
        /// Float matrix addition with optional transposes: C = alpha·op(A) + beta·op(B), giving an
        /// m×n C. beta comes before b here, matching the native call and unlike the gemm order.
        /// With beta pointing to zero and transa set to transpose, this yields an out-of-place
        /// transpose of A. Example with m=2, n=3 and transa transposed: A is stored 3×2 with lda ≥
        /// 3.
        /// </summary>
        public sealed override unsafe CuBlasStatus Sgeam(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasSgeam(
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

        /// <summary>
        /// Double geam. C may share memory with A only when transa is non-transposed and ldc equals
        /// lda, and likewise with B. Otherwise C must be a separate buffer of at least ldc·n
        /// elements with ldc ≥ m.
        /// </summary>
        public sealed override unsafe CuBlasStatus Dgeam(
            [In] nint handle,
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
            [In] int ldc) =>
            cublasDgeam(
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
        #endregion
    }
}
