namespace Rc_lsCL.Network
{
    /// <summary>
    /// Members take implicit values from 0, so Success is the default; reordering changes stored
    /// codes.
    /// </summary>
    public enum ServletStatusCode
    {
        /// <summary>
        /// 正常終了
        /// </summary>
        Success,
        /// <summary>
        /// 接続エラー
        /// </summary>
        ConnectError,
    }
}
