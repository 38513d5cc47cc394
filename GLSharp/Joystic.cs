/*
 * Holds a snapshot of one joystick's axes, buttons and point-of-view value, and wraps it as event
 * arguments. A JoysticState can be filled from raw JoyInfoEx readings scaled against the device's
 * JoyCaps ranges. It can also be filled from explicit values or copied from another state.
 * JoysticEventArgs either builds a new state through the matching JoysticState constructor or
 * keeps a reference to a state passed in.
 */
namespace GLSharp
{
	using System;
	using System.Runtime.InteropServices;
	using System.Windows.Forms;

	/// <summary>
	/// ジョイスティックの状態を表すクラス。
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class JoysticState : ICloneable
	{
		/// <summary>
		/// Axis values as scaled by SetValues; each stays 0 on a new instance until a reading
		/// arrives whose maximum for that axis is nonzero.
		/// </summary>
		private float xPos;
		private float yPos;
		private float zPos;
		private float rPos;
		private float uPos;
		private float vPos;

		private JoysticButton buttons;

		private int numPressedButtons;
		/// <summary>
		/// Set only by the constructors and SetValues overload that take it; the other SetValues
		/// overloads leave it unchanged.
		/// </summary>
		private JoysticButton changedButton;
		private float pov;

		private uint id;

		#region Properties

		public float XPos
		{
			get{return xPos;}
      
			set{xPos = value;}
		}

		public float YPos
		{
			get{return yPos;}
      
			set{yPos = value;}
		}

		public float ZPos
		{
			get{return zPos;}
      
			set{zPos = value;}
		}

		public float RPos
		{
			get{return rPos;}
      
			set{rPos = value;}
		}

		public float UPos
		{
			get{return uPos;}
      
			set{uPos = value;}
		}

		public float VPos
		{
			get{return vPos;}
      
			set{vPos = value;}
		}

		public JoysticButton Buttons
		{
			get{return buttons;}
      
			set{buttons = value;}
		}

		public int NumPressedButtons
		{
			get{return numPressedButtons;}
      
			set{numPressedButtons = value;}
		}

		public JoysticButton ChangedButton
		{
			get{return changedButton;}
      
			set{changedButton = value;}
		}

		public float POV
		{
			get{return pov;}
      
			set{pov = value;}
		}

		/// <summary> ジョイスティックのＩＤ </summary>
		public uint ID
		{
			get{return id;}
			set{id = value;}
		}
		
		#endregion

		#region Constructors and Destructor


		/// <summary>
		/// Fills every field from the reading except changedButton, which keeps its default.
		/// </summary>
		public JoysticState(uint joysticID, ref JoyInfoEx info, ref JoyCaps caps)
		{

			SetValues(joysticID, ref info, ref caps);
		}

		public JoysticState(uint joysticID, ref JoyInfoEx info, ref JoyCaps caps, JoysticButton changedButton)
		{
			SetValues(joysticID, ref info, ref caps, changedButton);
		}

		/// <summary>
		/// テストのための、値をそのまま代入。
		/// </summary>
		public JoysticState(uint joysticID,
			float x, float y,float z,float r,float u,float v,
			JoysticButton buttons, int numPressedButtons, JoysticButton changedButton,
			float pov)
		{

			this.id = joysticID;
			this.xPos = x;
			this.yPos = y;
			this.zPos = z;
			this.rPos = r;
			this.uPos = u;
			this.vPos = v;

			this.buttons = buttons;
			this.numPressedButtons = numPressedButtons;
			this.changedButton = changedButton;

			this.pov = pov;
		}

		/// <summary>
		/// Leaves every field at its default, for callers that fill the state later through
		/// SetValues.
		/// </summary>
		public JoysticState()
		{
		}

		#endregion

		#region Methods

		#region Public

		public void SetValues(uint joysticID, ref JoyInfoEx info, ref JoyCaps caps)
		{
			id = joysticID;
			// An axis whose reported maximum is zero is skipped, which avoids a division by zero
			// and keeps that axis's previous value.
			if(caps.xMax != 0)
				xPos = (info.xPos - caps.xMin - caps.xMax) / (float)caps.xMax;
      
			if(caps.yMax != 0)
				yPos = (info.yPos - caps.yMin - caps.yMax) / (float)caps.yMax;
      
			if(caps.zMax != 0)
				zPos = (info.zPos - caps.zMin - caps.zMax) / (float)caps.zMax;
      
			if(caps.rMax != 0)
				rPos = (info.rPos - caps.rMin - caps.rMax) / (float)caps.rMax;
      
			if(caps.uMax != 0)
				uPos = (info.uPos - caps.uMin - caps.uMax) / (float)caps.uMax;
			
			if(caps.vMax != 0)
				vPos = (info.vPos - caps.vMin - caps.vMax) / (float)caps.vMax;

			// Buttons, pressed count and POV are copied from the reading without scaling.
			buttons = info.buttons;
			numPressedButtons = info.buttonNumber;
      
			pov = info.pov;
		}

		public void SetValues(uint joysticID, ref JoyInfoEx info, ref JoyCaps caps, JoysticButton changedButton)
		{
			// Runs the plain overload first, then records changedButton, the one field that
			// overload does not touch.
			SetValues(joysticID, ref info, ref caps);
			this.changedButton = changedButton;
		}

		public void SetValues(JoysticState state)
		{
			// Copies every field except changedButton, so this instance keeps its own changed
			// button.
			id = state.id;
			xPos = state.xPos;
			yPos = state.yPos;
			zPos = state.zPos;
			rPos = state.rPos;
			uPos = state.uPos;
			vPos = state.vPos;

			buttons = state.buttons;
			numPressedButtons = state.numPressedButtons;
      
			pov = state.pov;
		}

		#endregion

		#region From Interface ICloneable 

		public object Clone()
		{
			// Gives a field-by-field copy that later SetValues calls on this instance do not
			// alter, so callers can keep a snapshot.
			return MemberwiseClone();
		}


		#endregion

		#endregion
	}

	/// <summary>
	/// ジョイスティックのイベント時に渡される、ジョイスティックの状態の引数クラス。
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public class JoysticEventArgs : EventArgs
	{
		private JoysticState state;


		#region Properties

		public JoysticState State
		{
			get{return state;}
		}
		#endregion

		#region Constructors and Destructor

		public JoysticEventArgs(JoysticState state)
		{
			// Stores the given reference, not a copy, so later changes to that state are visible
			// through State.
			this.state = state;
		}

		public JoysticEventArgs(uint joysticID, ref JoyInfoEx info, ref JoyCaps caps)
		{
			state = new JoysticState(joysticID, ref info, ref caps);
		}

		public JoysticEventArgs(uint joysticID, ref JoyInfoEx info, ref JoyCaps caps, JoysticButton changedButton)
		{

			state = new JoysticState(joysticID, ref info, ref caps, changedButton);
		}

		/// <summary>
		/// テストのための、値をそのまま代入。
		/// </summary>
		public JoysticEventArgs(uint joysticID,
			float x, float y,float z,float r,float u,float v,
			JoysticButton buttons, int numPressedButtons, JoysticButton changedButton,
			float pov)
		{

			state = new JoysticState(joysticID, x, y,z, r, u, v,buttons, numPressedButtons, changedButton, pov);
		}

		public JoysticEventArgs()
		{
			// Creates a zeroed state so that State is not null after this constructor.
			state = new JoysticState();
		}
	
		#endregion

	}
}
