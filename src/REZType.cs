/*
 * Holds three static read-only string prefixes, each ending in an underscore; the empty
 * constructor does nothing, so only the constants matter.
 */
namespace Rc_lsCL
{
    /// <summary>
    /// レセプトのシンボルを扱うクラス
    /// </summary>
    public class REZType
    {
        public REZType()
        {
        }
        
        public static readonly string MED = "RECEIPTC_";
        public static readonly string DPC = "RECEIPTD_";
        public static readonly string DEN = "RECEIPTS_";
    }
}
