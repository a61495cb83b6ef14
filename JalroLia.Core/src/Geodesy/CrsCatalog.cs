namespace JalroLia.Core.Geodesy;

/// <summary>
/// Alle für die deutsche Lagereferenz relevanten Projektionssysteme.
///
/// <para>Einheitliche Parameter, jeweils aus EPSG:</para>
/// <list type="bullet">
/// <item><description>Projektionsmethode: Transverse Mercator (9807).</description></item>
/// <item><description>Maßstabsfaktor am Hauptmeridian: 1.0 bei den Gauß-Krüger-Zonen; 0.9996 bei UTM.</description></item>
/// <item><description>Falsch-Ostwert: bei Gauß-Krüger Zonennummer × 1 000 000 + 500 000 m, bei UTM 500 000 m.</description></item>
/// <item><description>Falsch-Nordwert: 0 m.</description></item>
/// </list>
/// </summary>
public static class CrsCatalog
{
    public static readonly Crs Gk2 = new(
        Id: "gk2",
        Name: "Gauß-Krüger Zone 2 (Mittelmeridian 6° Ost)",
        EpsgCode: 31466,
        Ellipsoid: Ellipsoid.Bessel1841,
        CentralMeridianDeg: 6.0,
        ScaleFactor: 1.0,
        FalseEasting: 2_500_000,
        FalseNorthing: 0.0,
        Datum: DatumKind.Dhdn,
        ZoneNumber: 2);

    public static readonly Crs Gk3 = new(
        Id: "gk3",
        Name: "Gauß-Krüger Zone 3 (Mittelmeridian 9° Ost)",
        EpsgCode: 31467,
        Ellipsoid: Ellipsoid.Bessel1841,
        CentralMeridianDeg: 9.0,
        ScaleFactor: 1.0,
        FalseEasting: 3_500_000,
        FalseNorthing: 0.0,
        Datum: DatumKind.Dhdn,
        ZoneNumber: 3);

    public static readonly Crs Gk4 = new(
        Id: "gk4",
        Name: "Gauß-Krüger Zone 4 (Mittelmeridian 12° Ost)",
        EpsgCode: 31468,
        Ellipsoid: Ellipsoid.Bessel1841,
        CentralMeridianDeg: 12.0,
        ScaleFactor: 1.0,
        FalseEasting: 4_500_000,
        FalseNorthing: 0.0,
        Datum: DatumKind.Dhdn,
        ZoneNumber: 4);

    public static readonly Crs Gk5 = new(
        Id: "gk5",
        Name: "Gauß-Krüger Zone 5 (Mittelmeridian 15° Ost)",
        EpsgCode: 31469,
        Ellipsoid: Ellipsoid.Bessel1841,
        CentralMeridianDeg: 15.0,
        ScaleFactor: 1.0,
        FalseEasting: 5_500_000,
        FalseNorthing: 0.0,
        Datum: DatumKind.Dhdn,
        ZoneNumber: 5);

    public static readonly Crs Utm32 = new(
        Id: "utm32",
        Name: "ETRS89 / UTM Zone 32N (Mittelmeridian 9° Ost)",
        EpsgCode: 25832,
        Ellipsoid: Ellipsoid.Grs80,
        CentralMeridianDeg: 9.0,
        ScaleFactor: 0.9996,
        FalseEasting: 500_000,
        FalseNorthing: 0.0,
        Datum: DatumKind.Etrs89,
        ZoneNumber: 32);

    public static readonly Crs Utm33 = new(
        Id: "utm33",
        Name: "ETRS89 / UTM Zone 33N (Mittelmeridian 15° Ost)",
        EpsgCode: 25833,
        Ellipsoid: Ellipsoid.Grs80,
        CentralMeridianDeg: 15.0,
        ScaleFactor: 0.9996,
        FalseEasting: 500_000,
        FalseNorthing: 0.0,
        Datum: DatumKind.Etrs89,
        ZoneNumber: 33);

    public static readonly Crs Utm31 = new(
        Id: "utm31",
        Name: "ETRS89 / UTM Zone 31N (Mittelmeridian 3° Ost)",
        EpsgCode: 25831,
        Ellipsoid: Ellipsoid.Grs80,
        CentralMeridianDeg: 3.0,
        ScaleFactor: 0.9996,
        FalseEasting: 500_000,
        FalseNorthing: 0.0,
        Datum: DatumKind.Etrs89,
        ZoneNumber: 31);

    public static IReadOnlyList<Crs> GaussKrueger { get; } = [Gk2, Gk3, Gk4, Gk5];
    public static IReadOnlyList<Crs> Utm { get; } = [Utm31, Utm32, Utm33];
    public static IReadOnlyList<Crs> Alle { get; } = GaussKrueger.Concat(Utm).ToArray();

    /// <summary>Nachschlagen per Kurzbezeichnung, oder <c>null</c> bei unbekannter Bezeichnung.</summary>
    public static Crs? ById(string id)
        => Alle.FirstOrDefault(c => c.Id == id);

    /// <summary>
    /// Erkennt die Gauß-Krüger-Zone an einem Rechtswert nach der deutschen Ziffernkonvention:
    /// Rechtswert = 500 000 + Zone × 10⁶ + Meridian-Abstand.
    /// Gibt <c>null</c>, wenn der Rechtswert keiner deutschen GK-Zone entspricht.
    /// </summary>
    public static Crs? ErkenneGkZone(double rechtswert)
    {
        if (rechtswert is < 1_000_000 or >= 6_000_000)
            return null;

        int zone = (int)(rechtswert / 1_000_000);
        double meridianAbstand = rechtswert - zone * 1_000_000.0 - 500_000;

        if (Math.Abs(meridianAbstand) > 200_000)
            return null;

        return GaussKrueger.FirstOrDefault(c => c.ZoneNumber == zone);
    }

    /// <summary>
    /// Prüft, ob ein UTM-Ostwert die Zonennummer als führende Ziffern trägt:
    /// Zone × 10⁶ ≤ Ostwert &lt; (Zone + 1) × 10⁶.
    /// </summary>
    public static bool HatUtmZonenpraefix(double ostwert, int zone)
        => ostwert >= zone * 1_000_000.0 && ostwert < (zone + 1) * 1_000_000.0;
}
