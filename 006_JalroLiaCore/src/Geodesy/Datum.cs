namespace JalroLia.Core.Geodesy
{
    /// <summary>Datum-System der geodätischen Koordinatenbasis.</summary>
    public enum DatumKind { Dhdn, Etrs89 }

    /// <summary>
    /// Verfahren der Datumstransformation:
    ///   Helmert    – Helmert-Transformation,
    ///   Ntv2Gitter – NTv2-Gitterverfahren.
    /// </summary>
    public enum DatumMethode { Keiner, Helmert, Ntv2Gitter }
}
