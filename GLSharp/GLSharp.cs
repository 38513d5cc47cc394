/*
 * Wraps the Windows multimedia joystick calls and OpenGL client-side vertex arrays. Joystic probes
 * device ids through the win32 helpers, keeps capability data from GetCaps, and on each GetState
 * call shifts the current snapshot into LastState and derives pressed and released button masks
 * from the two. BufferObject owns one OpenGL buffer name and records the element type, count and
 * component count of its last upload. ArrayData subclasses hold a managed float[,] or a
 * BufferObject and issue the matching gl*Pointer call, while ArrayDataKey supplies fixed instances
 * naming each kind of array.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using OpenTK.Graphics.OpenGL;

namespace GLSharp
{
    //********************************************************************************
    // サンプルや、ライブラリで利用する便利なクラス
    //********************************************************************************

    /// <summary>
    /// マルチメディアAPIのジョイスティック機能を利用した入力機能のクラスです。
    /// デバイスの情報を取得し、デバイスの状態を取得することが出来ます。
    /// </summary>
    /// <remarks>
    /// 一つのデバイスを複数回取得することはできません。
    /// また一般的に、PCに接続されているデバイスの数は最大合計16個となっています。
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class Joystic : IDisposable
    {
        /// <summary>
        /// 接続されているジョイスティックデバイスの個数を取得します。
        /// </summary>
        public static int NumSupportedDevices
        {
            // The count comes from a static field filled once by JoyGetNumDevs when the type is
            // first used, so it is a slot count read at that moment and is not refreshed
            // afterwards.
            get { return Joystic.numSupportedDevices; }
        }

        /// <summary>
        /// 接続されている使用可能なジョイスティックデバイスを全て取得します。
        /// </summary>
        public static Joystic[] GetDevices()
        {
            // Builds the list by probing every id from 0 up to the slot count; slots that report
            // an error, such as an empty port, are left out, so the returned array can be shorter
            // than NumSupportedDevices.
            int numDevices = NumSupportedDevices;
            if (numDevices == 0)
                return new Joystic[0];

            List<Joystic> joys = new List<Joystic>();

            // One JoyInfo is reused for every probe because only the return code matters here; the
            // position values written into it are discarded.
            JoyInfo info = new JoyInfo();
            for (uint id = 0; id < numDevices; id++)
            {
                // A successful JoyGetPos is the test for a usable device at this id; any other
                // MmError value skips the id silently without recording the error anywhere.
                win32.MmError result = win32.JoyGetPos(id, ref info);
                if (result == win32.MmError.NoError)
                {
                    // Each found device gets its own Joystic and an immediate GetCaps call, so the
                    // capability properties and the half-range values used by the threshold
                    // methods are ready before the caller sees the object.
                    Joystic joy = new Joystic(id);
                    joy.GetCaps();
                    joys.Add(joy);
                }
            }

            // An empty array is returned when nothing answered, never null, so callers can iterate
            // the result directly.
            return joys.ToArray();
        }

        /// <summary>
        /// 指定したIDのデバイス情報を取得します。
        /// </summary>
        /// <param name="joysticID">ジョイスティックデバイスのID</param>
        /// <param name="error">このメソッドの呼び出し時に起こったエラー</param>
        /// <returns>指定したIDのデバイス。エラー発生のデバイスがない場合はnull</returns>
        /// <see cref="Joystic.ID"/>
        public static Joystic GetDevice(uint joysticID, out win32.MmError error )
        {
            // Uses the same JoyGetPos probe as GetDevices; the probe's MmError is handed back
            // through the out parameter so the caller can tell why null was returned.
            JoyInfo info = new JoyInfo();
            error = win32.JoyGetPos(joysticID, ref info);
            if (error != win32.MmError.NoError)
                return null;

            // GetCaps runs only after a successful probe; its own failure is not reported through
            // error but is left in LastError of the returned object.
            Joystic j = new Joystic(joysticID);
            j.GetCaps();

            return j;
        }

        /// <summary>
        /// Starts at the first joystick id; the private constructor overwrites it, so every
        /// instance reaches callers with the id it was probed under.
        /// </summary>
        uint id = win32.JOYSTICKID1;
        /// <summary>
        /// Filled by GetCaps; after that call the x, y, z, r, u and v maximum fields no longer hold
        /// raw device maxima but half of each axis span, which SetThreshold and GetThreshold divide
        /// by.
        /// </summary>
        JoyCaps caps;
        /// <summary>
        /// Created once with ReturnAll flags and passed by reference to JoyGetPosEx on every
        /// GetState call, so the same structure is overwritten each poll.
        /// </summary>
        JoyInfoEx info = new JoyInfoEx(JoyInfoFlag.ReturnAll);
        /// <summary>
        /// state holds the newest snapshot and lastState the one before it; GetState copies state
        /// into lastState before refilling state, which is what makes the button difference masks
        /// possible.
        /// </summary>
        JoysticState state = new JoysticState();
        JoysticState lastState = new JoysticState();
        /// <summary>
        /// Both masks are recomputed on each successful GetState and keep their previous values
        /// when the poll fails.
        /// </summary>
        JoysticButton downedButtons;
        JoysticButton uppedButtons;
        /// <summary>
        /// Every native call stores its result here; the LastError getter hands it out once and
        /// then resets it.
        /// </summary>
        win32.MmError lastError;
        /// <summary>
        /// Set only after JoySetCapture succeeds and cleared only after JoyReleaseCapture succeeds,
        /// so it tracks the capture state the driver accepted.
        /// </summary>
        bool captured;

        /// <summary>
        /// Private so instances come only from GetDevices or GetDevice, which check the id with a
        /// probe before construction.
        /// </summary>
        Joystic(uint joysticID)
        {
            this.id = joysticID;
        }

        /// <summary>
        /// このデバイスのIDを取得します。
        /// </summary>
        public uint ID
        {
            get { return this.id; }
        }

        /// <summary>
        /// 製造者IDを取得します。
        /// </summary>
        public UInt16 ManufactureID
        {
            // This and the other capability properties return whatever the last GetCaps call
            // stored, so they are meaningful only once GetCaps has succeeded.
            get{ return this.caps.manufacturerID; }
        }

        /// <summary>
        /// 製品IDを取得します。
        /// </summary>
        public UInt16 ProductID
        {
            get{ return this.caps.productID; }
        }

        /// <summary>
        /// 製品名を表す文字列を取得します。
        /// </summary>
        public string ProductName
        {
            get{ return this.caps.productName; }
        }

        /// <summary>
        /// デバイスのデータをシステムに登録しているレジストリのキー名を表す文字列を取得します。
        /// </summary>
        public string RegKey
        {
            get{ return this.caps.regKey; }
        }

        /// <summary>
        /// デバイスデータを格納しているレジストリのキー名を表す文字列を取得します。
        /// </summary>
        public string OemVxd
        {
            get{ return this.caps.oemVxD; }
        }

        /// <summary>
        /// このデバイスが現在使用しているボタンの個数を取得します。
        /// </summary>
        public int NumButtons
        {
            // NumButtons reports the buttons the device uses, while NumSupportedButtons below
            // reports the maximum the driver supports, so the first can be smaller.
            get { return this.caps.numButtons; }
        }

        /// <summary>
        /// このデバイスがサポートしているボタンの最大数を取得します。
        /// </summary>
        public int NumSupportedButtons
        {
            get { return this.caps.maxButtons; }
        }

        /// <summary>
        /// この装置が使用できる軸の個数を取得します。
        /// </summary>
        public int NumAxes
        {
            get { return this.caps.numAxes; }
        }

        /// <summary>
        /// この装置の軸の最大数を取得します。
        /// </summary>
        public int NumSupportedAxes
        {
            get { return this.caps.maxAxes; }
        }

        /// <summary>
        /// 装置からの情報送信に最小応答時間ミリ秒を取得します。
        /// </summary>
        public int PollingPeriodMin
        {
            // Both polling bounds are read straight from the capability structure and are not
            // changed by the axis rescaling in GetCaps.
            get { return this.caps.periodMin; }
        }

        /// <summary>
        /// 装置からの情報送信を設定できる最大応答時間ミリ秒を取得します。
        /// </summary>
        public int PollingPeriodMax
        {
            get { return this.caps.periodMax; }
        }

        /// <summary>
        /// デバイスの能力値を取得します。
        /// </summary>
        public JoyCapsFlag Caps
        {
            get { return this.caps.caps; }
        }

        /// <summary>
        /// このデバイスの能力値を取得します。
        /// </summary>
        public void GetCaps()
        {
            // After a successful query, each axis maximum is replaced by half its span, which the
            // code then uses as the unit for threshold values; for example xMin 0 and xMax 1000
            // leave xMax at 500. On failure the method returns before rescaling, and the error
            // stays in LastError.
            this.lastError = win32.JoyGetDevCaps(id, ref caps, JoyCaps.Size);
            if (lastError != win32.MmError.NoError)
                return;

            // 座標の最大値、最小値の範囲を変更します。
            // OpenGLに対応するように最大値1.0f、最小値-1.0fに変更。
            caps.xMax = (caps.xMax - caps.xMin)/2;
            caps.yMax = (caps.yMax - caps.yMin)/2;
            caps.zMax = (caps.zMax - caps.zMin)/2;
            caps.rMax = (caps.rMax - caps.rMin)/2;
            caps.uMax = (caps.uMax - caps.uMin)/2;
            caps.vMax = (caps.vMax - caps.vMin)/2;
        }
        
        /// <summary>
        /// 現在のデバイスの状態を取得します。
        /// </summary>
        /// <seealso cref="GetState"/>
        public JoysticState State
        {
            // Hands out the Clone() result of the stored snapshot rather than the field itself, so
            // the value the caller keeps is not the object GetState refills later.
            get { return (JoysticState)this.state.Clone(); }
        }

        /// <summary>
        /// 直前のデバイスの状態を取得します。
        /// </summary>
        /// <seealso cref="GetState"/>
        public JoysticState LastState
        {
            // Same as State but for the snapshot taken one GetState call earlier; before the
            // second successful poll it is the initial, empty JoysticState.
            get { return (JoysticState)this.lastState.Clone(); }
        }

        /// <summary>
        /// 押し下げられたボタンの状態を取得します。
        /// 押し下げられたボタンは、直前の呼び出しでは押されていなく、最新の呼び出しで押し下げられボタンです。
        /// ※直前で押されているボタンは含まれません。
        /// </summary>
        /// <remarks>
        /// 押し下げられたという意味するボタンは、ビットが「1」の状態です。
        /// </remarks>
        /// <seealso cref="GetState"/>
        /// <seealso cref="UppedButtons"/>
        public JoysticButton DownedButtons
        {
            // A bit is set only for buttons whose state differs between LastState and State and
            // are pressed in State; see the worked example in GetState.
            get { return this.downedButtons; }
        }

        /// <summary>
        /// 開放されたボタンの状態を取得します。
        /// 開放されたボタンは、直前の呼び出しでは押されていて、最新の呼び出しで開放されたボタンです。
        /// ※直前で開放されているボタンは含まれません。
        /// </summary>
        /// <remarks>
        /// 押し下げられたという意味するボタンは、ビットが「1」の状態です。
        /// </remarks>
        /// <seealso cref="GetState"/>
        /// <seealso cref="DownedButtons"/>
        public JoysticButton UppedButtons
        {
            get { return this.uppedButtons; }
        }

        /// <summary>
        /// 最新の呼び出しで起こったエラーコードを取得します。
        /// エラーがない場合は、win32.MMResult.NoErrorを取得します。
        /// </summary>
        /// <remarks>
        /// どのメソッドも最新の呼び出しでエラーが起こった場合は、このLastErrorプロパティに
        /// 対応したエラーが入ります。
        /// 前回からずっとエラーがない場合は常にwin32.MmError.NoErrorになります。
        /// </remarks>
        public win32.MmError LastError
        {
            // Reading is destructive: the stored code is returned and replaced with NoError, so a
            // second read reports NoError until another call fails.
            get
            {
                win32.MmError last = this.lastError;
                this.lastError = win32.MmError.NoError;
                return last;
            }
        }

        /// <summary>
        /// キャプチャが開始されているかどうかを表す値を取得します。
        /// </summary>
        public bool Captured
        {
            get { return this.captured; }
        }

        /// <summary>
        /// 現在のデバイスの状態を取得します。
        /// </summary>
        /// <seealso cref="State"/>
        public void GetState()
        {
            // On a failed poll the method returns before touching either snapshot, so State,
            // LastState and both button masks all keep their previous values.
            this.lastError = win32.JoyGetPosEx(id, ref info);
            if (lastError != win32.MmError.NoError)
                return;

            // 1つ前状態を記録します。
            lastState.SetValues(state);
            // The order matters: lastState must receive the old values before state is overwritten
            // from info and caps; swapping these two lines would make both snapshots identical and
            // every change mask zero.
            state.SetValues(id, ref info, ref caps);

            JoysticButton nowButtons = state.Buttons;
            JoysticButton beforButtons = lastState.Buttons;
            // XOR keeps only the bits that changed between polls. Example: before 0101 and now
            // 0110 give changed 0011; ANDing with now yields pressed 0010, and ANDing with before
            // yields released 0001.
            JoysticButton sbc = beforButtons ^ nowButtons;
            state.ChangedButton = sbc;

            // A button held across both polls has its bit cleared in sbc, so it appears in neither
            // mask; only transitions are reported.
            this.downedButtons = nowButtons & sbc;
            this.uppedButtons = beforButtons & sbc;
        }

        /// <summary>
        /// ジョイスティックが再度MM_JOY1MOVEメッセージを送信するまでにから
        /// 移動しなければならない最小相対距離を設定します。
        /// </summary>
        /// <param name="threshold">ジョイスティックから移動しなければならない最小相対距離値の参照。
        /// 正負どちらも取ることが出来ます。
        /// メソッドを抜けたあとの threshold の値は、設定された値にもっとも近い値です。</param>
        /// <remarks>
        /// 指定可能な相対値の範囲は -1.0f から 1.0f です。
        /// 指定範囲外の値を設定することは出来ません。
        /// またキャプチャー機能が開始していない場合は、値を設定することが出来ません。
        /// </remarks>
        public void SetThreshold(ref float threshold)
        {
            // A negative threshold is turned positive before scaling, so -0.2 and 0.2 produce the
            // same setting, and the caller's variable comes back positive.
            if (threshold < 0)
                threshold *= -1;
            float max = caps.xMax;
            // Scales the relative value by the x-axis half-span from GetCaps and truncates toward
            // zero. Example: half-span 500 and threshold 0.1234 give 61.7, stored as 61.
            uint trh = (uint)(max*threshold);
            lastError = win32.JoySetThreshold(id, trh);

            // Writes back the value that was actually sent, as a fraction of the half-span;
            // continuing the example, 61 / 500 gives 0.122 rather than the 0.1234 requested. This
            // runs even when JoySetThreshold failed, with the failure left in lastError.
            threshold = trh / max;
        }

        /// <summary>
        /// ジョイスティックが再度MM_JOY1MOVEメッセージを送信するまでにから
        /// 移動しなければならない最小相対距離を取得します。
        /// </summary>
        /// <remarks>
        /// -1.0fから1.0fの範囲で値が取得されますが、
        /// キャプチャー機能が開始していない場合は、実際に返される値は0.0fになります。
        /// </remarks>
        /// <returns>ジョイスティックから移動しなければならない最小相対距離の値</returns>
        public float GetThreshold()
        {
            // trh starts at 0 so that, when JoyGetThreshold fails and leaves it untouched, the
            // result is 0.0f; the error goes to lastError.
            uint trh = 0;
            this.lastError = win32.JoyGetThreshold(id, ref trh);
            // Converts the raw driver threshold back to a fraction using the same x-axis half-span
            // that SetThreshold multiplied by, so a value set and then read round-trips to the
            // truncated value.
            return (float)trh / caps.xMax;
        }

        /// <summary>
        /// 指定したジョイスティックデバイスから入力のキャプチャを開始します。
        /// </summary>
        /// <param name="hWnd">MM_JOY1MOVEメッセージのウィンドウ、メッセージループで
        /// ウィンドウ関係なく、すべてのウィンドウが処理を行うなら、IntPtr.Zeroを指定します。
        /// </param>
        /// <param name="period">ジョイスティックの次のMM_JOY1MOVEメッセージを送信する前に
        /// ジョイスティックを移動しなければならない最小距離値。</param>
        /// <remarks>
        /// 多くの場合は 0.1f 程度を指定すればよいでしょう。
        /// 
        /// キャプチャ機能を動作中は、どのウィンドウからも他のジョイスティックの機能を
        /// 利用することはできません。
        /// また、このメソッドは指定したジョイスティックの位置が変更された場合にのみ、
        /// 通知されるため、定期的なメッセージによる値の取得を行う場合は、独自にタイマー処理
        /// を作り、タイマー処理の中で、このクラスのGetState()メソッドを呼び出す必要があります。
        /// </remarks>
        public bool Capture(IntPtr hWnd, int period)
        {
            this.lastError = win32.JoySetCapture(hWnd, id, 16, true);

            if (this.lastError != win32.MmError.NoError)
                return false;

            // captured is set only on success, so a failed capture leaves the object in a state
            // where ReleaseCapture does nothing.
            captured = true;
            return true;
        }

        /// <summary>
        /// ジョイスティック入力のキャプチャを終了します。
        /// </summary>
        public void ReleaseCapture()
        {
            // Without an active capture there is nothing to release, and no native call is made,
            // so lastError is left as it was.
            if (!captured)
                return;

            this.lastError = win32.JoyReleaseCapture(id);
            if (this.lastError != win32.MmError.NoError)
                return;

            // If the release fails, captured stays true, so a later ReleaseCapture or Dispose will
            // try again.
            this.captured = false;
        }

        /// <summary>
        /// Implemented explicitly, so it is reached only through an IDisposable reference or a
        /// using block; it releases an active capture and nothing else.
        /// </summary>
        void IDisposable.Dispose()
        {
            this.ReleaseCapture();
        }

        // 最大サポートデバイス数
        static int numSupportedDevices = win32.JoyGetNumDevs();
    }


    //********************************************************************************
    // buffer object

    /// <summary>
    /// OpenGLのバッファー オブジェクトを扱うクラスです。
    /// </summary>
    /// <remarks>
    /// バッファーオブジェクトは、時間のかかる無理システムのメモリ領域への頂点データの
    /// 送信時間を節約し、GPUに直接保存させることで、高速に描画を行えます。
    /// このクラスは、ARB_vertex_buffer_objectを利用して実装されています。
    /// 多くは、NVIDIAの動的モデルシステムである「vertex arrays (NV_vertex_array_range
    /// extension)」から来ています。
    /// ハードウェアＧＰＵで扱うことが可能なため、サーフェイスベースのモデル単位で使用するのが
    /// よいでしょう。
    /// </remarks>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class BufferObject : IDisposable
    {
        /// <summary>
        /// Shared by every Data and SubData overload as the message of the ArgumentException thrown
        /// for bool data, because the managed bool does not match the 8-bit native GLboolean.
        /// </summary>
        const string TypeParamBooleanErrorMessage = "System.Boolean型はアンマネージコードへのマーシャリング時に型の不一致を起こすので、使用しないでください。ネイティブのGLBooleanは8ビット符号無し整数です。System.Booleanの代わりにSystem.Byte(true=1,false=0)を使用してください。";
        /// <summary>
        /// Used by every member that touches GL state after Dispose has run, as the message of the
        /// InvalidOperationException.
        /// </summary>
        const string UsingDisposedBufferErrorMessage = "このバッファはすでに破棄されているため、使用できません。";

        // OpenGLのバッファオブジェクトのID
        uint id;
        // データ格納領域の配列データ要素の型
        Type dataElementType;
        // 使用するOpenGLのバッファオブジェクトターゲット
        BufferTarget target;
        // 使用するOpenGLのバッファオブジェクト使用方法
        BufferUsageHint usage;
        // データ格納領域のバイト数
        int bufferSize;
        // データ格納領域の配列データ要素の数
        int elementSize;
        // データ格納領域の配列データ要素の数
        int dataLength;
        // データ格納領域の配列データの次元数
        int dataSize;
        // すでにこのオブジェクトが廃棄されているかどうか
        bool disposed = false;


        /// <summary>
        /// Static cache for IsSupported: null means not yet asked; once set, it is not reset
        /// anywhere in this class, so the answer from the first context queried is reused for the
        /// life of the process.
        /// </summary>
        static bool? supported = null;

        /// <summary>
        /// ARB_vertex_buffer_object拡張機能を使用して、OpenGLのバッファオブジェクトがサポートされているかどうかを表す値を取得します。
        /// </summary>
        /// <remarks>
        /// 「ARB_vertex_buffer_object」拡張機能とは、時間のかかる無理システムのメモリ領域への頂点データの送信時間を節約し、
        /// GPUに直接保存させることで、高速に描画を行えるようにする汎用的な拡張機能です。
        /// アプリケーションは、GPU上の頂点、法線、色、ディフューズ・ビットマップで使われるイメージ・ピクセルおよび
        /// テクスチャ・イメージなどの頂点配列データを格納するための高性能メモリを定義することができます。
        /// のARB_vertex_buffer_object拡張機能は、NVIDIAの動的モデルシステムである「vertex arrays
        /// (NV_vertex_array_range extension)」から来ています。
        /// </remarks>
        public static bool IsSupported
        {
            get
            {
                // Only the first call queries OpenGL; later calls return the cached value without
                // touching the current context.
                if (!supported.HasValue)
                {
                    // Looks up the wrapper for whichever rendering context is current on the
                    // calling thread, so a context must be current the first time this property is
                    // read.
                    RenderingContext rc = RenderingContext.GetContext(wgl.GetCurrentContext());
                    supported = rc.SupportsExtension("GL_ARB_vertex_buffer_object");
                }
                return supported.Value;
            }
        }

        /// <summary>
        /// OpenGLが内部で使用しているバッファオブジェクトのIDを取得します。
        /// </summary>
        public uint ID{ get { return this.id; } }

        /// <summary>
        /// データ格納領域の配列データ要素の型を取得します。
        /// </summary>
        public Type DataElementType{ get { return this.dataElementType; } }

        /// <summary>
        /// バッファオブジェクトのターゲットを取得します。
        /// </summary>
        public BufferTarget Target{ get { return this.target; } }

        /// <summary>
        /// バッファオブジェクトの使用方法のヒントを取得します。
        /// </summary>
        public BufferUsageHint Usage{ get { return this.usage; } }

        /// <summary>
        /// データ格納領域のバイト数を取得します。
        /// </summary>
        public int BufferSize{ get { return this.bufferSize; }}

        /// <summary>
        /// データ格納領域の配列データ要素一つ分のバイト数を取得します。
        /// </summary>
        public int DataElementSize{ get { return this.elementSize; } }

        /// <summary>
        /// データ格納領域の配列データ要素の数を取得します。
        /// </summary>
        public int DataLength{ get { return this.dataLength; } }

        /// <summary>
        /// データ格納領域の配列データの次元の数を取得します。
        /// </summary>
        public int DataSize{ get { return this.dataSize; } }

        /// <summary>
        /// すでにこのオブジェクトが廃棄されているかどうかを表す値を取得します。
        /// </summary>
        public bool Disposed{ get { return this.disposed; } }


        /// <summary>
        /// 指定したターゲットのOpenGLのバッファオブジェクトとして、初期化されていない、新しいオブジェクトのインスタンスを初期化します。
        /// </summary>
        /// <param name="target">このインスタンスに作成するバッファオブジェクトのターゲット。</param>
        /// <exception cref="GLExtensionNotSupportedExeption">
        /// 使用しているOpenGLの拡張機能一覧にARB_vertex_buffer_objectが含まれていません。そのため、バッファオブジェクトをサポートしていません。
        /// このクラスをインスタンス化してバッファオブジェクトを構築することは出来ません。
        /// </exception>
        public BufferObject(BufferTarget target)
        {
            // The extension check runs before any GL call, so on an unsupported driver no buffer
            // name is generated and nothing needs cleaning up.
            if (!BufferObject.IsSupported)
                throw new GLExtensionNotSupportedExeption("GL_ARB_vertex_buffer_object");

            this.target = target;
            // Only a name is reserved here; no storage exists until one of the Data overloads is
            // called with this buffer bound.
            GL.GenBuffers(1, out this.id);
        }

        /// <summary>
        /// Wraps a name that GenBuffers has already generated, so it skips the extension check that
        /// the static method has done for the whole batch.
        /// </summary>
        private BufferObject(uint id, BufferTarget target)
        {
            this.id = id;
            this.target = target;
        }

        /// <summary>
        /// 指定されたターゲットのOpenGLのバッファオブジェクトを作成します。
        /// </summary>
        /// <param name="numBuffers">作成するバッファオブジェクトの数。</param>
        /// <param name="target">作成するバッファオブジェクトのターゲット。</param>
        /// <returns>作成されたバッファオブジェクトの配列。</returns>
        /// <exception cref="GLExtensionNotSupportedExeption">
        /// 使用しているOpenGLの拡張機能一覧にARB_vertex_buffer_objectが含まれていません。そのため、バッファオブジェクトをサポートしていません。</exception>
        public static BufferObject[] GenBuffers(int numBuffers, BufferTarget target)
        {
            // Checked once for the whole batch; numBuffers of 0 yields an empty array, and a
            // negative count makes the uint array allocation throw before any GL call.
            if (!BufferObject.IsSupported)
                throw new GLExtensionNotSupportedExeption("GL_ARB_vertex_buffer_object");

            // All names are requested in one GL call, then wrapped one by one so each BufferObject
            // owns exactly one name and deletes only that name in Dispose.
            uint[] ids = new uint[numBuffers];
            GL.GenBuffers(numBuffers, ids);

            BufferObject[] buffers = new BufferObject[numBuffers];
            for (int i = 0; i < numBuffers; i++)
            {
                buffers[i] = new BufferObject(ids[i], target);
            }
            return buffers;
        }

        /// <summary>
        /// OpenGLのバッファオブジェクトのターゲットにこのバッファオブジェクトを指定します。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// このオブジェクトは、Dispose()メソッドが呼び出されて、廃棄されています。このメソッドは、呼び出すことができません。
        /// </exception>
        /// <exception cref="GLException">OpenGL内部で予期しないエラーが発生しました。</exception>
        public void Bind()
        {
            // Every GL-touching member except Dispose starts with this guard, so a disposed object
            // fails fast instead of binding name 0.
            if (this.disposed)
                throw new System.InvalidOperationException(BufferObject.UsingDisposedBufferErrorMessage);

            // Binds to the target chosen at construction; the Data, SubData and Map methods act on
            // whatever is bound to that target, so Bind must come first.
            GL.BindBuffer(this.target, this.id);
        }

        /// <summary>
        /// システムメモリからこのバッファオブジェクトに頂点配列のデータを格納します。
        /// バッファオブジェクトを使用する場合は、バッファオブジェクトを作成してバインドしてからデータの格納を行ってください。
        /// </summary>
        /// <typeparam name="T">格納するデータの型。System.Booleanの代わりにSystem.Byte(true=1,false=0)を指定する必要があります。</typeparam>
        /// <param name="data">格納する配列データ。マネージコードのデータ配列を指定します。</param>
        /// <param name="size">次に格納するデータの次元の数。</param>
        /// <param name="usage">このバッファオブジェクトの使用方法。</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="T"/>にSystem.Boolean型が指定されています。
        /// System.Boolean型はアンマネージコードへのマーシャリング時に型の不一致を
        /// 起こすので、指定出来ません。
        /// ネイティブのGLBooleanは8ビット符号無し整数です。System.Booleanの代わりに
        /// SystemByte(true=1,false=0)を使用してください。
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// このオブジェクトは、Dispose()メソッドが呼び出されて、廃棄されています。このメソッドを呼び出すことが出来ません。
        /// </exception>
        /// <exception cref="GLException">OpenGL内部で予期しないエラーが発生しました。</exception>
        public void Data<T>(T[] data, int size, BufferUsageHint usage) where T : struct
        {
            // Acts on the buffer currently bound to this.target, not necessarily this.id, which is
            // why callers bind first.
            if (this.disposed)
                throw new System.InvalidOperationException(BufferObject.UsingDisposedBufferErrorMessage);
            // System.Boolean(マネージコード)とnativeのGLBoolean(8 bit符号なし整数)は型サイズが違うため対応しないほうがいい。
            if (data is bool[])
                throw new ArgumentException(BufferObject.TypeParamBooleanErrorMessage, "<T>");

            // Metadata is recorded before the upload, so if GL then reports an error the
            // properties already describe the new data even though the exception is thrown.
            this.usage = usage;
            this.dataElementType = typeof(T);
            this.elementSize = Marshal.SizeOf(this.dataElementType);
            this.dataLength = data.Length;
            this.dataSize = size;
            // Byte size is element size times element count. Example: float[12] with size 3 gives
            // 4 × 12 = 48 bytes, describing four vertices of three components each.
            this.bufferSize = this.elementSize * this.dataLength;

            // size is not sent to OpenGL; it is only kept as DataSize, which the ArrayData
            // SetBuffer methods later pass as the component count.
            GL.BufferData<T>(this.target, (IntPtr)this.bufferSize, data, this.usage);

            // エラー処理
            ErrorCode error = GL.GetError();
            // GL.GetError returns the oldest recorded error flag, so an error left behind by an
            // earlier unrelated GL call can also surface here as a GLException.
            if (error != ErrorCode.NoError)
                throw new GLException(error);
        }

        /// <summary>
        /// システムメモリからこのバッファオブジェクトに2次元の頂点配列のデータを格納します。
        /// バッファオブジェクトを使用する場合は、バッファオブジェクトを作成してバインドしてからデータの格納を行ってください。
        /// </summary>
        /// <typeparam name="T">格納するデータの型。System.Booleanの代わりにSystem.Byte(true=1,false=0)を指定する必要があります。</typeparam>
        /// <param name="data">格納する配列データ。マネージコードのデータ配列を指定します。0次元目のインデックスが頂点を指し、1次元目のインデックスが頂点座標が持っている値を指します。</param>
        /// <param name="usage">このバッファオブジェクトの使用方法。</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="T"/>にSystem.Boolean型が指定されています。
        /// System.Boolean型はアンマネージコードへのマーシャリング時に型の不一致を
        /// 起こすので、指定出来ません。
        /// ネイティブのGLBooleanは8ビット符号無し整数です。System.Booleanの代わりに
        /// SystemByte(true=1,false=0)を使用してください。
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// このオブジェクトは、Dispose()メソッドが呼び出されて、廃棄されています。このメソッドを呼び出すことが出来ません。
        /// </exception>
        /// <exception cref="GLException">OpenGL内部で予期しないエラーが発生しました。</exception>
        public void Data<T>(T[,] data, BufferUsageHint usage) where T : struct
        {
            // Same flow as the one-dimensional overload, except that the component count is taken
            // from the array shape instead of a parameter.
            if (this.disposed)
                throw new System.InvalidOperationException(BufferObject.UsingDisposedBufferErrorMessage);
            // System.Boolean(マネージコード)とnativeのGLBoolean(8 bit符号なし整数)は型サイズが違うため対応しないほうがいい。
            if (data is bool[,])
                throw new ArgumentException(BufferObject.TypeParamBooleanErrorMessage, "<T>");

            this.usage = usage;
            this.dataElementType = typeof(T);
            this.elementSize = Marshal.SizeOf(this.dataElementType);
            // Length of a two-dimensional array counts every element. Example: float[4,3] gives
            // dataLength 12, dataSize 3 from the second dimension, and bufferSize 48.
            this.dataLength = data.Length;
            this.dataSize = data.GetLength(1);
            this.bufferSize = this.elementSize * this.dataLength;

            GL.BufferData<T>(this.target, (IntPtr)this.bufferSize, data, this.usage);

            // エラー処理
            ErrorCode error = GL.GetError();
            if (error != ErrorCode.NoError)
                throw new GLException(error);
        }

        /// <summary>
        /// 指定されたデータの配列構造を持ち、初期値を持っていない頂点配列データをこのバッファオブジェクトに格納します。
        /// この操作では、バッファオブジェクトに指定した格納領域を確保するだけで、実データの格納は行いません。
        /// バッファオブジェクトを使用する場合は、バッファオブジェクトを作成してバインドしてからデータの格納を行ってください。
        /// </summary>
        /// <typeparam name="T">格納するデータの型。System.Booleanの代わりにSystem.Byte(true=1,false=0)を指定する必要があります。</typeparam>
        /// <param name="length">格納する配列データの要素の数。</param>
        /// <param name="size">次に格納するデータの次元の数。</param>
        /// <param name="usage">このバッファオブジェクトの使用方法。</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="T"/>にSystem.Boolean型が指定されています。
        /// System.Boolean型はアンマネージコードへのマーシャリング時に型の不一致を
        /// 起こすので、指定出来ません。
        /// ネイティブのGLBooleanは8ビット符号無し整数です。System.Booleanの代わりに
        /// SystemByte(true=1,false=0)を使用してください。
        /// </exception>
        /// <exception cref="GLException">OpenGL内部で予期しないエラーが発生しました。</exception>
        public void Data<T>(int length, int size, BufferUsageHint usage) where T : struct
        {
            // Only the type argument is checked for bool here, because no array is passed in.
            if (this.disposed)
                throw new System.InvalidOperationException(BufferObject.UsingDisposedBufferErrorMessage);
            // System.Boolean(マネージコード)とnativeのGLBoolean(8 bit符号なし整数)は型サイズが違うため対応しないほうがいい。
            if (typeof(T).Equals(typeof(bool)))
                throw new ArgumentException(BufferObject.TypeParamBooleanErrorMessage, "<T>");

            this.usage = usage;
            this.dataElementType = typeof(T);
            this.elementSize = Marshal.SizeOf(this.dataElementType);
            this.dataLength = length;
            this.dataSize = size;
            // Allocates length × elementSize bytes with a null data pointer, so OpenGL reserves
            // storage with undefined contents; SubData or Map must fill it before use.
            this.bufferSize = this.elementSize * length;

            GL.BufferData(this.target, (IntPtr)(this.elementSize * length), IntPtr.Zero, usage);

            // エラー処理
            ErrorCode error = GL.GetError();
            if (error != ErrorCode.NoError)
                throw new GLException(error);
        }

        /// <summary>
        /// 指定した位置から格納されている頂点配列に新しく値を格納して、内容を更新します。
        /// このメソッドを利用する前に、このオブジェクトに一度もD3ataメソッドを呼んでいない場合は、エラーになります。
        /// </summary>
        /// <typeparam name="T">更新するデータの型。</typeparam>
        /// <param name="offset">格納する先頭位置。</param>
        /// <param name="data">格納するデータ。</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="T"/>にSystem.Boolean型が指定されています。
        /// System.Boolean型はアンマネージコードへのマーシャリング時に型の不一致を
        /// 起こすので、指定出来ません。
        /// ネイティブのGLBooleanは8ビット符号無し整数です。System.Booleanの代わりに
        /// SystemByte(true=1,false=0)を使用してください。
        /// <paramref name="T"/>の型と格納領域の確保の際に指定した型が異なります。
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// このオブジェクトは、Dispose()メソッドが呼び出されて、廃棄されています。このメソッドを呼び出すことが出来ません。
        /// または、このメソッドを利用する前に、このオブジェクトにD3ataメソッドを呼んでおらず、格納領域が確保されていない状態です。
        /// </exception>
        /// <exception cref="GLException">OpenGL内部で予期しないエラーが発生しました。</exception>
        public void SubData<T>(int offset, T[] data) where T : struct
        {
            // SubData writes into storage already sized by a Data call and never reallocates; the
            // checks below enforce that order.
            if (this.disposed)
                throw new System.InvalidOperationException(BufferObject.UsingDisposedBufferErrorMessage);
            // System.Boolean(マネージコード)とnativeのGLBoolean(8 bit符号なし整数)は型サイズが違うため対応しないほうがいい。
            if (data is bool[])
                throw new ArgumentException(BufferObject.TypeParamBooleanErrorMessage, "<T>");

            // dataElementType is set only by a Data overload, so null here means storage was never
            // allocated.
            if (this.dataElementType == null)
                throw new System.InvalidOperationException("データ格納領域が確保されていません。");
            // The type must match exactly, so after Data<float> a SubData<int> call throws even
            // though both are 4 bytes wide.
            if (typeof(T) != this.dataElementType)
                throw new ArgumentException("データを格納する領域を確保した際の型と異なります。", "T");

            // offset goes to OpenGL unscaled, so it is a byte offset, not an element index.
            // Example: to replace floats 2 and 3, pass offset 8 and a float[2]. A write that runs
            // past the end makes OpenGL record an error, which the next lines turn into a
            // GLException.
            GL.BufferSubData<T>(this.target, (IntPtr)offset, (IntPtr)(this.elementSize * data.Length), data);

            // エラー処理
            ErrorCode error = GL.GetError();
            if (error != ErrorCode.NoError)
                throw new GLException(error);
        }

        /// <summary>
        /// 指定した位置から格納されている頂点配列に新しく2次元構造の値を格納して、内容を更新します。
        /// このメソッドを利用する前に、このオブジェクトに一度もD3ataメソッドを呼んでいない場合は、エラーになります。
        /// </summary>
        /// <typeparam name="T">更新するデータの型。</typeparam>
        /// <param name="offset">格納する先頭位置。</param>
        /// <param name="data">格納するデータ。</param>
        /// <exception cref="ArgumentException">
        /// <paramref name="T"/>にSystem.Boolean型が指定されています。
        /// System.Boolean型はアンマネージコードへのマーシャリング時に型の不一致を
        /// 起こすので、指定出来ません。
        /// ネイティブのGLBooleanは8ビット符号無し整数です。System.Booleanの代わりに
        /// SystemByte(true=1,false=0)を使用してください。
        /// <paramref name="T"/>の型と格納領域の確保の際に指定した型が異なります。
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// このオブジェクトは、Dispose()メソッドが呼び出されて、廃棄されています。このメソッドを呼び出すことが出来ません。
        /// または、このメソッドを利用する前に、このオブジェクトにD3ataメソッドを呼んでおらず、格納領域が確保されていない状態です。
        /// </exception>
        /// <exception cref="GLException">OpenGL内部で予期しないエラーが発生しました。</exception>
        public void SubData<T>(int offset, T[,] data) where T : struct
        {
            // Same rules as the one-dimensional SubData; the byte count comes from the total
            // element count of the two-dimensional array.
            if (this.disposed)
                throw new System.InvalidOperationException(BufferObject.UsingDisposedBufferErrorMessage);
            // System.Boolean(マネージコード)とnativeのGLBoolean(8 bit符号なし整数)は型サイズが違うため対応しないほうがいい。
            if (data is bool[,])
                throw new ArgumentException(BufferObject.TypeParamBooleanErrorMessage, "<T>");

            if (this.dataElementType == null)
                throw new System.InvalidOperationException("データ格納領域が確保されていません。");
            if (typeof(T) != this.dataElementType)
                throw new ArgumentException("データを格納する領域を確保した際の型と異なります。", "T");

            // Example: a float[2,3] writes 4 × 6 = 24 bytes starting at the given byte offset.
            GL.BufferSubData<T>(this.target, (IntPtr)offset, (IntPtr)(this.elementSize * data.Length), data);

            // エラー処理
            ErrorCode error = GL.GetError();
            if (error != ErrorCode.NoError)
                throw new GLException(error);
        }

        /// <summary>
        /// 格納されている頂点配列データへの直接のアクセスを要求し、マッピングを行います。
        /// </summary>
        /// <param name="access">
        /// マッピングしたデータに対して行う操作。
        /// 読み込み専用、書き込み専用、または読み書きを指定します。
        /// </param>
        /// <returns>マッピングされた領域へのポインタ。</returns>
        /// <exception cref="InvalidOperationException">
        /// このオブジェクトは、Dispose()メソッドが呼び出されて、廃棄されています。このメソッドを呼び出すことが出来ません。
        /// または、このメソッドを利用する前に、このオブジェクトにD3ataメソッドを呼んでおらず、格納領域が確保されていない状態です。
        /// </exception>
        /// <exception cref="GLException">OpenGL内部で予期しないエラーが発生しました。</exception>
        public IntPtr Map(BufferAccess access)
        {
            // Maps the buffer bound to this.target, so the caller must bind first; the returned
            // pointer is valid until Unmap and must not be used after that.
            if (this.disposed)
                throw new System.InvalidOperationException(BufferObject.UsingDisposedBufferErrorMessage);

            // A failed map is reported through GL.GetError below and thrown as a GLException
            // rather than returned as a zero pointer.
            IntPtr map = GL.MapBuffer(this.target, access);

            // エラー処理
            ErrorCode error = GL.GetError();
            if (error != ErrorCode.NoError)
                throw new GLException(error);

            return map;
        }

        /// <summary>
        /// マッピングされている領域をアンマップして、バッファオブジェクトの制御を開放します。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// このオブジェクトは、Dispose()メソッドが呼び出されて、廃棄されています。このメソッドを呼び出すことが出来ません。
        /// または、このメソッドを利用する前に、このオブジェクトにD3ataメソッドを呼んでおらず、格納領域が確保されていない状態です。
        /// </exception>
        public void Unmap()
        {
            // Unmaps whatever buffer is bound to this.target; the caller should keep the same
            // binding that was used for Map.
            if (this.disposed)
                throw new System.InvalidOperationException(BufferObject.UsingDisposedBufferErrorMessage);

            GL.UnmapBuffer(this.target);
        }

        /// <summary>
        /// バッファ オブジェクトに格納されているデータと作成したOpenGLのバッファオブジェクトを削除します。
        /// </summary>
        /// <remarks>
        /// データの削除後は、このオブジェクトを使用していないことをガーベッジコレクタに通知する必要があります。
        /// </remarks>
        public virtual void Dispose()
        {
            // There is no disposed guard here, so a second Dispose passes the already zeroed name,
            // which glDeleteBuffers ignores.
            GL.DeleteBuffers(1, ref this.id);
            this.disposed = true;
            // Clearing the id and sizes makes ID, BufferSize, DataLength and DataSize read 0
            // afterwards, while DataElementType, Target and Usage keep their last values.
            this.id = 0;
            this.bufferSize = 0;
            this.dataLength = 0;
            this.dataSize = 0;
        }
    }

    //********************************************************************************
    // Array

    #region ArrayDataKey

    /// <summary>
    /// IArrayDataインターフェイスのキーとして利用するクラスです。
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ArrayDataKey : IArrayDataKey
    {
        /// <summary>
        /// This class does not override Equals or GetHashCode, so two keys compare equal only when
        /// they are the same instance; the static keys below are meant to be used as shared
        /// identities.
        /// </summary>
        private string name;
        /// <summary>
        /// ArrayData&lt;ArrayType, OpenTK.Graphics.OpenGL.EnableCap&gt;クラスのインスタンスに付ける名前を取得または設定します。
        /// </summary>
        public string Name
        {
            get { return name; }
            protected set
            {
                // The setter is protected and rejects null, so once constructed a key's name and
                // its ToString result are never null.
                if (value == null) throw new ArgumentNullException("value");
                name = value;
            }
        }

        /// <summary>
        /// Protected, so outside code obtains keys only through the static properties below or by
        /// deriving a new key type.
        /// </summary>
        protected ArrayDataKey(string name)
        {
            if (name == null) throw new ArgumentNullException("name");

            this.name = name;
        }

        /// <summary>
        /// 現在の名前を String として取得します。
        /// </summary>
        /// <returns>現在の名前。</returns>
        public override string ToString() { return name; }

        #region ArrayDataKey instance

        /// <summary>
        /// Each key is created once when the type initializes and the same instance is returned on
        /// every property read.
        /// </summary>
        private static ArrayDataKey vertex = new ArrayDataKey("Vertex"); //頂点
        private static ArrayDataKey normal = new ArrayDataKey("Normal"); //法線
        private static ArrayDataKey color = new ArrayDataKey("Color"); //頂点色
        private static ArrayDataKey secondaryColor = new ArrayDataKey("SecondaryColor"); //セカンダリ頂点色
        private static ArrayDataKey texCoord = new ArrayDataKey("TexCoord"); //テクスチャ座標
        /// <summary>
        /// Eight multitexture keys, indexed 0 to 7 by the MultiTexCoord0 to MultiTexCoord7
        /// properties.
        /// </summary>
        private static ArrayDataKey[] multiTexCoord = new ArrayDataKey[]
        {
            new ArrayDataKey("MultiTexCoord0"),
            new ArrayDataKey("MultiTexCoord1"),
            new ArrayDataKey("MultiTexCoord2"),
            new ArrayDataKey("MultiTexCoord3"),
            new ArrayDataKey("MultiTexCoord4"),
            new ArrayDataKey("MultiTexCoord5"),
            new ArrayDataKey("MultiTexCoord6"),
            new ArrayDataKey("MultiTexCoord7")
        };
        private static ArrayDataKey fogCoord = new ArrayDataKey("FogCoord"); //霧の要素
        private static ArrayDataKey edgeFlag = new ArrayDataKey("EdgeFlag"); //エッジフラグ

        /// <summary>
        /// 頂点の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey Vertex { get { return vertex; } }

        /// <summary>
        /// 法線の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey Normal { get { return normal; } }

        /// <summary>
        /// 頂点色の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey Color { get { return color; } }

        /// <summary>
        /// セカンダリ頂点色の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey SecondaryColor { get { return secondaryColor; } }

        /// <summary>
        /// テクスチャ座標の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey TexCoord { get { return texCoord; } }

        /// <summary>
        /// マルチテクスチャ座標 0 の配列データへのキーインスタンスを取得します。
        /// <note>
        /// テクスチャ座標の配列データへのキーを取得するには、TexCoordを利用してください。
        /// </note>
        /// </summary>
        public static IArrayDataKey MultiTexCoord0 { get { return multiTexCoord[0]; } }

        /// <summary>
        /// マルチテクスチャ座標 1 の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey MultiTexCoord1 { get { return multiTexCoord[1]; } }

        /// <summary>
        /// マルチテクスチャ座標 2 の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey MultiTexCoord2 { get { return multiTexCoord[2]; } }

        /// <summary>
        /// マルチテクスチャ座標 3 の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey MultiTexCoord3 { get { return multiTexCoord[3]; } }

        /// <summary>
        /// マルチテクスチャ座標 4 の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey MultiTexCoord4 { get { return multiTexCoord[4]; } }

        /// <summary>
        /// マルチテクスチャ座標 5 の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey MultiTexCoord5 { get { return multiTexCoord[5]; } }

        /// <summary>
        /// マルチテクスチャ座標 6 の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey MultiTexCoord6 { get { return multiTexCoord[6]; } }

        /// <summary>
        /// マルチテクスチャ座標 7 の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey MultiTexCoord7 { get { return multiTexCoord[7]; } }

        /// <summary>
        /// 霧の配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey FogCoord { get { return fogCoord; } }

        /// <summary>
        /// エッジフラグの配列データへのキーインスタンスを取得します。
        /// </summary>
        public static IArrayDataKey EdgeFlag { get { return edgeFlag; } }

        #endregion
    }

    #endregion

    /// <summary>
    /// 各種頂点配列を管理するクラスです。
    /// このクラスは全ての配列の基底クラスとして定義されています。
    /// 使用するには、このクラスを継承した派生クラスを作成し、さらに、SetPointer()、SetBuffer()、CreateBufferObject()の抽象メソッドを実装し、適切な処理を記述する必要があります。
    /// <note>
    /// 派生者は、VertexArrayといった配列単位でDataプロパティのデータ型指定が行われた派生クラスの継承を優先して検討してください。
    /// このクラスは派生クラスを制約する要素が何もありません。配列に対応した、ArrayType型の配列型のデータを管理する派生クラスを作る場合にこのクラスを継承してください。
    /// </note>
    /// </summary>
    /// <typeparam name="ArrayType">配列として使用するデータの型</typeparam>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class ArrayData<ArrayType> : IArrayData where ArrayType : class
    {
        /// <summary>
        /// The client-state capability passed to GL.EnableClientState and GL.DisableClientState;
        /// each subclass fixes it through its constructor.
        /// </summary>
        private OpenTK.Graphics.OpenGL.EnableCap enableArrayClientStateCap;

        /// <summary>
        /// ArrayData&lt;ArrayType, EnableCap&gt;クラスの新しいインスタンスを初期化します。
        /// このコンストラクタを使用する場合は、DataプロパティまたはBufferプロパティへ配列の情報を設定する必要があります。
        /// </summary>
        /// <param name="enableArrayClientStateCap">EnableClientState()メソッドで指定するOpenGLのEnableCapの値</param>
        /// <note>継承者のみがこのクラスをインスタンス化することができます。</note>
        protected ArrayData(OpenTK.Graphics.OpenGL.EnableCap enableArrayClientStateCap)
        {
            this.enableArrayClientStateCap = enableArrayClientStateCap;
        }

        /// <summary>
        /// ArrayData&lt;ArrayType, EnableCap&gt;クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="enableArrayClientStateCap">EnableClientState()メソッドで指定するOpenGLのEnableCapの値</param>
        /// <param name="data">初期化する配列データ</param>
        /// <param name="stride">配列データのオフセット</param>
        /// <note>継承者のみがこのクラスをインスタンス化することができます。</note>
        protected ArrayData(OpenTK.Graphics.OpenGL.EnableCap enableArrayClientStateCap, ArrayType data, int stride)
        {
            // The array is stored by reference, not copied, so later changes to it are seen by
            // SetPointer and CreateBufferObject.
            this.enableArrayClientStateCap = enableArrayClientStateCap;
            this.data = data;
            this.dataStride = stride;
        }

        /// <summary>
        /// ArrayData&lt;ArrayType, EnableCap&gt;クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="enableArrayClientStateCap">EnableClientState()メソッドで指定するOpenGLのEnableCapの値</param>
        /// <param name="buffer">初期化するバッファーオブジェクト</param>
        /// <param name="stride">配列データのオフセット</param>
        /// <note>継承者のみがこのクラスをインスタンス化することができます。</note>
        protected ArrayData(OpenTK.Graphics.OpenGL.EnableCap enableArrayClientStateCap, BufferObject buffer, int stride)
        {
            // The wrapper takes the given BufferObject as its own: Dispose on this array disposes
            // that buffer too.
            this.enableArrayClientStateCap = enableArrayClientStateCap;
            this.buffObj = buffer;
            this.dataStride = stride;
        }

        /// <summary>
        /// このオブジェクトが管理する型固有のデータを抽象化して取得または設定します。
        /// </summary>
        public virtual ArrayType Data
        {
            get { return this.data; }
            set { this.data = value; }
        }

        /// <summary>
        /// The untyped path checks the runtime type; because `is` is false for null, assigning null
        /// through IArrayData throws ArgumentException, while the typed Data property accepts null.
        /// </summary>
        object IArrayData.Data
        {
            get { return this.data; }
            set
            {
                if (!(value is ArrayType))
                    throw new ArgumentException("valueの型は" + typeof(ArrayType).ToString() + "でなければなりません。", "value");
                this.data = (ArrayType)value;
            }
        }
        /// <summary>
        /// Null by default until a constructor or the Data property supplies an array; the
        /// SetPointer overrides throw when they find it null.
        /// </summary>
        protected ArrayType data = default(ArrayType);

        /// <summary>
        /// このオブジェクトの配列データを使用するかどうかを表す値を取得または設定します。
        /// </summary>
        public virtual bool Enabled
        {
            get { return this.enabled; }
            set { this.enabled = value; }
        }
        /// <summary>
        /// Defaults to true; when false, the client-state toggles below make no GL call, and most
        /// subclass methods return early.
        /// </summary>
        protected bool enabled = true;

        /// <summary>
        /// このオブジェクトの配列データのストライドを取得または設定します。
        /// </summary>
        public virtual int DataStride
        {
            get { return this.dataStride; }
            set { this.dataStride = value; }
        }
        /// <summary>
        /// Passed unchanged as the stride argument of every gl*Pointer call; 0 means the values are
        /// tightly packed.
        /// </summary>
        protected int dataStride;

        /// <summary>
        /// 配列データを格納するこのバッファオブジェクトを取得します。
        /// </summary>
        public virtual BufferObject Buffer
        {
            get { return this.buffObj; }
        }
        /// <summary>
        /// Created lazily by the subclass CreateBufferObject methods, or supplied through a
        /// constructor; released and cleared by Dispose.
        /// </summary>
        protected BufferObject buffObj;

        /// <summary>
        /// この配列データをアクティブにします
        /// </summary>
        public virtual void EnableClientState()
        {
            // A disabled array leaves client state untouched rather than turning its capability
            // off.
            if (!this.enabled)
                return;
            GL.EnableClientState(this.enableArrayClientStateCap);
        }

        /// <summary>
        /// この配列データを非アクティブにします
        /// </summary>
        public virtual void DisableClientState()
        {
            // Skipped for the same reason as EnableClientState, so enabling and disabling must
            // happen under the same Enabled value to be paired.
            if (!this.enabled)
                return;
            GL.DisableClientState(this.enableArrayClientStateCap);
        }

        /// <summary>
        /// 指定した使用方法のヒントとDataプロパティに格納されている配列データを使用して、
        /// バッファオブジェクトを作成し、作成したオブジェクトにデータを格納します。
        /// 格納されたデータは、BufferプロパティからBufferObjectクラスのインスタンスとして取得できます。
        /// </summary>
        /// <param name="usage">バッファオブジェクトの使用方法のヒント</param>
        public virtual void CreateBufferObject(OpenTK.Graphics.OpenGL.BufferUsageHint usage)
        {
            // Forwards the field, so the subclass null check reports a missing Data property when
            // nothing was assigned.
            this.CreateBufferObject(this.data, usage);
        }


        /// <summary>
        /// DataまたはBufferプロパティに格納されている各種底辺配列データを元に、OpenGLに対して、頂点配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。
        /// </exception>
        public abstract void SetPointer();

        /// <summary>
        /// 指定した使用方法のヒントとArrayType型の配列データを使用して、バッファオブジェクトを作成し、作成したオブジェクトにデータを格納します。
        /// 格納されたデータは、BufferプロパティからBufferObjectクラスのインスタンスとして取得できます。
        /// </summary>
        /// <param name="data">格納する配列データ</param>
        /// <param name="usage">バッファオブジェクトの使用方法のヒント</param>
        /// <exception cref="InvalidOperationException">
        /// 指定するdataがnullです。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public abstract void CreateBufferObject(ArrayType data, OpenTK.Graphics.OpenGL.BufferUsageHint usage);

        /// <summary>
        /// 格納されているバッファーオブジェクトを元に、OpenGLに対して、頂点配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。または、まだ、バッファオブジェクトの作成を行っていません。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public abstract void SetBuffer();

        /// <summary>
        /// 配列データ、および、配列バッファーオブジェクトを開放します。
        /// </summary>
        public virtual void Dispose()
        {
            // Disposing the buffer deletes its GL name; clearing the reference makes a later
            // CreateBufferObject build a fresh one instead of binding a disposed object.
            if (this.buffObj != null)
            {
                this.buffObj.Dispose();
                this.buffObj = null;
            }

            // Only the reference is dropped; the managed array itself is left as it was for anyone
            // else still holding it.
            this.data = default(ArrayType);
        }
    }

    /// <summary>
    /// 頂点配列データにアクセスするためのOpenGLの配列データポインタクラスです。
    /// このクラスから生成されたされたインスタンスは、位置座標の配列として指定されます。
    /// </summary>
    /// <seealso cref="OpenTK.Graphics.OpenGL.VertexPointer(int,int,int,object[])"/>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class VertexArray : ArrayData<float[,]>
    {
        /// <summary>
        /// VertexArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        public VertexArray() : base(OpenTK.Graphics.OpenGL.EnableCap.VertexArray)
        { }

        /// <summary>
        /// VertexArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="data">初期化する配列データ</param>
        /// <param name="stride">配列データのオフセット</param>
        public VertexArray(float[,] data, int stride)
            : base(OpenTK.Graphics.OpenGL.EnableCap.VertexArray, data, stride)
        { }

        /// <summary>
        /// VertexArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="buffer">初期化するバッファーオブジェクト</param>
        /// <param name="stride">配列データのオフセット</param>
        public VertexArray(BufferObject buffer, int stride)
            : base(OpenTK.Graphics.OpenGL.EnableCap.VertexArray, buffer, stride)
        { }

        /// <summary>
        /// Dataプロパティに格納されているdouble型2次元配列を元に、OpenGLに対して、頂点座標配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。
        /// </exception>
        public override void SetPointer()
        {
            // VertexArray checks Enabled before the null check, so a disabled array with no data
            // returns quietly.
            if (!this.enabled) return;
            if (this.data == null)
                throw new InvalidOperationException("Dataプロパティがnullです。データが指定されていません。");

            // The component count per vertex comes from the second dimension of the array.
            // Example: float[100,3] gives 3 coordinates per vertex.
            GL.VertexPointer<float>(this.data.GetLength(1), OpenTK.Graphics.OpenGL.VertexPointerType.Float, this.dataStride, this.data);
        }

        /// <summary>
        /// 指定した使用方法のヒントと、double型2次元配列の配列データを使用して、バッファオブジェクトを作成し、
        /// 作成したオブジェクトにデータを格納します。
        /// 格納されたデータは、BufferプロパティからBufferObjectクラスのインスタンスとして取得できます。
        /// </summary>
        /// <param name="data">格納するdouble型の2次元配列データ</param>
        /// <param name="usage">バッファオブジェクトの使用方法のヒント</param>
        /// <exception cref="InvalidOperationException">
        /// 指定するdataがnullです。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public override void CreateBufferObject(float[,] data, OpenTK.Graphics.OpenGL.BufferUsageHint usage)
        {
            // VertexArray returns early when disabled, so no buffer is created or filled while
            // Enabled is false.
            if (!this.enabled) return;
            if (data == null)
                throw new InvalidOperationException("Dataプロパティがnullです。バッファデータが指定されていません。");

            // An existing buffer is reused, so repeated calls replace the storage of the same GL
            // name instead of generating new names.
            if (this.buffObj == null)
                this.buffObj = new BufferObject(BufferTarget.ArrayBuffer);
            // Binding comes first because Data uploads into whatever buffer is bound to
            // ArrayBuffer.
            this.buffObj.Bind();
            // The two-dimensional Data overload stores the column count as DataSize, which
            // SetBuffer later passes as the component count.
            this.buffObj.Data<float>(data, usage);
        }

        /// <summary>
        /// 格納されているバッファーオブジェクトを元に、OpenGLに対して、頂点座標配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。または、まだ、バッファオブジェクトの作成を行っていません。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public override void SetBuffer()
        {
            // Requires a prior CreateBufferObject call or a buffer given to the constructor;
            // otherwise the check below throws.
            if (!this.enabled) return;

            if (this.buffObj == null)
                throw new InvalidOperationException("バッファオブジェクトが作成されていません。");

            // The bind must precede the pointer call: with a buffer bound to ArrayBuffer, OpenGL
            // treats the pointer argument as a byte offset into that buffer.
            this.buffObj.Bind();
            // Offset zero points at the start of the buffer, and the component count comes from
            // the stored DataSize instead of a managed array.
            GL.VertexPointer(this.buffObj.DataSize, OpenTK.Graphics.OpenGL.VertexPointerType.Float, this.dataStride, IntPtr.Zero);
        }
    }

    /// <summary>
    /// 頂点配列データの位置座標法線にアクセスするためのOpenGLの配列データポインタクラスです。
    /// このクラスから生成されたされたインスタンスは、位置座標法線の配列として指定されます。
    /// </summary>
    /// <seealso cref="OpenTK.Graphics.OpenGL.NormalPointer(在 OpenTK.Graphics.OpenGL.NormalPointerType,int,object[])"/>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class NormalArray : ArrayData<float[,]>
    {
        /// <summary>
        /// NormalArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        public NormalArray()
            : base(OpenTK.Graphics.OpenGL.EnableCap.NormalArray)
        { }

        /// <summary>
        /// NormalArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="data">初期化する配列データ</param>
        /// <param name="stride">配列データのオフセット</param>
        public NormalArray(float[,] data, int stride)
            : base(OpenTK.Graphics.OpenGL.EnableCap.NormalArray, data, stride)
        { }

        /// <summary>
        /// NormalArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="buffer">初期化するバッファーオブジェクト</param>
        /// <param name="stride">配列データのオフセット</param>
        public NormalArray(BufferObject buffer, int stride)
            : base(OpenTK.Graphics.OpenGL.EnableCap.NormalArray, buffer, stride)
        { }

        /// <summary>
        /// Dataプロパティに格納されているfloat型の2次元配列を元に、OpenGLに対して、位置座標法線配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。
        /// </exception>
        public override void SetPointer()
        {
            // NormalArray checks for null before Enabled, so a disabled normal array with no data
            // still throws.
            if (this.data == null)
                throw new InvalidOperationException("Dataプロパティがnullです。データが指定されていません。");

            // No component count is passed because normal arrays in OpenGL are fixed at three
            // components, so the array should have three columns.
            if (this.enabled)
                GL.NormalPointer<float>(OpenTK.Graphics.OpenGL.NormalPointerType.Float, this.dataStride, this.data);
        }

        /// <summary>
        /// 指定した使用方法のヒントと、double型の2次元配列の配列データを使用して、バッファオブジェクトを作成し、
        /// 作成したオブジェクトにデータを格納します。
        /// 格納されたデータは、BufferプロパティからBufferObjectクラスのインスタンスとして取得できます。
        /// </summary>
        /// <param name="data">格納するfloat型の2次元配列データ</param>
        /// <param name="usage">バッファオブジェクトの使用方法のヒント</param>
        /// <exception cref="InvalidOperationException">
        /// 指定するdataがnullです。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public override void CreateBufferObject(float[,] data, OpenTK.Graphics.OpenGL.BufferUsageHint usage)
        {
            // Unlike VertexArray, this override does not look at Enabled, so a disabled array
            // still creates and fills its buffer.
            if (data == null)
                throw new InvalidOperationException("Dataプロパティがnullです。バッファデータが指定されていません。");

            if (this.buffObj == null)
                this.buffObj = new BufferObject(BufferTarget.ArrayBuffer);
            this.buffObj.Bind();
            this.buffObj.Data<float>(data, usage);
        }

        /// <summary>
        /// 格納されているバッファーオブジェクトを元に、OpenGLに対して、位置座標法線配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。または、まだ、バッファオブジェクトの作成を行っていません。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public override void SetBuffer()
        {
            if (!this.enabled) return;

            if (this.buffObj == null)
                throw new InvalidOperationException("バッファオブジェクトが作成されていません。");

            // Bound first so that the IntPtr.Zero below is read as an offset into this buffer.
            this.buffObj.Bind();
            // NormalPointer takes no size argument, so DataSize stored by Data is not used here.
            GL.NormalPointer(OpenTK.Graphics.OpenGL.NormalPointerType.Float, this.dataStride, IntPtr.Zero);
        }
    }

    /// <summary>
    /// 頂点配列データの位置色にアクセスするためのOpenGLの配列データポインタクラスです。
    /// このクラスから生成されたされたインスタンスは、位置色の配列として指定されます。
    /// </summary>
    /// <seealso cref="OpenTK.Graphics.OpenGL.Color()"/>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class ColorArray : ArrayData<float[,]>
    {
        /// <summary>
        /// ColorArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        public ColorArray()
            : base(OpenTK.Graphics.OpenGL.EnableCap.ColorArray)
        { }

        /// <summary>
        /// ColorArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="data">初期化する配列データ</param>
        /// <param name="stride">配列データのオフセット</param>
        public ColorArray(float[,] data, int stride)
            : base(OpenTK.Graphics.OpenGL.EnableCap.ColorArray, data, stride)
        { }

        /// <summary>
        /// ColorArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="buffer">初期化するバッファーオブジェクト</param>
        /// <param name="stride">配列データのオフセット</param>
        public ColorArray(BufferObject buffer, int stride)
            : base(OpenTK.Graphics.OpenGL.EnableCap.ColorArray, buffer, stride)
        { }

        /// <summary>
        /// Dataプロパティに格納されているfloat型の2次元配列を元に、OpenGLに対して、位置色配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。
        /// </exception>
        public override void SetPointer()
        {
            // As in NormalArray, the null check runs first, so a disabled color array with null
            // data throws.
            if (this.data == null)
                throw new InvalidOperationException("Dataプロパティがnullです。データが指定されていません。");

            // The color component count is the column count, so the array should be float[n,3] for
            // RGB or float[n,4] for RGBA.
            if (this.enabled)
                GL.ColorPointer<float>(this.data.GetLength(1), OpenTK.Graphics.OpenGL.ColorPointerType.Float, this.dataStride, this.data);
        }

        /// <summary>
        /// 指定した使用方法のヒントと、float型2次元配列の配列データを使用して、バッファオブジェクトを作成し、
        /// 作成したオブジェクトにデータを格納します。
        /// 格納されたデータは、BufferプロパティからBufferObjectクラスのインスタンスとして取得できます。
        /// </summary>
        /// <param name="data">格納するdouble型の2次元配列データ</param>
        /// <param name="usage">バッファオブジェクトの使用方法のヒント</param>
        /// <exception cref="InvalidOperationException">
        /// 指定するdataがnullです。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public override void CreateBufferObject(float[,] data, OpenTK.Graphics.OpenGL.BufferUsageHint usage)
        {
            if (data == null)
                throw new InvalidOperationException("Dataプロパティがnullです。バッファデータが指定されていません。");

            if (this.buffObj == null)
                this.buffObj = new BufferObject(BufferTarget.ArrayBuffer);
            this.buffObj.Bind();
            this.buffObj.Data<float>(data, usage);
        }

        /// <summary>
        /// 格納されているバッファーオブジェクトを元に、OpenGLに対して、位置色配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。または、まだ、バッファオブジェクトの作成を行っていません。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public override void SetBuffer()
        {
            if (!this.enabled) return;

            if (this.buffObj == null)
                throw new InvalidOperationException("バッファオブジェクトが作成されていません。");

            this.buffObj.Bind();
            // DataSize comes from the columns of the array last uploaded through
            // CreateBufferObject or Data, and must be 3 or 4 for a color array.
            GL.ColorPointer(this.buffObj.DataSize, OpenTK.Graphics.OpenGL.ColorPointerType.Float, this.dataStride, IntPtr.Zero);
        }
    }

    /// <summary>
    /// 頂点配列データのセカンダリ位置色にアクセスするためのOpenGLの配列データポインタクラスです。
    /// このクラスから生成されたされたインスタンスは、セカンダリ位置色の配列として指定されます。
    /// </summary>
    /// <seealso cref="OpenTK.Graphics.OpenGL.SecondaryColorPointer(在 OpenTK.Graphics.OpenGL.ColorPointerType,int,object[])"/>
    /// <note>
    /// 拡張機能が無い場合は、SecondaryColorPointerを使用することが出来ません。その場合は、アクセスの割当が行われません。
    /// </note>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class SecondaryColorArray : ArrayData<float[,]>
    {
        /// <summary>
        /// SecondaryColorArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        public SecondaryColorArray()
            : base(OpenTK.Graphics.OpenGL.EnableCap.SecondaryColorArray)
        { }

        /// <summary>
        /// SecondaryColorArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="data">初期化する配列データ</param>
        /// <param name="stride">配列データのオフセット</param>
        public SecondaryColorArray(float[,] data, int stride)
            : base(OpenTK.Graphics.OpenGL.EnableCap.SecondaryColorArray, data, stride)
        { }

        /// <summary>
        /// SecondaryColorArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="buffer">初期化するバッファーオブジェクト</param>
        /// <param name="stride">配列データのオフセット</param>
        public SecondaryColorArray(BufferObject buffer, int stride)
            : base(OpenTK.Graphics.OpenGL.EnableCap.SecondaryColorArray, buffer, stride)
        { }

        /// <summary>
        /// Dataプロパティに格納されているfloat型の2次元配列を元に、OpenGLに対して、セカンダリ位置色配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。
        /// </exception>
        public override void SetPointer()
        {
            // Same ordering as ColorArray: a null Data throws even when the array is disabled.
            if (this.data == null)
                throw new InvalidOperationException("Dataプロパティがnullです。データが指定されていません。");

            // The column count becomes the secondary color size, so it should match what OpenGL
            // accepts for secondary colors.
            if (this.enabled)
                GL.SecondaryColorPointer<float>(this.data.GetLength(1), OpenTK.Graphics.OpenGL.ColorPointerType.Float, this.dataStride, this.data);
        }

        /// <summary>
        /// 指定した使用方法のヒントと、double型の2次元配列の配列データを使用して、バッファオブジェクトを作成し、
        /// 作成したオブジェクトにデータを格納します。
        /// 格納されたデータは、BufferプロパティからBufferObjectクラスのインスタンスとして取得できます。
        /// </summary>
        /// <param name="data">格納するfloat型の2次元配列データ</param>
        /// <param name="usage">バッファオブジェクトの使用方法のヒント</param>
        /// <exception cref="InvalidOperationException">
        /// 指定するdataがnullです。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public override void CreateBufferObject(float[,] data, OpenTK.Graphics.OpenGL.BufferUsageHint usage)
        {
            if (data == null)
                throw new InvalidOperationException("Dataプロパティがnullです。バッファデータが指定されていません。");

            if (this.buffObj == null)
                this.buffObj = new BufferObject(BufferTarget.ArrayBuffer);
            this.buffObj.Bind();
            this.buffObj.Data<float>(data, usage);
        }

        /// <summary>
        /// 格納されているバッファーオブジェクトを元に、OpenGLに対して、セカンダリ位置色配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。または、まだ、バッファオブジェクトの作成を行っていません。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public override void SetBuffer()
        {
            if (!this.enabled) return;

            if (this.buffObj == null)
                throw new InvalidOperationException("バッファオブジェクトが作成されていません。");

            this.buffObj.Bind();
            // The secondary color pointer reads from offset zero of the bound buffer, with the
            // component count taken from DataSize.
            GL.SecondaryColorPointer(this.buffObj.DataSize, OpenTK.Graphics.OpenGL.ColorPointerType.Float, this.dataStride, IntPtr.Zero);
        }
    }

    /// <summary>
    /// (テクスチャ)頂点配列データにアクセスするためのOpenGLの配列データポインタクラスです。
    /// このクラスから生成されたされたインスタンスは、(テクスチャ)頂点座標の配列として指定されます。
    /// </summary>
    /// <seealso cref="OpenTK.Graphics.OpenGL.TexCoordPointer(在 OpenTK.Graphics.OpenGL.TexCoordPointerType,int,object[])"/>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TexCoordArray : ArrayData<float[,]>
    {
        /// <summary>
        /// TexCoordArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        public TexCoordArray()
            : base(OpenTK.Graphics.OpenGL.EnableCap.TextureCoordArray)
        { }

        /// <summary>
        /// TexCoordArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="data">初期化する配列データ</param>
        /// <param name="stride">配列データのオフセット</param>
        public TexCoordArray(float[,] data, int stride)
            : base(OpenTK.Graphics.OpenGL.EnableCap.TextureCoordArray, data, stride)
        { }

        /// <summary>
        /// TexCoordArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="buffer">初期化するバッファーオブジェクト</param>
        /// <param name="stride">配列データのオフセット</param>
        public TexCoordArray(BufferObject buffer, int stride)
            : base(OpenTK.Graphics.OpenGL.EnableCap.TextureCoordArray, buffer, stride)
        { }

        /// <summary>
        /// Dataプロパティに格納されているfloat型の2次元配列を元に、OpenGLに対して、(テクスチャ)頂点座標配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。
        /// </exception>
        public override void SetPointer()
        {
            // The null check precedes the Enabled check, so missing data throws even when
            // disabled.
            if (this.data == null)
                throw new InvalidOperationException("Dataプロパティがnullです。データが指定されていません。");

            if (this.enabled)
                GL.TexCoordPointer<float>(this.data.GetLength(1), OpenTK.Graphics.OpenGL.TexCoordPointerType.Float, this.dataStride, this.data);
        }

        /// <summary>
        /// 指定した使用方法のヒントと、double型の2次元配列の配列データを使用して、バッファオブジェクトを作成し、
        /// 作成したオブジェクトにデータを格納します。
        /// 格納されたデータは、BufferプロパティからBufferObjectクラスのインスタンスとして取得できます。
        /// </summary>
        /// <param name="data">格納するfloat型の2次元配列データ</param>
        /// <param name="usage">バッファオブジェクトの使用方法のヒント</param>
        /// <exception cref="InvalidOperationException">
        /// 指定するdataがnullです。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public override void CreateBufferObject(float[,] data, OpenTK.Graphics.OpenGL.BufferUsageHint usage)
        {
            if (data == null)
                throw new InvalidOperationException("Dataプロパティがnullです。バッファデータが指定されていません。");

            // As in the other subclasses, an existing buffer is reused and bound before the upload
            // so Data targets the right name.
            if (this.buffObj == null)
                this.buffObj = new BufferObject(BufferTarget.ArrayBuffer);
            this.buffObj.Bind();
            this.buffObj.Data<float>(data, usage);

            GL.BufferData<float>(BufferTarget.ArrayBuffer, (System.IntPtr)(sizeof(float) * data.Length), data, usage);
        }

        /// <summary>
        /// 格納されているバッファーオブジェクトを元に、OpenGLに対して、(テクスチャ)頂点座標配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。または、まだ、バッファオブジェクトの作成を行っていません。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public override void SetBuffer()
        {
            if (!this.enabled) return;

            if (this.buffObj == null)
                throw new InvalidOperationException("バッファオブジェクトが作成されていません。");

            this.buffObj.Bind();
            // Sets the texture-coordinate pointer for whichever client texture unit is currently
            // active; MultiTexCoordArray overrides this to select its own unit first.
            GL.TexCoordPointer(this.buffObj.DataSize, OpenTK.Graphics.OpenGL.TexCoordPointerType.Float, this.dataStride, IntPtr.Zero);
        }
    }

    /// <summary>
    /// マルチテクスチャを利用したときの(テクスチャ)頂点配列データにアクセスするためのOpenGLの配列データポインタクラスです。
    /// このクラスから生成されたされたインスタンスは、(マルチテクスチャで扱う)(テクスチャ)頂点座標の配列として指定されます。
    /// </summary>
    /// <seealso cref="OpenTK.Graphics.OpenGL.TexCoordPointer(在 OpenTK.Graphics.OpenGL.TexCoordPointerType,int,object[])"/>
    /// <seealso cref="OpenTK.Graphics.OpenGL.MultiTexCoord1f(int,float)"/>
    /// <seealso cref="OpenTK.Graphics.OpenGL.MultiTexCoord2f(int,float,float)"/>
    /// <seealso cref="OpenTK.Graphics.OpenGL.MultiTexCoord3f(int,float,float,float)"/>
    /// <seealso cref="OpenTK.Graphics.OpenGL.MultiTexCoord4f(int,float,float,float,float)"/>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class MultiTexCoordArray : TexCoordArray
    {
        /// <summary>
        /// Defaults to the first texture unit, so an instance behaves like a plain TexCoordArray
        /// until TextureUnit is changed.
        /// </summary>
        private OpenTK.Graphics.OpenGL.TextureUnit textureUnit = OpenTK.Graphics.OpenGL.TextureUnit.Texture0;

        /// <summary>
        /// MultiTexCoordArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        public MultiTexCoordArray()
            : base()
        { }

        /// <summary>
        /// MultiTexCoordArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="data">初期化する配列データ</param>
        /// <param name="stride">配列データのオフセット</param>
        public MultiTexCoordArray(float[,] data, int stride)
            : base(data, stride)
        { }

        /// <summary>
        /// MultiTexCoordArray クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="buffer">初期化するバッファーオブジェクト</param>
        /// <param name="stride">配列データのオフセット</param>
        public MultiTexCoordArray(BufferObject buffer, int stride)
            : base(buffer, stride)
        { }

        /// <summary>
        /// マルチテクスチャの現在のユニットを選択するための enum 型の値を取得または設定します。
        /// </summary>
        public OpenTK.Graphics.OpenGL.TextureUnit TextureUnit
        {
            get { return this.textureUnit; }
            set { this.textureUnit = value; }
        }

        /// <summary>
        /// Dataプロパティに格納されているfloat型の2次元配列を元に、OpenGLに対して、(テクスチャ)頂点座標配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。
        /// </exception>
        public override void SetPointer()
        {
            // Enabled is checked first here, unlike in TexCoordArray, so a disabled multitexture
            // array with null data does not throw.
            if (!this.enabled) return;
            if (this.data == null)
                throw new InvalidOperationException("Dataプロパティがnullです。データが指定されていません。");

            // Selecting the client unit must come before TexCoordPointer, because the
            // texture-coordinate array state belongs to the client-active unit.
            GL.ClientActiveTexture(this.textureUnit);
            GL.TexCoordPointer<float>(this.data.GetLength(1), OpenTK.Graphics.OpenGL.TexCoordPointerType.Float, this.dataStride, this.data);
        }

        /// <summary>
        /// 格納されているバッファーオブジェクトを元に、OpenGLに対して、(テクスチャ)頂点座標配列の配置を行います。
        /// </summary>
        /// <exception cref="InvalidOperationException">
        /// Dataメソッドにnullが設定されています。または、まだ、バッファオブジェクトの作成を行っていません。
        /// </exception>
        /// <exception cref="GLException">
        /// OpenGLの関数の呼び出し時にエラーが発生しています。
        /// </exception>
        public override void SetBuffer()
        {
            // The buffer variant follows the same ordering rule: choose the unit, bind the buffer,
            // then set the pointer.
            if (!this.enabled) return;

            if (this.buffObj == null)
                throw new InvalidOperationException("バッファオブジェクトが作成されていません。");

            // The client unit is chosen before the bind; the ArrayBuffer binding is shared by all
            // units, so only the pointer call depends on this selection.
            GL.ClientActiveTexture(this.textureUnit);
            this.buffObj.Bind();
            // Offset zero into the bound buffer, with DataSize giving the number of texture
            // coordinates per vertex, for example 2 for a float[n,2] upload.
            GL.TexCoordPointer(this.buffObj.DataSize, OpenTK.Graphics.OpenGL.TexCoordPointerType.Float, this.dataStride, IntPtr.Zero);
        }
    }
}
