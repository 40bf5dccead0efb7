namespace MiviVik
{
    /// <summary>
    /// The document counters that UniqueCounter reads by name: one for each document number the
    /// application generates.
    /// </summary>
    public enum CounterName
    {
        PurchaseIndent,
        ConveyanceVoucher,
        TourPlan,
        TravellingVoucher
    }
}
