/*
 * Binds the Linux cuFFTW shared library, soname version 11, for both the double-precision fftw_
 * calls and the single-precision fftwf_ calls. Each native entry point appears twice: as an
 * internal LibraryImport stub that the source generator fills in, and as a sealed override of the
 * abstract base that forwards every argument unchanged to that stub. Callers reach the library
 * through the base type: build a plan with a planner call, run it with an execute call, and
 * release it with the destroy call of the same precision family. After all plans of a family are
 * gone, that family's cleanup may be called. The class holds no state of its own; plans, planner
 * data and buffers from malloc live in native memory owned by the library.
 */
#pragma warning disable CA1720 // Identifier contains type name
#pragma warning disable CA2101 // Specify marshaling for P/Invoke string arguments

using System;
using System.Runtime.InteropServices;

namespace ILGPU.Runtime.Cuda.API
{
    /// <summary>
    /// Specifies the API implementation on Linux to run against cuFFTW API v11 functions.
    /// </summary>
    sealed partial class CuFFTWAPI_Linux_V11 : CuFFTWAPI
    {
        #region Constants

        /// <summary>
        /// Specifies the wrapped library name.
        /// </summary>
        public const string LibName = "libcufftw.so.11";

        #endregion

        #region Methods

        /// <summary>
        /// Each import maps one exported symbol by its exact name and uses only int, uint, double,
        /// nint and raw pointers, so the generated stub has nothing to marshal and hands the
        /// addresses straight to native code. The library name is repeated as a literal in every
        /// attribute rather than read from LibName, so changing one means changing both. Complex
        /// data travels as a double pointer to interleaved real and imaginary pairs, and the
        /// returned nint is the native plan handle.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_dft_1d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_dft_1d_Import(
            int nx,
            double* @in,
            double* @out,
            int sign,
            uint flags);

