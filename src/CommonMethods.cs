using System;
using System.Collections.Generic;

namespace FT.TradingBL
{
    /// <summary>
    /// The exchange segments.
    /// </summary>
    public enum eMarketSegment
    {
        NSE_CASH = 1,
        NSE_FO = 2,
        BSE_CASH = 3,
        BSE_FO = 4,
        CU = 5,
        MCX = 6,
        NCDEX = 7,
        CU_OFS = 8,
        NCDEX_OFS = 9,
        ND = 10
    }

    public static class CommonMethods
    {
        /// <summary>
        /// The segment ids that the alert store keeps, and the segment each stands for.
        /// </summary>
        private static readonly Dictionary<int, eMarketSegment> dicMappedSegments = new Dictionary<int, eMarketSegment>
        {
            { 1, eMarketSegment.NSE_CASH },
            { 2, eMarketSegment.NSE_FO },
            { 3, eMarketSegment.CU },
            { 4, eMarketSegment.BSE_CASH },
            { 5, eMarketSegment.BSE_FO },
            { 7, eMarketSegment.MCX },
            { 8, eMarketSegment.NCDEX },
            { 13, eMarketSegment.CU_OFS },
            { 18, eMarketSegment.NCDEX_OFS },
            { 20, eMarketSegment.ND }
        };

        /// <summary>
        /// Alert parameters: 3 to 6 are quantities, 7, 8 and 11 percentages, the rest prices. 24,
        /// a literal value on the right side, has no name.
        /// </summary>
        private static readonly Dictionary<int, string> dicAlertParams = new Dictionary<int, string>
        {
            { 1, "LTP" },
            { 2, "Open" },
            { 3, "Volume" },
            { 4, "Total Buy Qty" },
            { 5, "Total Sell Qty" },
            { 6, "Open Interest" },
            { 7, "% Change" },
            { 8, "% Change in OI" },
            { 9, "High" },
            { 10, "Low" },
            { 11, "% Change from Open" },
            { 12, "Prev Close" },
            { 13, "Best Bid" },
            { 14, "Best Ask" },
            { 15, "52 Week High" },
            { 16, "52 Week Low" }
        };

        private static readonly Dictionary<int, string> dicOperators = new Dictionary<int, string>
        {
            { 1, ">" },
            { 2, ">=" },
            { 3, "<" },
            { 4, "<=" },
            { 5, "=" }
        };

        public static int ConvertFromMappedSegmentIdToNormal(int intMappedSegmentId)
        {
            return (int)dicMappedSegments[intMappedSegmentId];
        }

        /// <summary>
        /// A cash scrip by symbol and series; a future by instrument, symbol and expiry; an option
        /// by those, its option type and its strike price with the scrip's decimals.
        /// </summary>
        public static string FormatScripDesc(Scrip scrip)
        {
            if (scrip.ExpiryDate == "0")
            {
                return scrip.Symbol + " " + scrip.Series;
            }
            string strDesc = scrip.InstrumentName + " " + scrip.Symbol + " " + scrip.ExpiryDate;
            if (scrip.OptionType == "CE" || scrip.OptionType == "PE")
            {
                strDesc += " " + scrip.OptionType + " " +
                    Convert.ToDouble(scrip.StrikePrice).ToString(GetPriceFormatter(Convert.ToInt32(scrip.DecimalLocator)));
            }
            return strDesc;
        }

        /// <summary>
        /// The numeric format for a price with that many decimals, "0.00" for 2.
        /// </summary>
        public static string GetPriceFormatter(int intDecimals)
        {
            return intDecimals > 0 ? "0." + new string('0', intDecimals) : "0";
        }

        /// <summary>
        /// The name of an alert parameter; an unknown code gives an empty name.
        /// </summary>
        public static string GetAlertParamString(int intParam)
        {
            string strName;
            return dicAlertParams.TryGetValue(intParam, out strName) ? strName : string.Empty;
        }

        /// <summary>
        /// The sign of a condition operator; an unknown code gives an empty sign.
        /// </summary>
        public static string GetOperatorString(int intOperator)
        {
            string strSign;
            return dicOperators.TryGetValue(intOperator, out strSign) ? strSign : string.Empty;
        }
    }
}
