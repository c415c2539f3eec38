using System;

namespace PPJoy
{
	/// <summary>
	/// Represents the mapping of a button to a PPJoy virtual joystick.
	/// </summary>
	/// <remarks>
	///	<para>
	/// This object encapsulates all the settings for a button on a virtual joystick.
	/// </para>
	/// </remarks>
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public class Mapping
	{
        /// <summary>
        /// The parameterless constructor leaves ControlNumber at 0.
        /// </summary>
        public Mapping(int controlNumber)
		{
			m_controlNumber = controlNumber;
		}

		public Mapping()
		{
		}

		/// <summary>
		/// For axes, bits 0-3 hold the pair index and bits 4-5 the qualifier. For example, 0x23
		/// means qualifier 2 and pair index 3.
		/// </summary>
		internal int m_controlNumber;
		/// <summary>
		/// Gets or sets the index of the button or axis that this represents.
		/// </summary>
		/// <remarks>
		///	<para>
		/// This encodes the index of the button or axis that this mapping represents.
		/// <br/><br/>For buttons (and POVs) this specifies the index of the button or POV.
		/// <br/><br/>For axes this is encoded into six bits as follows:
		/// <br/><br/>bits 0-3 are the pair indexes.
		/// <br/>bits 4-5 are the pair qualifiers.
		/// </para>
		/// </remarks>
		/// <value>
		///	<para>
		/// An integer encoding the button/POV/axis index.
		/// </para>
		/// </value>
		/// <exception>
		/// No exception.
		/// </exception>
		public int ControlNumber
		{
			get { return m_controlNumber;}
			set { m_controlNumber = value; }
		}

	}



	/// <summary>
	/// An axis mapping reports AxisTypes.Unknown and both data sources as None until they are set.
	/// </summary>
	[Serializable]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
	public sealed class AxisMapping:Mapping
	{
		public AxisMapping()
		{
		}

		public AxisMapping(int controlNumber):base(controlNumber)
		{
		}

		AxisDataSources _minDataSource = AxisDataSources.None;
		AxisDataSources _maxDataSource = AxisDataSources.None;
		AxisTypes _axisType = AxisTypes.Unknown;

		public AxisTypes AxisType
		{
			get {return _axisType;}
			set {_axisType = value;}
		}

		public AxisDataSources MinDataSource
		{
			get {return _minDataSource;}
			set {_minDataSource = value;}
		}

		public AxisDataSources MaxDataSource
		{
			get {return _maxDataSource;}
			set {_maxDataSource = value;}
		}
	}
}
