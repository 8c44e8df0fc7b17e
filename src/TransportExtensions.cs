public static class TransportExtensions
{
    /// <summary>
    /// The name shown on screen; Nothing shows as a dash.
    /// </summary>
    public static string ToText(this Transport transport)
    {
        return transport switch
        {
            Transport.Cab => "Drožka",
            Transport.Taxi => "Taxi",
            Transport.Tram => "Tramvaj",
            _ => "-"
        };
    }
}
