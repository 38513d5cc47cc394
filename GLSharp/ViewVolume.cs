/*
 * Models a camera's view volume as eight corner points and draws it with immediate-mode OpenGL as
 * faces, edges or points. OrthoViewVolume builds the corners from explicit planes or from the
 * bounding box of a point list; PerspectiveViewVolume builds them from field of view, aspect ratio
 * and near and far distances. Both lay out corners 0–3 as left-bottom, right-bottom, right-top,
 * left-top on the near plane, and corners 4–7 as left-bottom, left-top, right-top, right-bottom on
 * the far plane. The hard-coded index lists in the drawing methods depend on that order.
 * TransFormVertexes moves the corners only and leaves eyePosition, up and direction as
 * constructed.
 */
using System;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// 視体積です。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ViewVolume
    {
        /// <summary>
        /// 視体積の8つの頂点の配列です。GetLenght(0) は常に8です。
        /// </summary>
        public double[][] vertexes;
        /// <summary>
        /// The constructors store fresh three-element copies of these arguments.
        /// </summary>
        public double[] eyePosition;
        public double[] up;
        public double[] direction;

        /// <summary>
        /// 視体積の頂点を行列で変形します。
        /// </summary>
        /// <param name="matrix">変形に使う行列</param>
        public void TransFormVertexes(double[] matrix)
        {
            // Assumes exactly eight corners; each corner array is passed to Matrix.TransformCoord
            // with the same matrix, and nothing is reassigned here.
            for (int i = 0; i < 8; i++)
                Matrix.TransformCoord(vertexes[i], matrix);
        }

        /// <summary>
        /// 視体積を描画します。
        /// </summary>
        /// <param name="mode">描画する表面のモード、三角面、ワイヤ、点</param>
        public void Draw(OpenTK.Graphics.OpenGL.PolygonMode mode)
        {
            // mode is compared as a single value. Fill draws faces, Line draws edges and Point
            // draws points.
            if (mode == OpenTK.Graphics.OpenGL.PolygonMode.Fill)
                DrawPolygons();
            if (mode == OpenTK.Graphics.OpenGL.PolygonMode.Line)
                DrawLines();
            // At most one of the three tests matches, so one draw method runs; any other mode
            // value draws nothing.
            if (mode == OpenTK.Graphics.OpenGL.PolygonMode.Point)
                DrawPoints();
        }
        /// <summary>
        /// Draws the eight corners as single points in index order.
        /// </summary>
        private void DrawPoints()
        {
            GL.Begin(BeginMode.Points);
            GL.Vertex3(vertexes[0]);
            GL.Vertex3(vertexes[1]);
            GL.Vertex3(vertexes[2]);
            GL.Vertex3(vertexes[3]);
            GL.Vertex3(vertexes[4]);
            GL.Vertex3(vertexes[5]);
            GL.Vertex3(vertexes[6]);
            GL.Vertex3(vertexes[7]);
            GL.End();
        }
        /// <summary>
        /// Draws the twelve edges as 24 vertices in Lines mode: the near loop 0-1-2-3, the far loop
        /// 4-5-6-7, then four connectors.
        /// </summary>
        private void DrawLines()
        {
            GL.Begin(BeginMode.Lines);

            GL.Vertex3(vertexes[0]);
            GL.Vertex3(vertexes[1]);

            GL.Vertex3(vertexes[1]);
            GL.Vertex3(vertexes[2]);

            GL.Vertex3(vertexes[2]);
            GL.Vertex3(vertexes[3]);

            GL.Vertex3(vertexes[3]);
            GL.Vertex3(vertexes[0]);

            GL.Vertex3(vertexes[4]);
            GL.Vertex3(vertexes[5]);

            GL.Vertex3(vertexes[5]);
            GL.Vertex3(vertexes[6]);

            GL.Vertex3(vertexes[6]);
            GL.Vertex3(vertexes[7]);

            GL.Vertex3(vertexes[7]);
            GL.Vertex3(vertexes[4]);

            // The connectors pair corners with the same x and y: 0-4 left-bottom, 1-7
            // right-bottom, 2-6 right-top and 3-5 left-top, because the far face is stored in a
            // different order from the near face.
            GL.Vertex3(vertexes[0]);
            GL.Vertex3(vertexes[4]);

            GL.Vertex3(vertexes[1]);
            GL.Vertex3(vertexes[7]);

            GL.Vertex3(vertexes[2]);
            GL.Vertex3(vertexes[6]);

            GL.Vertex3(vertexes[3]);
            GL.Vertex3(vertexes[5]);

            GL.End();
        }
        /// <summary>
        /// Draws six quads, each preceded by a normal computed from that face's own four corners,
        /// so the normal's direction follows the corner order written for the face.
        /// </summary>
        private void DrawPolygons()
        {
            GL.Begin(BeginMode.Quads);
            
            // near face
            GL.Normal3(Vector.FaceNormal(vertexes[0], vertexes[1], vertexes[2], vertexes[3]));
            GL.Vertex3(vertexes[0]);
            GL.Vertex3(vertexes[1]);
            GL.Vertex3(vertexes[2]);
            GL.Vertex3(vertexes[3]);

            // left face
            GL.Normal3(Vector.FaceNormal(vertexes[0], vertexes[3], vertexes[5], vertexes[4]));
            // All four corners here have x = left; the right face below uses the four corners with
            // x = right.
            GL.Vertex3(vertexes[0]);
            GL.Vertex3(vertexes[3]);
            GL.Vertex3(vertexes[5]);
            GL.Vertex3(vertexes[4]);

            // right face
            GL.Normal3(Vector.FaceNormal(vertexes[1], vertexes[7], vertexes[6], vertexes[2]));
            GL.Vertex3(vertexes[1]);
            GL.Vertex3(vertexes[7]);
            GL.Vertex3(vertexes[6]);
            GL.Vertex3(vertexes[2]);

            // bottom face
            GL.Normal3(Vector.FaceNormal(vertexes[0], vertexes[4], vertexes[7], vertexes[1]));
            // All four corners here have y = bottom; the top face below uses the four with y =
            // top.
            GL.Vertex3(vertexes[0]);
            GL.Vertex3(vertexes[4]);
            GL.Vertex3(vertexes[7]);
            GL.Vertex3(vertexes[1]);

            // top face
            GL.Normal3(Vector.FaceNormal(vertexes[3], vertexes[2], vertexes[6], vertexes[5]));
            GL.Vertex3(vertexes[3]);
            GL.Vertex3(vertexes[2]);
            GL.Vertex3(vertexes[6]);
            GL.Vertex3(vertexes[5]);

            // far face
            GL.Normal3(Vector.FaceNormal(vertexes[4], vertexes[5], vertexes[6], vertexes[7]));
            // The far face lists 4-5-6-7, which circles in the opposite sense to the near face's
            // 0-1-2-3 when both are seen from the same side.
            GL.Vertex3(vertexes[4]);
            GL.Vertex3(vertexes[5]);
            GL.Vertex3(vertexes[6]);
            GL.Vertex3(vertexes[7]);
            
            GL.End();
        }
    }

    /// <summary>
    /// 直交投影の視体積です。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class OrthoViewVolume : ViewVolume
    {
        /// <summary>
        /// Plane positions as given, or derived from a point list's bounding box.
        /// </summary>
        public double left;
        public double right;
        public double top;
        public double bottom;
        public double zNear;
        public double zFar;

        /// <summary>
        /// Shared by all three constructors: writes the eight corners in the layout the base class
        /// draws, stores the planes, and copies eyePosition, up and direction so later changes to
        /// the caller's arrays do not reach this volume. Each of those arrays needs at least three
        /// elements, or indexing throws.
        /// </summary>
        private void BuildVertexes(
            double[] eyePosition, double[] up, double[] direction,
            double left, double right, double top, double bottom, double zNear, double zFar)
        {
            vertexes = new double[8][];
            vertexes[0] = new double[] { left, bottom, zNear };
            vertexes[1] = new double[] { right, bottom, zNear };
            vertexes[2] = new double[] { right, top, zNear };
            vertexes[3] = new double[] { left, top, zNear };

            vertexes[4] = new double[] { left, bottom, zFar };
            vertexes[5] = new double[] { left, top, zFar };
            vertexes[6] = new double[] { right, top, zFar };
            vertexes[7] = new double[] { right, bottom, zFar };

            this.left = left;
            this.right = right;
            this.top = top;
            this.bottom = bottom;
            this.zNear = zNear;
            this.zFar = zFar;

            this.eyePosition = new double[] { eyePosition[0], eyePosition[1], eyePosition[2] };
            this.up = new double[] { up[0], up[1], up[2] };
            this.direction = new double[] { direction[0], direction[1], direction[2] };
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="eyePosition">視点</param>
        /// <param name="up">上方向</param>
        /// <param name="direction">視線</param>
        /// <param name="left">左の面</param>
        /// <param name="right">右の面</param>
        /// <param name="top">上の面</param>
        /// <param name="bottom">下の面</param>
        /// <param name="zNear">nearの面</param>
        /// <param name="zFar">farの面</param>
        public OrthoViewVolume(double[] eyePosition, double[] up, double[] direction,
            double left, double right, double top, double bottom, double zNear, double zFar)
        {
            BuildVertexes(eyePosition, up, direction, left, right, top, bottom, zNear, zFar);
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="eyePosition">視点</param>
        /// <param name="up">上方向</param>
        /// <param name="direction">視線</param>
        /// <param name="vertexes">頂点の配列</param>
        public OrthoViewVolume(double[] eyePosition, double[] up, double[] direction, double[][] vertexes)
        {
            // Starting max at MinValue and min at MaxValue lets the first point set both; with an
            // empty but non-null array they stay unchanged, giving left = double.MaxValue and
            // right = double.MinValue, an inverted box.
            double[] max = { double.MinValue, double.MinValue, double.MinValue };
            double[] min = { double.MaxValue, double.MaxValue, double.MaxValue };
            if (vertexes != null)
            {
                for (int i = 0, iLen = vertexes.GetLength(0); i < iLen; i++)
                {
                    //x
                    if (vertexes[i][0] > max[0]) max[0] = vertexes[i][0];
                    if (vertexes[i][0] < min[0]) min[0] = vertexes[i][0];
                    //y
                    if (vertexes[i][1] > max[1]) max[1] = vertexes[i][1];
                    if (vertexes[i][1] < min[1]) min[1] = vertexes[i][1];
                    //z
                    if (vertexes[i][2] > max[2]) max[2] = vertexes[i][2];
                    if (vertexes[i][2] < min[2]) min[2] = vertexes[i][2];
                }
            }
            else
            {
                // A null list yields a zero-size box at the origin.
                max[0] = 0; max[1] = 0; max[2] = 0;
                min[0] = 0; min[1] = 0; min[2] = 0;
            }

            // Box to planes: left and right come from x, bottom and top from y, and zNear and zFar
            // from the smallest and largest z.
            BuildVertexes(eyePosition, up, direction, min[0], max[0], max[1], min[1], min[2], max[2]);
        }

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="eyePosition">視点</param>
        /// <param name="up">上方向</param>
        /// <param name="direction">視線</param>
        /// <param name="vertexes">頂点の配列</param>
        public OrthoViewVolume(double[] eyePosition, double[] up, double[] direction, float[][] vertexes)
        {
            // Same as the double[][] constructor; float coordinates are widened to double when
            // compared and stored.
            double[] max = { double.MinValue, double.MinValue, double.MinValue };
            double[] min = { double.MaxValue, double.MaxValue, double.MaxValue };
            if (vertexes != null)
            {
                for (int i = 0, iLen = vertexes.GetLength(0); i < iLen; i++)
                {
                    //x
                    if (vertexes[i][0] > max[0]) max[0] = vertexes[i][0];
                    if (vertexes[i][0] < min[0]) min[0] = vertexes[i][0];
                    //y
                    if (vertexes[i][1] > max[1]) max[1] = vertexes[i][1];
                    if (vertexes[i][1] < min[1]) min[1] = vertexes[i][1];
                    //z
                    if (vertexes[i][2] > max[2]) max[2] = vertexes[i][2];
                    if (vertexes[i][2] < min[2]) min[2] = vertexes[i][2];
                }
            }
            else
            {
                max[0] = 0; max[1] = 0; max[2] = 0;
                min[0] = 0; min[1] = 0; min[2] = 0;
            }

            BuildVertexes(eyePosition, up, direction, min[0], max[0], max[1], min[1], min[2], max[2]);
        }
    }

    /// <summary>
    /// 透視投影の視体積です。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class PerspectiveViewVolume : ViewVolume
    {
        /// <summary>
        /// Builds a frustum symmetric about the z axis, with its near face at z = zNear and its far
        /// face at z = zFar, both used as passed with no sign change; the plane fields of
        /// OrthoViewVolume do not exist here.
        /// </summary>
        public PerspectiveViewVolume(double[] eyePosition, double[] up, double[] direction,
            double fovy, double aspectRatio, double zNear, double zFar)
        {
            // Half of fovy, converted from degrees to radians.
            double angle = fovy * (Math.PI / 180d) * 0.5;

            // The half height at a distance is that distance times tan(angle), and the half width
            // is that times aspectRatio. Example: fovy 90, aspectRatio 2 and zNear 1 give tan 1,
            // half_h 1 and half_w 2, so the near corners sit at x ±2, y ±1.
            double half_h = zNear * Math.Tan(angle);
            double bottom = -half_h;
            double half_w = half_h * aspectRatio;
            double left = -half_w;

            vertexes = new double[8][];
            vertexes[0] = new double[] { left, bottom, zNear };
            vertexes[1] = new double[] { half_w, bottom, zNear };
            vertexes[2] = new double[] { half_w, half_h, zNear };
            vertexes[3] = new double[] { left, half_h, zNear };

            // Same formula at zFar; with zFar 10 in the example, the far corners sit at x ±20, y
            // ±10.
            half_h = zFar * Math.Tan(angle);
            bottom = -half_h;
            half_w = half_h * aspectRatio;
            left = -half_w;

            vertexes[4] = new double[] { left, bottom, zFar };
            vertexes[5] = new double[] { left, half_h, zFar };
            vertexes[6] = new double[] { half_w, half_h, zFar };
            vertexes[7] = new double[] { half_w, bottom, zFar };

            // Copied so later changes to the caller's arrays do not reach this volume.
            this.eyePosition = new double[] { eyePosition[0], eyePosition[1], eyePosition[2] };
            this.up = new double[] { up[0], up[1], up[2] };
            this.direction = new double[] { direction[0], direction[1], direction[2] };
        }
    }
}
