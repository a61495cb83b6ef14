/*
 * Each batch is converted either by a kernel on an ILGPU accelerator or by Parallel.For over
 * CoordinateConverter.Transform. The constructor picks the device once and loads the kernel.
 * Transform tries the device only when a kernel exists, the batch is large enough and no NTv2 grid
 * is involved. The device works on copies of the data, and a sample of its results is compared
 * with the exact conversion. The arrays are overwritten with device results only when that check
 * passes; otherwise the CPU converts the untouched input.
 */
using ILGPU;
using ILGPU.Algorithms;
using ILGPU.Runtime;
using ILGPU.Runtime.CPU;
using ILGPU.Runtime.Cuda;
using ILGPU.Runtime.OpenCL;

using JalroLia.Core.Geodesy;

namespace JalroLia.Core.Gpu;

/// <summary>
/// Rechnet viele Punkte auf einmal um: auf allen CPU-Kernen oder, bei größeren Zeichnungen, auf der
/// Grafikkarte. Das Ergebnis der Grafikkarte wird vorher an Stichproben gegen die exakte Rechnung
/// geprüft; weicht es zu stark ab, rechnet die CPU.
/// </summary>
public sealed class BatchTransformer : IDisposable
{
    /// <summary>Ist diese Umgebungsvariable "1", steht der CPU-Beschleuniger von ILGPU für die Grafikkarte ein.</summary>
    public const string CpuAlsGeraetVariable = "JALROLIA_GPU_CPU";

    /// <summary>Ab so vielen Punkten lohnt die Grafikkarte.</summary>
    private const int GpuAbPunkten = 2_000;
    /// <summary>
    /// The sampling stride is n / 256 in integer division, so the number of samples can exceed 256.
    /// For example, 2000 points give a stride of 7 and 286 samples.
    /// </summary>
    private const int Stichproben = 256;
    /// <summary>Größte erlaubte Abweichung der Grafikkarte von der exakten Rechnung, in Metern.</summary>
    private const double Toleranz = 1e-4;

    private readonly CoordinateConverter _conv;
    private readonly Context? _kontext;
    private readonly Accelerator? _geraet;
    /// <summary>
    /// The kernel gets the chain as a by-value struct parameter, which carries no grid.
    /// </summary>
    private readonly Action<Index1D, ArrayView<double>, ArrayView<double>, ArrayView<double>, Umrechnungskette>? _kern;

    public string GeraeteName { get; }
    public bool GpuVerfuegbar => _geraet is not null;
    public string? GpuHinweis { get; private set; }
    /// <summary>Größte Abweichung der Grafikkarte von der exakten Rechnung beim letzten Aufruf, in Metern.</summary>
    public double LetzterRestfehler { get; private set; }

    public BatchTransformer(CoordinateConverter conv, bool gpuNutzen)
    {
        _conv = conv;
        // This name stays in place unless an accelerator is actually created.
        GeraeteName = $"CPU ({Environment.ProcessorCount} Kerne)";
        if (!gpuNutzen)
            return;

        bool cpuAlsGeraet = Environment.GetEnvironmentVariable(CpuAlsGeraetVariable) == "1";
        try
        {
            // EnableAlgorithms is needed so that the XMath calls compile inside kernels.
            _kontext = Context.Create(b => b.Cuda().OpenCL().CPU().EnableAlgorithms());
            // The first non-CPU device is preferred. ILGPU's CPU accelerator is used only when the
            // environment variable is "1".
            var geraet = _kontext.Devices.FirstOrDefault(d => d.AcceleratorType != AcceleratorType.CPU)
                ?? (cpuAlsGeraet ? _kontext.Devices.FirstOrDefault() : null);
            if (geraet is null)
            {
                GpuHinweis = "Keine nutzbare Grafikkarte gefunden – es wird auf allen CPU-Kernen gerechnet.";
                return;
            }
            _geraet = geraet.CreateAccelerator(_kontext);
            _kern = _geraet.LoadAutoGroupedStreamKernel<Index1D, ArrayView<double>, ArrayView<double>,
                ArrayView<double>, Umrechnungskette>(Kern);
            GeraeteName = _geraet.Name;
        }
        catch (Exception ex)
        {
            // The accelerator may already exist when loading the kernel fails, so it is disposed
            // and cleared. _kern then stays null, which rules out the device path in Transform.
            _geraet?.Dispose();
            _geraet = null;
            GpuHinweis = $"Grafikkarte nicht nutzbar ({ex.GetType().Name}) – es wird auf allen CPU-Kernen gerechnet.";
        }
    }

