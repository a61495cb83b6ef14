//
// This file contains the official CUDA Basic Linear Algebra Subroutines (cuBLAS) API for
// Windows with version 11.0. For more information see the CUDA Basic Linear Algebra
// Subroutines (cuBLAS) documentation at
// http://docs.nvidia.com/cuda/cublas/index.html.
//

using System;
using System.Runtime.InteropServices;

namespace ILGPU.Runtime.Cuda.API
{
    internal sealed partial class CuBlasAPI_Windows_V11 : CuBlasAPI
    {
        #region Methods

        /// <summary cref="CuBlasAPI.Cgeam"/>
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
            [In] int ldc) => cublasCgeam(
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

        /// <summary cref="CuBlasAPI.Zgeam"/>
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
            [In] int ldc) => cublasZgeam(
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

        /// <summary cref="CuBlasAPI.Sdgmm"/>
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
            [In] int ldc) => cublasSdgmm(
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

        /// <summary cref="CuBlasAPI.Ddgmm"/>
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
            [In] int ldc) => cublasDdgmm(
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

        /// <summary cref="CuBlasAPI.Cdgmm"/>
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
            [In] int ldc) => cublasCdgmm(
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

        /// <summary cref="CuBlasAPI.Zdgmm"/>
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
            [In] int ldc) => cublasZdgmm(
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

        #endregion
    }
}
