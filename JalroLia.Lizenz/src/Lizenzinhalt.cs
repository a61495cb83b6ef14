namespace JalroLia.Lizenz;

/// <summary>
/// Inhalt eines und genau eines Schlüssels. Der Schlüssel ist an ein Gerät gebunden,
/// nicht an einen Namen: jemand kann mehr als einen Rechner haben.
/// </summary>
public sealed record Lizenzinhalt(string Schluessel, string GeraeteId, string Produkt,
    string Art, DateTime AktiviertAm, DateTime LaeuftAbAm)
{
    /// <summary>Ist der Schlüssel zum angegebenen Zeitpunkt (UTC) abgelaufen?</summary>
    public bool IstAbgelaufen(DateTime? jetztUtc = null)
    {
        DateTime jetzt = jetztUtc ?? DateTime.UtcNow;
        return jetzt > LaeuftAbAm;
    }

    /// <summary>Wie viele Tage hat der Schlüssel noch? Negativ = im Verzug.</summary>
    public int VerbleibendeTage(DateTime? jetztUtc = null)
    {
        DateTime jetzt = jetztUtc ?? DateTime.UtcNow;
        double tage = (LaeuftAbAm - jetzt).TotalDays;
        return (int)Math.Floor(tage);
    }
}
