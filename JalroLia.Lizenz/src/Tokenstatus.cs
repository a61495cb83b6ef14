namespace JalroLia.Lizenz;

/// <summary>Ergebnis einer Prüfung des Lizenznachweises.</summary>
public enum Tokenstatus
{
    /// <summary>Lizenz vorhanden und gültig.</summary>
    Gueltig,
    /// <summary>Kein Nachweis vorhanden oder im Format unlesbar.</summary>
    Unlesbar,
    /// <summary>Nachweis von jemand anderem unterschrieben.</summary>
    SignaturFalsch,
    /// <summary>Laufzeit des Schlüssels vorbei.</summary>
    Abgelaufen,
    /// <summary>Laufzeit vorbei, aber noch innerhalb der Nachfrist.</summary>
    Nachfrist,
    /// <summary>Rechneruhr wurde zurückgestellt.</summary>
    UhrZurueckgestellt,
    /// <summary>Nachweis, der zu einem anderen Gerät oder Produkt gehört.</summary>
    PasstNicht,
}
