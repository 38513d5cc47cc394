using System;
using System.Runtime.InteropServices;

namespace GLSharp
{
    /// <summary>
    /// 조이스틱을 읽게 위해 필요한 함수와 구조체들입니다.
    /// 조이스틱의 매개변수를 확인하거나 초기화하는 등의 사용 가능합니다.
    /// </summary>
    [System.Runtime.InteropServices.ComVisibleAttribute( false )]
    public static partial class wglSharpExt
    {
        /// <summary>
        /// 지정된 조이스틱의 기능을 판별합니다.
        /// uJoyID : 쿼리할 조이스틱의 식별자
        /// pJoyCaps : 조이스틱 능력에 대한 정보(구조체)
        /// cbJoyCaps : JOYCAPS 구조체 크기
        /// </summary>
        [DllImport( "winmm.dll" )]
        public static extern int joyGetDevCaps( Int32 uJoyID, ref JoyCaps pJoyCaps, Int32 cbJoyCaps );

        /// <summary>
        /// 지정된 조이스틱에서 제어기 데이터를 가져옵니다.
        /// uJoyID : 쿼리할 조이스틱의 식별자
        /// pJoyInfo : 조이스틱 데이터 (구조체)
        /// </summary>
        [DllImport( "winmm.dll" )]
        public static extern int joyGetPosEx( Int32 uJoyID, ref JoyInfoEx pJoyInfo );
    }
}
