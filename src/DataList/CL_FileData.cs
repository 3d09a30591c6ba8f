namespace Rc_lsCL.DataList
{
    /// <summary>
    ///  作成済み、もしくは取得済みのファイルの種類
    /// </summary>
    public enum FileType
    {
        /// <summary>
        /// レゼプト送信ファイル
        /// </summary>
        Rezept
    }

    /// <summary>
    /// No code shown here uses the numeric values of these members.
    /// </summary>
    public enum RecvFileType
    {
        Result,
        Report,
        Data,
        Fusen
    }
}
