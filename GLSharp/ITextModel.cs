namespace GLSharp {
    /// <summary>
    /// 文字列のレイアウトで位置を設定されるモデル。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface ITextModel {
        /// <summary>
        /// モデルの位置。
        /// </summary>
        Position Position { get; }
    }
}
