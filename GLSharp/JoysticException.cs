using System;

namespace GLSharp
{
    /// <summary>
    /// 조이스틱 기능 수행에 실패하였을 때 발생하는 예외입니다.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute( false )]
    public class JoysticException : Exception
    {
        #region 생성자 (public)

        /// <summary>
        /// 예외가 발생했을 때 오류 코드를 사용하여 <see cref="GLSharp.JoysticException"/>의 새 인스턴스를 초기화합니다. 
        /// </summary>
        /// <param name="uJoyID">조이스틱 장치 식별자(조이스틱 식별자)를 나타냅니다.</param>
        /// <param name="errNumber">오류 코드를 나타냅니다..</param>
        public JoysticException( Int32 uJoyID, Int32 errNumber )
            : base( String.Concat(
                "Joystick error! joyDevID:", uJoyID.ToString(), ", Err Code:", errNumber.ToString() ) )
        {
        }

        #endregion
    }
}
