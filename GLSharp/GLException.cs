/*
 * Exception that carries the OpenGL ErrorCode of a failed command. The one-argument constructor
 * uses the code's enum name as the message, and the others take an explicit message and an
 * optional inner exception.
 */
using System;

using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    /// <summary>
    /// 이 예외는 OpenGL 명령이 실패하였을 때 발생합니다.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute( false )]
    public class GLException : Exception
    {
        private ErrorCode errorCode;

        /// <summary>
        /// 발생한 오류 코드를 반환하는 속성입니다.
        /// </summary>
        public ErrorCode ErrorCode
        {
            get
            {
                return this.errorCode;
            }
        }

        /// <summary>
        /// Leaves ErrorCode at the enum's default value.
        /// </summary>
        public GLException()
            : base()
        {
        }

        public GLException( ErrorCode errorCode )
            : base( errorCode.ToString() )
        {
            this.errorCode = errorCode;
        }

        public GLException( ErrorCode errorCode, String message )
            : base( message )
        {
            this.errorCode = errorCode;
        }

        public GLException( ErrorCode errorCode, String message, Exception inner )
            : base( message, inner )
        {
            this.errorCode = errorCode;
        }
    }
}
