namespace JalroLia.Core.Cad
{
    /// <summary>Dateiformat der geschriebenen Zeichnung.</summary>
    public enum AusgabeFormat
    {
        WieEingabe = 0,
        Dwg = 1,
        Dxf = 2,
    }
}
