using System;

namespace GLSharp {
    /// <summary>
    /// レイアウトの指定により描画可能な形式に配置されている文字列を構成するリソース。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IGlyph : IDisposable {
        /// <summary>
        /// 文字の高さ（行送りに使う）。
        /// </summary>
        float CellHeight { get; }
        /// <summary>
        /// 現在のメトリクス。レイアウトで書き換えられる。
        /// </summary>
        Metrics Metrics { get; set; }
        /// <summary>
        /// 文字が改行文字かどうか。
        /// </summary>
        bool BreakLine { get; }
        /// <summary>
        /// すでに破棄されているかどうか。
        /// </summary>
        bool IsDisposed { get; }
        /// <summary>
        /// メトリクスを求める前の初期処理。
        /// </summary>
        void Layout();
    }
}
