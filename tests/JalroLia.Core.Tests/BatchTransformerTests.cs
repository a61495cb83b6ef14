/*
 * Checks that the batch coordinate transformer matches the single-point converter on both its
 * parallel CPU path and its ILGPU kernel path, and that it reports which path it took. The
 * transformer overwrites a fixed line of points in place, so a second copy of the inputs is kept
 * and every 97th point is recomputed one at a time. An environment variable lets the kernel path
 * run on a CPU device, and each test clears it again in a finally block.
 */
using System.Reflection;
using ILGPU;
using ILGPU.Backends.EntryPoints;
using ILGPU.Backends.PTX;
using ILGPU.Runtime;
using ILGPU.Runtime.Cuda;
using JalroLia.Core.Geodesy;
using JalroLia.Core.Gpu;
using Xunit;

namespace JalroLia.Core.Tests;

public class BatchTransformerTests
{
    private const int N = 3_000;

    /// <summary>
    /// Builds N points stepping 37 m east and 53 m north from the start, all at height 120. The
    /// last point, i = 2999, lies 110,963 m east and 158,947 m north of the start.
    /// </summary>
    private static (double[] x, double[] y, double[] z) Punkte(double x0, double y0)
    {
        var x = new double[N]; var y = new double[N]; var z = new double[N];
        for (int i = 0; i < N; i++) { x[i] = x0 + i * 37.0; y[i] = y0 + i * 53.0; z[i] = 120; }
        return (x, y, z);
    }

    private static void StimmtMitEinzelrechnung(CoordinateConverter conv, double[] x0, double[] y0, double[] x, double[] y)
    {
        // Steps of 97 sample 31 points, indices 0 to 2910, each held to 0.000001.
        for (int i = 0; i < N; i += 97)
        {
            conv.Transform(x0[i], y0[i], 120, out double xe, out double ye, out _);
            Assert.Equal(xe, x[i], 0.000001);
            Assert.Equal(ye, y[i], 0.000001);
        }
    }

    [Fact]
    public void Cpu_und_Kernel_rechnen_wie_der_Umrechner_und_nennen_ihr_Rechenwerk()
    {
        var conv = new CoordinateConverter(CrsCatalog.Gk3, CrsCatalog.Utm32, DatumShiftSet.Bundesweit, null);
        var (x0, y0, _) = Punkte(3_450_000, 5_400_000);

        var (x, y, z) = Punkte(3_450_000, 5_400_000);
        using (var cpu = new BatchTransformer(conv, gpuNutzen: false))
        {
            // Transform returns the mode it used and writes the results back into x and y.
            Assert.Equal(RechenModus.CpuParallel, cpu.Transform(x, y, z, N));
            Assert.False(cpu.GpuVerfuegbar);
            Assert.Null(cpu.GpuHinweis);
            Assert.StartsWith("CPU", cpu.GeraeteName);
        }
        StimmtMitEinzelrechnung(conv, x0, y0, x, y);

        (x, y, z) = Punkte(3_450_000, 5_400_000);
        // Fresh inputs are needed because the CPU run replaced them. With the variable set, the
        // kernel path counts as available, must report Gpu mode, and must keep its residual at or
        // below 1e-4.
        Environment.SetEnvironmentVariable(BatchTransformer.CpuAlsGeraetVariable, "1");
        try
        {
            using var kernel = new BatchTransformer(conv, gpuNutzen: true);
            Assert.True(kernel.GpuVerfuegbar, kernel.GpuHinweis);
            Assert.Equal(RechenModus.Gpu, kernel.Transform(x, y, z, N));
            Assert.InRange(kernel.LetzterRestfehler, 0, 1e-4);
            Assert.Null(kernel.GpuHinweis);
        }
        finally
        {
            Environment.SetEnvironmentVariable(BatchTransformer.CpuAlsGeraetVariable, null);
        }
        StimmtMitEinzelrechnung(conv, x0, y0, x, y);
    }

    [Fact]
    public void Ohne_Grafikkarte_rechnet_die_Cpu_mit_Hinweis()
    {
        var conv = new CoordinateConverter(CrsCatalog.Gk3, CrsCatalog.Utm32, null, null);
        var (x, y, z) = Punkte(3_450_000, 5_400_000);

        using var batch = new BatchTransformer(conv, gpuNutzen: true);

        // The test expects a machine without a usable graphics device: the GPU request falls back
        // to the CPU, and the hint mentions the CPU cores.
        Assert.False(batch.GpuVerfuegbar);
        Assert.Equal(RechenModus.CpuParallel, batch.Transform(x, y, z, N));
        Assert.Contains("CPU-Kernen", batch.GpuHinweis);
    }

    [Fact]
    public void Gitterpunkte_bleiben_auf_der_Cpu_und_werden_parallel_richtig_gezaehlt()
    {
        var conv = new CoordinateConverter(CrsCatalog.Gk3, CrsCatalog.Utm32, null, Ntv2Testgitter.Laden());
        var (x, y, z) = Punkte(3_450_000, 5_400_000);
        // Counts, before transforming, the points whose geographic position falls inside the test
        // grid's box of 49.5–49.8° N and 8.8–9.2° E.
        int innen = Enumerable.Range(0, N).Count(i => { conv.ToGeographic(x[i], y[i], 0, out double b, out double l); return b >= 49.5 && b <= 49.8 && l >= 8.8 && l <= 9.2; });
        Environment.SetEnvironmentVariable(BatchTransformer.CpuAlsGeraetVariable, "1");
        try
        {
            using var batch = new BatchTransformer(conv, gpuNutzen: true);
            // With a grid loaded, the work stays on the CPU even though the kernel path is
            // available.
            Assert.Equal(RechenModus.CpuParallel, batch.Transform(x, y, z, N));
        }
        finally
        {
            Environment.SetEnvironmentVariable(BatchTransformer.CpuAlsGeraetVariable, null);
        }
        // At least one point must fall on each side of the grid edge. The converter's outside
        // counter, updated by parallel workers, must match the count exactly.
        Assert.InRange(innen, 1, N - 1);
        Assert.Equal(N - innen, conv.PunkteAusserhalbGitter);
    }

    [Fact]
    public void Kernel_uebersetzt_fuer_Cuda_ohne_Karte()
    {
        var conv = new CoordinateConverter(CrsCatalog.Gk3, CrsCatalog.Utm32, null, null);
        using var batch = new BatchTransformer(conv, gpuNutzen: true);
        // Die Klasse hält Kontext und Kernel privat: der Test nimmt genau die, die sie gebaut hat.
        var kontext = (Context)typeof(BatchTransformer).GetField("_kontext", BindingFlags.NonPublic | BindingFlags.Instance)!.GetValue(batch)!;
        // Compiling the kernel method with a PTX backend for SM 7.5 needs only the context, not a
        // CUDA device.
        var kern = typeof(BatchTransformer).GetMethod("Kern", BindingFlags.NonPublic | BindingFlags.Static)!;

        using var ptx = new PTXBackend(kontext, CudaArchitecture.SM_75, CudaInstructionSet.ISA_75, null);
        var kernel = ptx.Compile(EntryPointDescription.FromImplicitlyGroupedKernel(kern), KernelSpecialization.Empty);

        // The emitted PTX assembly must name the requested target.
        Assert.Contains(".target sm_75", ((PTXCompiledKernel)kernel).PTXAssembly);
    }
}
