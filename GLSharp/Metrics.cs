/*
 * Holds a glyph's box size, origin and advance as nine floats. Values can be filled from a
 * GlyphMetricsFloat, reset, scaled, copied or cloned. They are turned into axis-aligned boxes,
 * with an option to rotate the box for vertical text.
 */
using System;

namespace GLSharp
{
    /// <summary>
    /// GLyphのメトリクスを表現するクラス。各計測値は<see cref="GLSharp.TextLayouter"/> クラスで利用され、文字列の配置に影響する。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Metrics:ICloneable
    {
        /// <summary>
        /// グリフの黒くなる範囲の幅。ブラックボックスの寸法はベクトル(blackBoxX, blackBoxY, blackBoxZ)で表す。
        /// </summary>
        public float blackBoxX, blackBoxY, blackBoxZ;
        /// <summary>
        /// グリフの行末位置を(0, 0)とし、黒くなる範囲の左下の始点を(originX, originY, originZ)で表す。
        /// </summary>
        public float originX, originY, originZ;
        /// <summary>
        /// 改行せずに次の文字を出力した場合のオフセットを(cellX, cellY, cellZ)で表す。
        /// </summary>
        public float cellX, cellY, cellZ;

        /// <summary>
        /// すべてのプロパティを0リセットして新しくインスタンスを作る。
        /// </summary>
        public Metrics() { }

        /// <summary>
        /// Glyph Metrics Float 構造体からMetricsクラスのインスタンスを作る。
        /// </summary>
        public Metrics(GlyphMetricsFloat gmf)
        {
            // The struct supplies only x and y values, so the z fields keep their default 0.
            this.blackBoxX = gmf.blackBoxX;
            this.blackBoxY = gmf.blackBoxY;
            this.cellX = gmf.cellIncX;
            this.cellY = gmf.cellIncY;
            this.originX = gmf.glyphOrigin.x;
            this.originY = gmf.glyphOrigin.y;
        }

        /// <summary>
        /// 全メトリクスを０リセットする。
        /// </summary>
        public void Reset()
        {
            blackBoxX = 0;
            blackBoxY = 0;
            blackBoxZ = 0;
            originX = 0;
            originY = 0;
            originZ = 0;
            cellX = 0;
            cellY = 0;
            cellZ = 0;
        }

        /// <summary>
        /// 全メトリクスを指定した定数倍でスケーリングする。
        /// </summary>
        public void Scale(float scale)
        {
            blackBoxX *= scale;
            blackBoxY *= scale;
            blackBoxZ *= scale;
            originX *= scale;
            originY *= scale;
            originZ *= scale;
            cellX *= scale;
            cellY *= scale;
            cellZ *= scale;
        }

        /// <summary>
        /// 指定したメトリクスを表現するAABB構造体を作って返す。
        /// </summary>
        public AABB ToAABB()
        {
            // The box extends right from originX, down from originY and back from originZ. Origin
            // (1, 10, 0) with box (5, 8, 0) gives min (1, 2, 0) and max (6, 10, 0).
            AABB aabb = new AABB(originX, originY - blackBoxY, originZ - blackBoxZ, originX + blackBoxX, originY, originZ);
            return aabb;
        }

        /// <summary>
        /// 指定したメトリクスを表現するAABB構造体を作って返す。
        /// </summary>
        public AABB ToAABB(float offsetX, float offsetY, float offsetZ, bool vertical)
        {
            if (!vertical)
            {
                // Horizontal text uses the plain box translated by the offset.
                AABB aabb = new AABB(originX + offsetX, originY - blackBoxY + offsetY, originZ - blackBoxZ + offsetZ,
                    originX + blackBoxX + offsetX, originY + offsetY, originZ + offsetZ);
                return aabb;
            }
            else
            {
                // Vertical text maps x to y and y to minus x, a quarter turn clockwise, while z is
                // only translated. Origin (1, 10) and box (5, 8) with zero offset give min (2, -6)
                // and max (10, -1).
                AABB aabb = new AABB(originY - blackBoxY + offsetY, -originX - blackBoxX - offsetX, originZ - blackBoxZ + offsetZ,
                    originY + offsetY, -originX - offsetX, originZ + offsetZ);
                return aabb;
            }
        }

        /// <summary>
        /// 指定した書式付けメトリクスにプロパティを丸ごとコピーする
        /// </summary>
        public void CopyTo(Metrics metrics)
        {
            // Overwrites all nine fields of the target.
            metrics.blackBoxX = this.blackBoxX;
            metrics.blackBoxY = this.blackBoxY;
            metrics.blackBoxZ = this.blackBoxZ;
            metrics.originX = this.originX;
            metrics.originY = this.originY;
            metrics.originZ = this.originZ;
            metrics.cellX = this.cellX;
            metrics.cellY = this.cellY;
            metrics.cellZ = this.cellZ;
        }

        /// <summary>
        /// このメトリクスのクローンを作ります
        /// </summary>
        public object Clone()
        {
            // Every field is a float, so the clone shares nothing with this instance.
            return this.MemberwiseClone();
        }
    }
}