        /// <summary>
        /// Sizes are given in row-major order: nx is the slower dimension and ny the contiguous
        /// one, so complex element (i, j) sits at index i * ny + j, which is doubles 2 * (i * ny +
        /// j) and the one after it.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_dft_2d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_dft_2d_Import(
            int nx,
            int ny,
            double* @in,
            double* @out,
            int sign,
            uint flags);

        /// <summary>
        /// The same row-major rule extends to three sizes: element (i, j, k) is at complex index (i
        /// * ny + j) * nz + k, so a 2 × 3 × 4 transform spans 24 complex values, or 48 doubles.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_dft_3d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_dft_3d_Import(
            int nx,
            int ny,
            int nz,
            double* @in,
            double* @out,
            int sign,
            uint flags);

        /// <summary>
        /// Rank-generic form of the fixed-rank planners: n must point to rank ints read in
        /// row-major order, so rank 2 with n = {nx, ny} plans the same transform as the 2d call.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_dft")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_dft_Import(
            int rank,
            int* n,
            double* @in,
            double* @out,
            int sign,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_dft_r2c_1d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_dft_r2c_1d_Import(
            int nx,
            double* @in,
            double* @out,
            uint flags);

        /// <summary>
        /// Only the last dimension is halved: nx × ny reals become nx × (ny/2 + 1) complex values,
        /// so a 4 × 6 real input yields 4 × 4 complex outputs.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_dft_r2c_2d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_dft_r2c_2d_Import(
            int nx,
            int ny,
            double* @in,
            double* @out,
            uint flags);

        /// <summary>
        /// The halving applies to nz alone, giving nx × ny × (nz/2 + 1) complex outputs; 2 × 3 × 4
        /// reals produce 2 × 3 × 3 complex values.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_dft_r2c_3d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_dft_r2c_3d_Import(
            int nx,
            int ny,
            int nz,
            double* @in,
            double* @out,
            uint flags);

        /// <summary>
        /// Only the final entry of n is halved on the complex side; the other rank − 1 sizes carry
        /// through unchanged.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_dft_r2c")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_dft_r2c_Import(
            int rank,
            int* n,
            double* @in,
            double* @out,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_dft_c2r_1d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_dft_c2r_1d_Import(
            int nx,
            double* @in,
            double* @out,
            uint flags);

        /// <summary>
        /// Input is nx × (ny/2 + 1) complex values and output nx × ny reals; passing the halved
        /// size as ny would plan a different transform.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_dft_c2r_2d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_dft_c2r_2d_Import(
            int nx,
            int ny,
            double* @in,
            double* @out,
            uint flags);

        /// <summary>
        /// Input shape is nx × ny × (nz/2 + 1) complex values and output shape nx × ny × nz reals.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_dft_c2r_3d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_dft_c2r_3d_Import(
            int nx,
            int ny,
            int nz,
            double* @in,
            double* @out,
            uint flags);

        /// <summary>
        /// The n array holds logical real sizes; only its last entry is halved on the complex input
        /// side.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_dft_c2r")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_dft_c2r_Import(
            int rank,
            int* n,
            double* @in,
            double* @out,
            uint flags);

        /// <summary>
        /// Plans batch transforms of one shape under a single handle. For rank 1, element k of
        /// transform b is read at in[b * idist + k * istride], counted in complex elements rather
        /// than doubles. Three length-4 transforms packed back to back use istride 1 and idist 4,
        /// while the same data interleaved uses istride 3 and idist 1. The inembded and onembded
        /// arrays give the sizes of a larger enclosing array; null means they equal n.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_many_dft")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_many_dft_Import(
            int rank,
            int* n,
            int batch,
            double* @in,
            int* inembded,
            int istride,
            int idist,
            double* @out,
            int* onembded,
            int ostride,
            int odist,
            int sign,
            uint flags);

        /// <summary>
        /// Input strides and distances count reals and output ones count complex values, so
        /// contiguous length-8 rows use idist 8 and odist 5.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_many_dft_r2c")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_many_dft_r2c_Import(
            int rank,
            int* n,
            int batch,
            double* @in,
            int* inembded,
            int istride,
            int idist,
            double* @out,
            int* onembded,
            int ostride,
            int odist,
            uint flags);

        /// <summary>
        /// Reverse of the batched r2c layout: input distances count complex values and output
        /// distances count reals, while n still gives the logical real sizes.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_many_dft_c2r")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_many_dft_c2r_Import(
            int rank,
            int* n,
            int batch,
            double* @in,
            int* inembded,
            int istride,
            int idist,
            double* @out,
            int* onembded,
            int ostride,
            int odist,
            uint flags);

        /// <summary>
        /// Guru planners describe layout through iodim arrays: dims holds rank entries for the
        /// transform dimensions and batch_dims holds batch_rank entries for the loop over
        /// transforms. batch_rank 0 plans a single transform.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_guru_dft")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_guru_dft_Import(
            int rank,
            iodim* dims,
            int batch_rank,
            iodim* batch_dims,
            double* @in,
            double* @out,
            int sign,
            uint flags);

        /// <summary>
        /// Same dims and batch_dims shape as the complex guru planner, with the direction fixed as
        /// real-to-complex and no sign argument.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_guru_dft_r2c")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_guru_dft_r2c_Import(
            int rank,
            iodim* dims,
            int batch_rank,
            iodim* batch_dims,
            double* @in,
            double* @out,
            uint flags);

        /// <summary>
        /// Mirror of the r2c guru planner for the complex-to-real direction; the sizes in dims are
        /// the logical real sizes.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_guru_dft_c2r")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_guru_dft_c2r_Import(
            int rank,
            iodim* dims,
            int batch_rank,
            iodim* batch_dims,
            double* @in,
            double* @out,
            uint flags);

        /// <summary>
        /// Matches the guru planner except that dims and batch_dims point to iodim64 entries; the
        /// compiler rejects an iodim pointer here, so both element types must be kept apart.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_guru64_dft")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_guru64_dft_Import(
            int rank,
            iodim64* dims,
            int batch_rank,
            iodim64* batch_dims,
            double* @in,
            double* @out,
            int sign,
            uint flags);

        /// <summary>
        /// iodim64 counterpart of the r2c guru planner.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_guru64_dft_r2c")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_guru64_dft_r2c_Import(
            int rank,
            iodim64* dims,
            int batch_rank,
            iodim64* batch_dims,
            double* @in,
            double* @out,
            uint flags);

        /// <summary>
        /// iodim64 counterpart of the c2r guru planner.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_plan_guru64_dft_c2r")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftw_plan_guru64_dft_c2r_Import(
            int rank,
            iodim64* dims,
            int batch_rank,
            iodim64* batch_dims,
            double* @in,
            double* @out,
            uint flags);

        /// <summary>
        /// Runs a plan on the buffers given at planning time, since the plan keeps those addresses.
        /// They must still be valid and at the same place, so managed arrays pinned only for the
        /// planner call cannot be reached safely here.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_execute")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static partial void fftw_execute_Import(
            nint plan);

        /// <summary>
        /// Runs an existing complex plan on new buffers. The new arrays must match the planned ones
        /// in size, in-place or out-of-place choice and alignment, because the plan was built
        /// around those properties.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_execute_dft")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial void fftw_execute_dft_Import(
            nint plan,
            double* @in,
            double* @out);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_execute_dft_r2c")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial void fftw_execute_dft_r2c_Import(
            nint plan,
            double* @in,
            double* @out);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_execute_dft_c2r")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial void fftw_execute_dft_c2r_Import(
            nint plan,
            double* @in,
            double* @out);

        /// <summary>
        /// Releases the native plan; the handle must not be executed or destroyed again, and a plan
        /// from an fftw_ planner belongs here rather than in the fftwf_ form.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_destroy_plan")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static partial void fftw_destroy_plan_Import(
            nint plan);

        /// <summary>
        /// Bounds how long later planner calls may spend measuring, in seconds, with a negative
        /// value meaning no limit; plans already built are unaffected.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_set_timelimit")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static partial void fftw_set_timelimit_Import(
            double seconds);

        /// <summary>
        /// Frees the double family's accumulated planner data; plans still alive then can no longer
        /// be used, so destroy them first.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_cleanup")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static partial void fftw_cleanup_Import();

        /// <summary>
        /// From here the declarations repeat the double family for single precision: same shapes
        /// and rules, with float pointers and fftwf_ symbols. A complex float value is two
        /// interleaved floats, 8 bytes instead of 16, so buffer sizes in bytes halve for equal
        /// transform sizes.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_dft_1d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_dft_1d_Import(
            int nx,
            float* @in,
            float* @out,
            int sign,
            uint flags);

        /// <summary>
        /// Row-major like the double form: complex element (i, j) is at index i * ny + j, which is
        /// floats 2 * (i * ny + j) and the one after it.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_dft_2d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_dft_2d_Import(
            int nx,
            int ny,
            float* @in,
            float* @out,
            int sign,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_dft_3d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_dft_3d_Import(
            int nx,
            int ny,
            int nz,
            float* @in,
            float* @out,
            int sign,
            uint flags);

        /// <summary>
        /// n must point to rank ints, exactly as in the double form.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_dft")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_dft_Import(
            int rank,
            int* n,
            float* @in,
            float* @out,
            int sign,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_dft_r2c_1d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_dft_r2c_1d_Import(
            int nx,
            float* @in,
            float* @out,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_dft_r2c_2d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_dft_r2c_2d_Import(
            int nx,
            int ny,
            float* @in,
            float* @out,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_dft_r2c_3d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_dft_r2c_3d_Import(
            int nx,
            int ny,
            int nz,
            float* @in,
            float* @out,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_dft_r2c")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_dft_r2c_Import(
            int rank,
            int* n,
            float* @in,
            float* @out,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_dft_c2r_1d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_dft_c2r_1d_Import(
            int nx,
            float* @in,
            float* @out,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_dft_c2r_2d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_dft_c2r_2d_Import(
            int nx,
            int ny,
            float* @in,
            float* @out,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_dft_c2r_3d")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_dft_c2r_3d_Import(
            int nx,
            int ny,
            int nz,
            float* @in,
            float* @out,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_dft_c2r")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_dft_c2r_Import(
            int rank,
            int* n,
            float* @in,
            float* @out,
            uint flags);

        /// <summary>
        /// Strides and distances count complex elements, so they do not change between the float
        /// and double forms of the same layout.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_many_dft")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_many_dft_Import(
            int rank,
            int* n,
            int batch,
            float* @in,
            int* inembded,
            int istride,
            int idist,
            float* @out,
            int* onembded,
            int ostride,
            int odist,
            int sign,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_many_dft_r2c")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_many_dft_r2c_Import(
            int rank,
            int* n,
            int batch,
            float* @in,
            int* inembded,
            int istride,
            int idist,
            float* @out,
            int* onembded,
            int ostride,
            int odist,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_many_dft_c2r")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_many_dft_c2r_Import(
            int rank,
            int* n,
            int batch,
            float* @in,
            int* inembded,
            int istride,
            int idist,
            float* @out,
            int* onembded,
            int ostride,
            int odist,
            uint flags);

        /// <summary>
        /// Layout is described by the same iodim arrays as the double guru planner, so one set of
        /// dims works for either precision.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_guru_dft")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_guru_dft_Import(
            int rank,
            iodim* dims,
            int batch_rank,
            iodim* batch_dims,
            float* @in,
            float* @out,
            int sign,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_guru_dft_r2c")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_guru_dft_r2c_Import(
            int rank,
            iodim* dims,
            int batch_rank,
            iodim* batch_dims,
            float* @in,
            float* @out,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_guru_dft_c2r")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_guru_dft_c2r_Import(
            int rank,
            iodim* dims,
            int batch_rank,
            iodim* batch_dims,
            float* @in,
            float* @out,
            uint flags);

        /// <summary>
        /// Takes iodim64 entries, matching fftw_plan_guru64_dft apart from the float buffers.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_guru64_dft")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_guru64_dft_Import(
            int rank,
            iodim64* dims,
            int batch_rank,
            iodim64* batch_dims,
            float* @in,
            float* @out,
            int sign,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_guru64_dft_r2c")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_guru64_dft_r2c_Import(
            int rank,
            iodim64* dims,
            int batch_rank,
            iodim64* batch_dims,
            float* @in,
            float* @out,
            uint flags);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_plan_guru64_dft_c2r")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial nint fftwf_plan_guru64_dft_c2r_Import(
            int rank,
            iodim64* dims,
            int batch_rank,
            iodim64* batch_dims,
            float* @in,
            float* @out,
            uint flags);

        /// <summary>
        /// A handle from an fftwf_ planner must be run here, not in fftw_execute.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_execute")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static partial void fftwf_execute_Import(
            nint plan);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_execute_dft")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial void fftwf_execute_dft_Import(
            nint plan,
            float* @in,
            float* @out);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_execute_dft_r2c")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial void fftwf_execute_dft_r2c_Import(
            nint plan,
            float* @in,
            float* @out);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_execute_dft_c2r")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static unsafe partial void fftwf_execute_dft_c2r_Import(
            nint plan,
            float* @in,
            float* @out);

        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_destroy_plan")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static partial void fftwf_destroy_plan_Import(
            nint plan);

        /// <summary>
        /// The time limit remains a double even in the single-precision family.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_set_timelimit")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static partial void fftwf_set_timelimit_Import(
            double seconds);

        /// <summary>
        /// Clears single-precision planner data; destroy every fftwf_ plan before calling it.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftwf_cleanup")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static partial void fftwf_cleanup_Import();

        /// <summary>
        /// Returns native memory aligned for the library's vectorized paths. Only a byte count is
        /// passed, so the same allocation serves float and double buffers. Memory from it must be
        /// released through fftw_free, not through a .NET allocator.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_malloc")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static partial nint fftw_malloc_Import(
            nint size);

        /// <summary>
        /// The argument is the address obtained from fftw_malloc, carried as nint.
        /// </summary>
        [LibraryImport("libcufftw.so.11", EntryPoint = "fftw_free")]
        [DefaultDllImportSearchPaths(DllImportSearchPath.LegacyBehavior)]
        internal static partial void fftw_free_Import(
            nint size);

        public sealed override unsafe nint fftw_plan_dft_1d(int nx, [In] double* @in, [In] double* @out, int sign, uint flags)
        {
            // A zero handle means no plan was produced, and it must not be passed to an execute or
            // destroy call; sign -1 selects forward and +1 backward.
            return fftw_plan_dft_1d_Import(nx, @in, @out, sign, flags);
        }

        public sealed override unsafe nint fftw_plan_dft_2d(int nx, int ny, [In] double* @in, [In] double* @out, int sign, uint flags)
        {
            // nx and ny keep their order across the call, so a swap here would transpose the
            // planned layout.
            return fftw_plan_dft_2d_Import(nx, ny, @in, @out, sign, flags);
        }

        public sealed override unsafe nint fftw_plan_dft_3d(int nx, int ny, int nz, [In] double* @in, [In] double* @out, int sign, uint flags)
        {
            return fftw_plan_dft_3d_Import(nx, ny, nz, @in, @out, sign, flags);
        }

        /// <summary>
        /// rank must equal the number of ints behind n; a larger rank reads past that array.
        /// </summary>
        public sealed override unsafe nint fftw_plan_dft(int rank, [In] int* n, [In] double* @in, [In] double* @out, int sign, uint flags)
        {
            return fftw_plan_dft_Import(rank, n, @in, @out, sign, flags);
        }

        /// <summary>
        /// No sign is forwarded because the real-to-complex direction is fixed.
        /// </summary>
        public sealed override unsafe nint fftw_plan_dft_r2c_1d(int nx, [In] double* @in, [In] double* @out, uint flags)
        {
            return fftw_plan_dft_r2c_1d_Import(nx, @in, @out, flags);
        }

        public sealed override unsafe nint fftw_plan_dft_r2c_2d(int nx, int ny, [In] double* @in, [In] double* @out, uint flags)
        {
            return fftw_plan_dft_r2c_2d_Import(nx, ny, @in, @out, flags);
        }

        public sealed override unsafe nint fftw_plan_dft_r2c_3d(int nx, int ny, int nz, [In] double* @in, [In] double* @out, uint flags)
        {
            return fftw_plan_dft_r2c_3d_Import(nx, ny, nz, @in, @out, flags);
        }

        public sealed override unsafe nint fftw_plan_dft_r2c(int rank, [In] int* n, [In] double* @in, [In] double* @out, uint flags)
        {
            return fftw_plan_dft_r2c_Import(rank, n, @in, @out, flags);
        }

        /// <summary>
        /// nx here is the real output length, not the complex input length.
        /// </summary>
        public sealed override unsafe nint fftw_plan_dft_c2r_1d(int nx, [In] double* @in, [In] double* @out, uint flags)
        {
            return fftw_plan_dft_c2r_1d_Import(nx, @in, @out, flags);
        }

        public sealed override unsafe nint fftw_plan_dft_c2r_2d(int nx, int ny, [In] double* @in, [In] double* @out, uint flags)
        {
            return fftw_plan_dft_c2r_2d_Import(nx, ny, @in, @out, flags);
        }

        public sealed override unsafe nint fftw_plan_dft_c2r_3d(int nx, int ny, int nz, [In] double* @in, [In] double* @out, uint flags)
        {
            return fftw_plan_dft_c2r_3d_Import(nx, ny, nz, @in, @out, flags);
        }

        public sealed override unsafe nint fftw_plan_dft_c2r(int rank, [In] int* n, [In] double* @in, [In] double* @out, uint flags)
        {
            return fftw_plan_dft_c2r_Import(rank, n, @in, @out, flags);
        }

        /// <summary>
        /// All thirteen arguments cross in declaration order; swapping istride and idist still
        /// compiles but plans a different layout.
        /// </summary>
        public sealed override unsafe nint fftw_plan_many_dft(
            int rank,
            [In] int* n,
            int batch,
            [In] double* @in,
            [In] int* inembded,
            int istride,
            int idist,
            [In] double* @out,
            [In] int* onembded,
            int ostride,
            int odist,
            int sign,
            uint flags)
        {
            return fftw_plan_many_dft_Import(
                rank, n, batch, @in, inembded, istride, idist, @out, onembded, ostride, odist, sign, flags);
        }

        /// <summary>
        /// Twelve arguments, the complex signature minus sign.
        /// </summary>
        public sealed override unsafe nint fftw_plan_many_dft_r2c(
            int rank,
            [In] int* n,
            int batch,
            [In] double* @in,
            [In] int* inembded,
            int istride,
            int idist,
            [In] double* @out,
            [In] int* onembded,
            int ostride,
            int odist,
            uint flags)
        {
            return fftw_plan_many_dft_r2c_Import(
                rank, n, batch, @in, inembded, istride, idist, @out, onembded, ostride, odist, flags);
        }

        public sealed override unsafe nint fftw_plan_many_dft_c2r(
            int rank,
            [In] int* n,
            int batch,
            [In] double* @in,
            [In] int* inembded,
            int istride,
            int idist,
            [In] double* @out,
            [In] int* onembded,
            int ostride,
            int odist,
            uint flags)
        {
            return fftw_plan_many_dft_c2r_Import(
                rank, n, batch, @in, inembded, istride, idist, @out, onembded, ostride, odist, flags);
        }

        /// <summary>
        /// Each count must match the entries its pointer holds: rank for dims and batch_rank for
        /// batch_dims.
        /// </summary>
        public sealed override unsafe nint fftw_plan_guru_dft(
            int rank,
            [In] iodim* dims,
            int batch_rank,
            [In] iodim* batch_dims,
            [In] double* @in,
            [In] double* @out,
            int sign,
            uint flags)
        {
            return fftw_plan_guru_dft_Import(rank, dims, batch_rank, batch_dims, @in, @out, sign, flags);
        }

        public sealed override unsafe nint fftw_plan_guru_dft_r2c(
            int rank,
            [In] iodim* dims,
            int batch_rank,
            [In] iodim* batch_dims,
            [In] double* @in,
            [In] double* @out,
            uint flags)
        {
            return fftw_plan_guru_dft_r2c_Import(rank, dims, batch_rank, batch_dims, @in, @out, flags);
        }

        public sealed override unsafe nint fftw_plan_guru_dft_c2r(
            int rank,
            [In] iodim* dims,
            int batch_rank,
            [In] iodim* batch_dims,
            [In] double* @in,
            [In] double* @out,
            uint flags)
        {
            return fftw_plan_guru_dft_c2r_Import(rank, dims, batch_rank, batch_dims, @in, @out, flags);
        }

        /// <summary>
        /// Identical forwarding with iodim64 pointers; the counts still travel as int.
        /// </summary>
        public sealed override unsafe nint fftw_plan_guru64_dft(
            int rank,
            [In] iodim64* dims,
            int batch_rank,
            [In] iodim64* batch_dims,
            [In] double* @in,
            [In] double* @out,
            int sign,
            uint flags)
        {
            return fftw_plan_guru64_dft_Import(rank, dims, batch_rank, batch_dims, @in, @out, sign, flags);
        }

        public sealed override unsafe nint fftw_plan_guru64_dft_r2c(
            int rank,
            [In] iodim64* dims,
            int batch_rank,
            [In] iodim64* batch_dims,
            [In] double* @in,
            [In] double* @out,
            uint flags)
        {
            return fftw_plan_guru64_dft_r2c_Import(rank, dims, batch_rank, batch_dims, @in, @out, flags);
        }

        public sealed override unsafe nint fftw_plan_guru64_dft_c2r(
            int rank,
            [In] iodim64* dims,
            int batch_rank,
            [In] iodim64* batch_dims,
            [In] double* @in,
            [In] double* @out,
            uint flags)
        {
            return fftw_plan_guru64_dft_c2r_Import(rank, dims, batch_rank, batch_dims, @in, @out, flags);
        }

        /// <summary>
        /// Only the plan crosses; the buffers come from the plan itself.
        /// </summary>
        public sealed override void fftw_execute([In] nint plan)
        {
            fftw_execute_Import(plan);
        }

        /// <summary>
        /// The plan handle is not changed, so it can be run again on other matching buffers.
        /// </summary>
        public sealed override unsafe void fftw_execute_dft([In] nint plan, [In] double* @in, [In] double* @out)
        {
            fftw_execute_dft_Import(plan, @in, @out);
        }

        public sealed override unsafe void fftw_execute_dft_r2c([In] nint plan, [In] double* @in, [In] double* @out)
        {
            fftw_execute_dft_r2c_Import(plan, @in, @out);
        }

        public sealed override unsafe void fftw_execute_dft_c2r([In] nint plan, [In] double* @in, [In] double* @out)
        {
            fftw_execute_dft_c2r_Import(plan, @in, @out);
        }

        /// <summary>
        /// After this call the handle is dangling; clearing the caller's copy prevents a second
        /// destroy.
        /// </summary>
        public sealed override void fftw_destroy_plan([In] nint plan)
        {
            fftw_destroy_plan_Import(plan);
        }

        /// <summary>
        /// Affects planner calls made after it returns, not plans already built.
        /// </summary>
        public sealed override void fftw_set_timelimit([In] double seconds)
        {
            fftw_set_timelimit_Import(seconds);
        }

        /// <summary>
        /// Call only after every double-precision plan has been destroyed.
        /// </summary>
        public sealed override void fftw_cleanup()
        {
            fftw_cleanup_Import();
        }

        /// <summary>
        /// Single-precision counterpart; the returned handle belongs to the fftwf_ execute and
        /// destroy calls only.
        /// </summary>
        public sealed override unsafe nint fftwf_plan_dft_1d(int nx, [In] float* @in, [In] float* @out, int sign, uint flags)
        {
            return fftwf_plan_dft_1d_Import(nx, @in, @out, sign, flags);
        }

        public sealed override unsafe nint fftwf_plan_dft_2d(int nx, int ny, [In] float* @in, [In] float* @out, int sign, uint flags)
        {
            return fftwf_plan_dft_2d_Import(nx, ny, @in, @out, sign, flags);
        }

        public sealed override unsafe nint fftwf_plan_dft_3d(int nx, int ny, int nz, [In] float* @in, [In] float* @out, int sign, uint flags)
        {
            return fftwf_plan_dft_3d_Import(nx, ny, nz, @in, @out, sign, flags);
        }

        public sealed override unsafe nint fftwf_plan_dft(int rank, [In] int* n, [In] float* @in, [In] float* @out, int sign, uint flags)
        {
            return fftwf_plan_dft_Import(rank, n, @in, @out, sign, flags);
        }

        public sealed override unsafe nint fftwf_plan_dft_r2c_1d(int nx, [In] float* @in, [In] float* @out, uint flags)
        {
            return fftwf_plan_dft_r2c_1d_Import(nx, @in, @out, flags);
        }

        public sealed override unsafe nint fftwf_plan_dft_r2c_2d(int nx, int ny, [In] float* @in, [In] float* @out, uint flags)
        {
            return fftwf_plan_dft_r2c_2d_Import(nx, ny, @in, @out, flags);
        }

        public sealed override unsafe nint fftwf_plan_dft_r2c_3d(int nx, int ny, int nz, [In] float* @in, [In] float* @out, uint flags)
        {
            return fftwf_plan_dft_r2c_3d_Import(nx, ny, nz, @in, @out, flags);
        }

        public sealed override unsafe nint fftwf_plan_dft_r2c(int rank, [In] int* n, [In] float* @in, [In] float* @out, uint flags)
        {
            return fftwf_plan_dft_r2c_Import(rank, n, @in, @out, flags);
        }

        public sealed override unsafe nint fftwf_plan_dft_c2r_1d(int nx, [In] float* @in, [In] float* @out, uint flags)
        {
            return fftwf_plan_dft_c2r_1d_Import(nx, @in, @out, flags);
        }

        public sealed override unsafe nint fftwf_plan_dft_c2r_2d(int nx, int ny, [In] float* @in, [In] float* @out, uint flags)
        {
            return fftwf_plan_dft_c2r_2d_Import(nx, ny, @in, @out, flags);
        }

        public sealed override unsafe nint fftwf_plan_dft_c2r_3d(int nx, int ny, int nz, [In] float* @in, [In] float* @out, uint flags)
        {
            return fftwf_plan_dft_c2r_3d_Import(nx, ny, nz, @in, @out, flags);
        }

        public sealed override unsafe nint fftwf_plan_dft_c2r(int rank, [In] int* n, [In] float* @in, [In] float* @out, uint flags)
        {
            return fftwf_plan_dft_c2r_Import(rank, n, @in, @out, flags);
        }

        /// <summary>
        /// Same thirteen-argument order as the double batched planner, with float buffers.
        /// </summary>
        public sealed override unsafe nint fftwf_plan_many_dft(
            int rank,
            [In] int* n,
            int batch,
            [In] float* @in,
            [In] int* inembded,
            int istride,
            int idist,
            [In] float* @out,
            [In] int* onembded,
            int ostride,
            int odist,
            int sign,
            uint flags)
        {
            return fftwf_plan_many_dft_Import(
                rank, n, batch, @in, inembded, istride, idist, @out, onembded, ostride, odist, sign, flags);
        }

        public sealed override unsafe nint fftwf_plan_many_dft_r2c(
            int rank,
            [In] int* n,
            int batch,
            [In] float* @in,
            [In] int* inembded,
            int istride,
            int idist,
            [In] float* @out,
            [In] int* onembded,
            int ostride,
            int odist,
            uint flags)
        {
            return fftwf_plan_many_dft_r2c_Import(
                rank, n, batch, @in, inembded, istride, idist, @out, onembded, ostride, odist, flags);
        }

        public sealed override unsafe nint fftwf_plan_many_dft_c2r(
            int rank,
            [In] int* n,
            int batch,
            [In] float* @in,
            [In] int* inembded,
            int istride,
            int idist,
            [In] float* @out,
            [In] int* onembded,
            int ostride,
            int odist,
            uint flags)
        {
            return fftwf_plan_many_dft_c2r_Import(
                rank, n, batch, @in, inembded, istride, idist, @out, onembded, ostride, odist, flags);
        }

        /// <summary>
        /// rank and batch_rank must match the entry counts behind dims and batch_dims.
        /// </summary>
        public sealed override unsafe nint fftwf_plan_guru_dft(
            int rank,
            [In] iodim* dims,
            int batch_rank,
            [In] iodim* batch_dims,
            [In] float* @in,
            [In] float* @out,
            int sign,
            uint flags)
        {
            return fftwf_plan_guru_dft_Import(rank, dims, batch_rank, batch_dims, @in, @out, sign, flags);
        }

        public sealed override unsafe nint fftwf_plan_guru_dft_r2c(
            int rank,
            [In] iodim* dims,
            int batch_rank,
            [In] iodim* batch_dims,
            [In] float* @in,
            [In] float* @out,
            uint flags)
        {
            return fftwf_plan_guru_dft_r2c_Import(rank, dims, batch_rank, batch_dims, @in, @out, flags);
        }

        public sealed override unsafe nint fftwf_plan_guru_dft_c2r(
            int rank,
            [In] iodim* dims,
            int batch_rank,
            [In] iodim* batch_dims,
            [In] float* @in,
            [In] float* @out,
            uint flags)
        {
            return fftwf_plan_guru_dft_c2r_Import(rank, dims, batch_rank, batch_dims, @in, @out, flags);
        }

        public sealed override unsafe nint fftwf_plan_guru64_dft(
            int rank,
            [In] iodim64* dims,
            int batch_rank,
            [In] iodim64* batch_dims,
            [In] float* @in,
            [In] float* @out,
            int sign,
            uint flags)
        {
            return fftwf_plan_guru64_dft_Import(rank, dims, batch_rank, batch_dims, @in, @out, sign, flags);
        }

        public sealed override unsafe nint fftwf_plan_guru64_dft_r2c(
            int rank,
            [In] iodim64* dims,
            int batch_rank,
            [In] iodim64* batch_dims,
            [In] float* @in,
            [In] float* @out,
            uint flags)
        {
            return fftwf_plan_guru64_dft_r2c_Import(rank, dims, batch_rank, batch_dims, @in, @out, flags);
        }

        public sealed override unsafe nint fftwf_plan_guru64_dft_c2r(
            int rank,
            [In] iodim64* dims,
            int batch_rank,
            [In] iodim64* batch_dims,
            [In] float* @in,
            [In] float* @out,
            uint flags)
        {
            return fftwf_plan_guru64_dft_c2r_Import(rank, dims, batch_rank, batch_dims, @in, @out, flags);
        }

        /// <summary>
        /// Runs a single-precision plan on the float buffers it was planned with.
        /// </summary>
        public sealed override void fftwf_execute([In] nint plan)
        {
            fftwf_execute_Import(plan);
        }

        /// <summary>
        /// New float buffers must match the planned ones in size, in-place choice and alignment.
        /// </summary>
        public sealed override unsafe void fftwf_execute_dft([In] nint plan, [In] float* @in, [In] float* @out)
        {
            fftwf_execute_dft_Import(plan, @in, @out);
        }

        public sealed override unsafe void fftwf_execute_dft_r2c([In] nint plan, [In] float* @in, [In] float* @out)
        {
            fftwf_execute_dft_r2c_Import(plan, @in, @out);
        }

        /// <summary>
        /// The complex input may be overwritten, so keep a copy if it is still needed.
        /// </summary>
        public sealed override unsafe void fftwf_execute_dft_c2r([In] nint plan, [In] float* @in, [In] float* @out)
        {
            fftwf_execute_dft_c2r_Import(plan, @in, @out);
        }

        /// <summary>
        /// fftwf_ plans end here, never in fftw_destroy_plan.
        /// </summary>
        public sealed override void fftwf_destroy_plan([In] nint plan)
        {
            fftwf_destroy_plan_Import(plan);
        }

        public sealed override void fftwf_set_timelimit([In] double seconds)
        {
            fftwf_set_timelimit_Import(seconds);
        }

        /// <summary>
        /// Call only after every single-precision plan has been destroyed.
        /// </summary>
        public sealed override void fftwf_cleanup()
        {
            fftwf_cleanup_Import();
        }

        /// <summary>
        /// Internal, so only this assembly can obtain raw library memory; size is a byte count, and
        /// the result must be returned through free.
        /// </summary>
        internal sealed override nint malloc([In] nint size)
        {
            return fftw_malloc_Import(size);
        }

        /// <summary>
        /// Takes the address that malloc returned and hands it back to the library's allocator;
        /// each address must be freed exactly once.
        /// </summary>
        internal sealed override void free([In] nint size)
        {
            fftw_free_Import(size);
        }

        #endregion
    }
}
