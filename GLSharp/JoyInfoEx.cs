namespace GLSharp
{
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// 조이스틱의 상태를 요청할 때 쓰이는 구조체입니다.
    /// JOYINFO보다 다양한 정보를 얻을 수 있으며, 8개 이상의 버튼 상태를 알 수 있습니다.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [ComVisibleAttribute(false)]
    public struct JoyInfoEx
    {
        /// <summary>
        /// WinMM reads this to know the layout, so it must equal the struct's marshalled size.
        /// </summary>
        public int size;                  // size : 구조체 크기
        /// <summary>
        /// Only the fields named by these bits are filled in by joyGetPosEx; the others keep their
        /// zeroed values.
        /// </summary>
        public JoyInfoFlag flags;         // flags : 요청하는 게 어떤 정보인지 의미하는 플래그 비트필드

        public int xPos;                  // xPos : X축
        public int yPos;                  // yPos : Y축
        public int zPos;                  // zPos : Z축
        public int rPos;                  // rPos : 보조축1
        public int uPos;                  // uPos : 보조축2
        public int vPos;                  // vPos : 보조축3
        public JoysticButton buttons;     // buttons : 버튼 상태 (비트필드)
        public int buttonNumber;          // buttonNumber : 버튼 번호
        public int pov;                   // pov : POV (4방향 버튼 전용)
        public int reserved1;             // reserved1 : 예약
        public int reserved2;             // reserved2 : 예약

        /// <summary>
        /// A struct constructor must assign every field, hence the explicit zeroing.
        /// </summary>
        public JoyInfoEx(JoyInfoFlag flags)
        {
            this.flags = flags;
            xPos = 0;
            yPos = 0;
            zPos = 0;
            rPos = 0;
            uPos = 0;
            vPos = 0;
            buttons = JoysticButton.None;
            buttonNumber = 0;
            pov = 0;
            reserved1 = 0;
            reserved2 = 0;
            // 13 four-byte fields give 13 × 4 = 52; adding or removing a field must change this
            // number too.
            size = 52; // 강제로 sizeof(JoyInfoEx)을 로직으로 재현
        }
    }

}
