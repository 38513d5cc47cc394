/*
 * Exception that carries the GluErrorCode of a failed GLU call. The one-argument constructor uses
 * the code's enum name as the message; the others take an explicit message and an optional inner
 * exception.
 */
using System;

using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// This exception occured when GLU method call is failed.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute( false )]
    public class GLUException : Exception
    {
        private GluErrorCode errorCode;

        public GluErrorCode ErrorCode
        {
            get
            {
                return this.errorCode;
            }
        }

        /// <summary>
        /// Leaves ErrorCode at the enum's default value.
        /// </summary>
        public GLUException()
            : base()
        {
        }

        public GLUException( GluErrorCode errorCode )
            : base( errorCode.ToString() )
        {
            this.errorCode = errorCode;
        }

        public GLUException( GluErrorCode errorCode, String message )
            : base( message )
        {
            this.errorCode = errorCode;
        }

        public GLUException( GluErrorCode errorCode, String message, Exception inner )
            : base( message, inner )
        {
            this.errorCode = errorCode;
        }
    }
}
