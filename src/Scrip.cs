namespace FT.TradingBL
{
    /// <summary>
    /// An instrument as the alert log describes it. ExpiryDate is "0" for a cash scrip.
    /// </summary>
    public class Scrip
    {
        public int MarketSegmentId { get; set; }
        public int TokenNo { get; set; }
        public string InstrumentName { get; set; }
        public string Symbol { get; set; }
        public string Series { get; set; }
        public string ExpiryDate { get; set; }
        public string StrikePrice { get; set; }
        public string OptionType { get; set; }
        public string DecimalLocator { get; set; }
    }
}
