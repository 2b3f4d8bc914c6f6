/*
 * Data shapes for BOM analysis requests and results. A Bom holds a Table of Rows, and each Row
 * names a part by ManPN and ManName, with a Qty and the chosen ManCmpId and SupCmpId. AnalyseData
 * is flat rather than nested. RowResults point at ManCmp ids, and the ManCmp, SupCmp, PriceBreak,
 * Stock and Lifecycle records refer to each other through long id fields, so a consumer joins them
 * by id. RealtimeAnalyseData carries only the SupCmp-side lists and an IsFinished flag.
 */
using System;
using System.Collections.Generic;

namespace Alnevio.WebServer.SYMENIA.LanteTix.Analyse
{
    public class QueryItem
    {
        public int RowIndex { get; set; }
        public string ManName { get; set; }
        public string ManPN { get; set; }
    }

    public class Bom
    {
        public Bom()
        {
            // Both members start non-null, so a new Bom has an empty, unnamed table with no rows.
            MySupIds=new List<long>();
            Table=new Table();
        }
        public Guid BomID { get; set; }
        public Guid DocumentID { get; set; }
        public string Desc { get; set; }
        public List<long> MySupIds { get; set; }
        public Table Table { get; set; }
    }

   

    public class Row
    {
        public string SearchTerm { get; set; }

        public string ManPN { get; set; }

        public string ManName { get; set; }

        public int Qty { get; set; }

        public long ManCmpId { get; set; }

        public long SupCmpId { get; set; }

        /// <summary>
        /// Data is not initialised by any constructor, so it stays null unless set.
        /// </summary>
        public Dictionary<string, string> Data { get; set; }
    }

    public class Table
    {
        public Table()
        {
            Rows=new List<Row>();
        }
        public string Name { get; set; }
        public List<Row> Rows { get; set; }
    }

    /// <summary>
    /// Values start at 1, so a zero value names no member.
    /// </summary>
    public enum ComponentMatchType
    {
        ExactPartNumber = 1,
        PrefixPartNumber = 2,
        PartialPartNumber = 3,
        ValueUnit = 4,
        TechTerms = 5,
        ManufacturerName = 6
    }

    public class RowResult
    {
        public RowResult()
        {
            // ManCmpIds starts as an empty list, so a row with no candidates has zero ids rather
            // than null.
            ManCmpIds=new List<long>();
        }
        public int RowIndex { get; set; }
        /// <summary>
        /// Declared as an int rather than ComponentMatchType, so no enum check applies to the
        /// value.
        /// </summary>
        public int MatchType { get; set; }
        public List<long> ManCmpIds { get; set; }
    }

    public class AnalyseData
    {
        public AnalyseData()
        {
            // MatchedTypes is the only member initialised here, and every list below stays null
            // until assigned. Consumers must check each list for null.
            MatchedTypes=new Dictionary<long, List<int>>();
        }
        public List<RowResult> RowResults { get; set; }
        public List<Sup> Sups { get; set; }
        public List<Man> Mans { get; set; }
        public List<ManCmp> ManCmps { get; set; }
        public List<SupCmp> SupCmps { get; set; }
        public List<Lifecycle> Lifecycles { get; set; }
        public List<PriceBreak> PriceBreaks { get; set; }
        public List<Stock> Stocks { get; set; }
        public List<Location> Locations { get; set; }
        public Dictionary<long, List<int>> MatchedTypes { get; set; }
    }

    public class RealtimeAnalyseData
    {
        public bool IsFinished { get; set; }
        public List<SupCmp> SupCmps { get; set; }
        public List<PriceBreak> PriceBreaks { get; set; }
        public List<Stock> Stocks { get; set; }
        public List<Location> Locations { get; set; }
    }

    public class Lifecycle
    {
        /// <summary>
        /// Lifecycle entries attach to a ManCmp only through this id.
        /// </summary>
        public long ManCmpId { get; set; }
        public DateTime Date { get; set; }
        public int Status { get; set; }
    }

    public class Location
    {
        public long LocId { get; set; }
        public string LocName { get; set; }
    }

    public class Man
    {
        public long ManId { get; set; }
        public string ManName { get; set; }
    }

    public class ManCmp
    {
        public long ManCmpId { get; set; }
        public long ManId { get; set; }
        public string ManPN { get; set; }
        public int LcyId { get; set; }
        public string Desc { get; set; }
        public int ConfidentScore { get; set; }
    }

    public class PriceBreak
    {
        /// <summary>
        /// SupCmpId and LocId join each break to a SupCmp and a Location.
        /// </summary>
        public long SupCmpId { get; set; }
        public long LocId { get; set; }
        public int Qty { get; set; }
        public int CurId { get; set; }
        public decimal Price { get; set; }
    }

    public class Stock
    {
        public long SupCmpId { get; set; }
        /// <summary>
        /// Every field except SupCmpId is nullable, unlike in PriceBreak, so a stock entry can lack
        /// a location, quantity or date.
        /// </summary>
        public long? LocId { get; set; }
        public int? Qty { get; set; }
        public DateTime? Date { get; set; }
    }

    public class Sup
    {
        public long SupId { get; set; }
        public string SupName { get; set; }
    }

    public class SupCmp
    {
        public long SupCmpId { get; set; }
        public long SupId { get; set; }
        public string SupPN { get; set; }
        public int? Moq { get; set; }
        /// <summary>
        /// A SupCmp links back to its ManCmp through this id. The ManCmpIds in a RowResult reach
        /// the SupCmp-side records by that link.
        /// </summary>
        public long ManCmpId { get; set; }
        public string Desc { get; set; }
        public string DatasheetUrl { get; set; }
        public string DetailUrl { get; set; }
        public DateTime? ModifiedDate { get; set; }
    }
}
