namespace GLSharp {
    /// <summary>
    /// グリフの作成に使うフォント情報。グリフ辞書のキーになる。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IGlyphFont {
    }
}