    /// <summary>Rechnet die ersten <paramref name="n"/> Punkte an Ort und Stelle um.</summary>
    public RechenModus Transform(double[] x, double[] y, double[] z, int n)
    {
        LetzterRestfehler = 0;
        // Batches that use the grid always go to the CPU, because the kernel's chain has only the
        // Helmert set.
        if (_kern is not null && n >= GpuAbPunkten && _conv.Methode != DatumMethode.Ntv2Gitter)
        {
            try
            {
                // A false return means the check failed. The input arrays are still unchanged at
                // that point, so the CPU loop below converts them from scratch.
                if (AufGeraet(x, y, z, n))
                    return RechenModus.Gpu;
            }
            catch (Exception ex)
            {
                GpuHinweis = $"Die Grafikkarte meldete einen Fehler ({ex.GetType().Name}) – es wurde auf allen CPU-Kernen gerechnet.";
            }
        }

        // Each iteration reads and writes only its own index, so the parallel loop needs no
        // locking.
        Parallel.For(0, n, i => _conv.Transform(x[i], y[i], z[i], out x[i], out y[i], out z[i]));
        return RechenModus.CpuParallel;
    }

    private bool AufGeraet(double[] x, double[] y, double[] z, int n)
    {
        var geraet = _geraet!;
        // The range x[..n] makes a new array, so the device works on copies of the first n points.
        using var bx = geraet.Allocate1D(x[..n]);
        using var by = geraet.Allocate1D(y[..n]);
        using var bz = geraet.Allocate1D(z[..n]);
        _kern!(n, bx.View, by.View, bz.View, _conv.Kette);
        geraet.Synchronize();
        double[] gx = bx.GetAsArray1D(), gy = by.GetAsArray1D(), gz = bz.GetAsArray1D();

        double fehler = 0;
        for (int i = 0; i < n; i += Math.Max(1, n / Stichproben))
        {
            _conv.Transform(x[i], y[i], z[i], out double ex, out double ey, out _);
            fehler = Math.Max(fehler, Math.Max(Math.Abs(gx[i] - ex), Math.Abs(gy[i] - ey)));
        }
        LetzterRestfehler = fehler;
        // Written as a negation so that a NaN deviation also counts as failing.
        if (!(fehler <= Toleranz))
        {
            GpuHinweis = $"Die Grafikkarte wich um {fehler * 1000:F3} mm von der exakten Rechnung ab – " +
                         "es wurde auf allen CPU-Kernen gerechnet.";
            return false;
        }
        // The results are copied back only after the sample check has passed.
        Array.Copy(gx, x, n);
        Array.Copy(gy, y, n);
        Array.Copy(gz, z, n);
        return true;
    }

    private static void Kern(Index1D i, ArrayView<double> x, ArrayView<double> y, ArrayView<double> z,
        Umrechnungskette k)
    {
        Umrechnungskette.Rechne(k, x[i], y[i], z[i], out double x2, out double y2, out double z2);
        x[i] = x2;
        y[i] = y2;
        z[i] = z2;
    }

    public void Dispose()
    {
        // The accelerator is disposed before the context that created it.
        _geraet?.Dispose();
        _kontext?.Dispose();
    }
}
