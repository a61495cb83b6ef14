namespace JalroLia.Core.Geodesy
{
    /// <summary>
    /// Verfahren der Datumstransformation:
    ///   Helmert    – Helmert-Transformation,
    ///   Ntv2Gitter – NTv2-Gitterverfahren.
    /// </summary>
    public enum DatumMethode { Keiner, Helmert, Ntv2Gitter }
}
