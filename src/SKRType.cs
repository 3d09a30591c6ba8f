/*
 * Pairs each of three insurer choices with a one-character code: SKRType gives the destination
 * value passed to file creation, and SKRName gives the letter placed in the UKE file name.
 */
namespace Rc_lsCL
{
    /// <summary>
    /// 審査支払機関コード
    /// </summary>
    public class SKRType
    {
        public SKRType()
        {
        }
        
        public static readonly string SABO = "1";
        public static readonly string KUBO = "2";
        public static readonly string HUGI = "6";
    }

    public class SKRName
    {

        public SKRName()
        {
        }
        
        public static readonly string SABO = "S";
        public static readonly string KUBO = "K";
        public static readonly string HUGI = "R";
    }
}
