using System;
using System.Drawing;
using OpenTK;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// A camera: where it stands and looks (LookAt, applied by ApplyView) and how it projects
    /// (ProjectionMode and aspect, applied by ApplyProjection).
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Camera
    {
        private ProjectionMode projectionMode = ProjectionMode.Perspective;
        // Vertical field of view in degrees, near and far clip distances.
        private double fovy = 45;
        private double zNear = 1;
        private double zFar = 1000;
        // Width over height.
        private double aspect = 1;
        private Vector3d eye = new Vector3d(0, 0, 1);
        private Vector3d target = Vector3d.Zero;
        private Vector3d up = Vector3d.UnitY;

        public ProjectionMode ProjectionMode
        {
            get { return projectionMode; }
            set { projectionMode = value; }
        }

        /// <summary>
        /// Takes the aspect ratio from a client size; a zero height is left as it was.
        /// </summary>
        public void SetAspect(Size size)
        {
            if (size.Height != 0)
                aspect = (double)size.Width / size.Height;
        }

        /// <summary>
        /// Loads the projection matrix. The orthographic box has the size of the perspective
        /// view's cross section at the target, so switching modes keeps the target the same size.
        /// Leaves the projection matrix mode selected.
        /// </summary>
        public void ApplyProjection()
        {
            GL.MatrixMode(MatrixMode.Projection);
            GL.LoadIdentity();
            double tan = Math.Tan(fovy * Math.PI / 360);
            if (projectionMode == ProjectionMode.Perspective)
            {
                double h = zNear * tan;
                GL.Frustum(-h * aspect, h * aspect, -h, h, zNear, zFar);
            }
            else
            {
                double h = (target - eye).Length * tan;
                GL.Ortho(-h * aspect, h * aspect, -h, h, zNear, zFar);
            }
        }

        /// <summary>
        /// Loads the modelview matrix that looks from the eye at the target (as gluLookAt).
        /// </summary>
        public void ApplyView()
        {
            Matrix4d view = Matrix4d.LookAt(eye, target, up);
            GL.MatrixMode(MatrixMode.Modelview);
            GL.LoadMatrix(ref view);
        }

        /// <summary>
        /// Sets the eye, the point looked at and the up direction, as gluLookAt takes them.
        /// </summary>
        public void LookAt(float eyeX, float eyeY, float eyeZ,
            float targetX, float targetY, float targetZ,
            float upX, float upY, float upZ)
        {
            eye = new Vector3d(eyeX, eyeY, eyeZ);
            target = new Vector3d(targetX, targetY, targetZ);
            up = new Vector3d(upX, upY, upZ);
        }
    }
}
