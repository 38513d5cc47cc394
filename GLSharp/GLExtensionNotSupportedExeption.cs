using System;

namespace GLSharp
{
    /// <summary>
    /// OpenGL확장 기능을 지원하지 않을 때 발생하는 예외입니다.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute( false )]
    public class GLExtensionNotSupportedExeption : Exception
    {
        /// <summary>
        /// It defaults to an empty string, so ExtensionName is never null when the parameterless
        /// constructor is used.
        /// </summary>
        private String extensionName = String.Empty;

        /// <summary>
        /// 확장 기능의 이름을 나타내는 속성입니다.
        /// </summary>
        public String ExtensionName
        {
            get
            {
                return this.extensionName;
            }
        }

        public GLExtensionNotSupportedExeption()
            : base()
        {
        }

        /// <summary>
        /// 예외가 발생했을 때 확장 기능의 이름을 사용하여 <see cref="GLSharp.GLExtensionNotSupportedExeption"/>의 새 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="extensionName">확장 기능 이름을 나타냅니다.</param>
        public GLExtensionNotSupportedExeption( String extensionName )
        {
            this.extensionName = extensionName;
        }

        /// <summary>
        /// 예외가 발생했을 때 확장 기능의 이름, 오류 메세지를 사용하여 <see cref="GLSharp.GLExtensionNotSupportedExeption"/>의 새 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="extensionName">확장 기능 이름을 나타냅니다.</param>
        /// <param name="message">오류 메시지를 나타냅니다.</param>
        public GLExtensionNotSupportedExeption( String extensionName, String message )
            : base( message )
        {
            this.extensionName = extensionName;
        }

        /// <summary>
        /// 예외가 발생했을 때 확장 기능의 이름, 오류 메세지, 그리고 생성된 예외의 원인이 되는 예외의 참조를 사용하여 <see cref="GLSharp.GLExtensionNotSupportedExeption"/>의 새 인스턴스를 초기화합니다.
        /// </summary>
        /// <param name="extensionName">확장 기능 이름을 나타냅니다.</param>
        /// <param name="message">오류 메시지를 나타냅니다.</param>
        /// <param name="innerException">생성된 예외의 원인이 되는 예외의 참조를 나타냅니다.</param>
        public GLExtensionNotSupportedExeption( String extensionName, String message, Exception innerException )
            : base( message, innerException )
        {
            this.extensionName = extensionName;
        }
    }
}
