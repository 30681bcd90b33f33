namespace SELDAZO.WM.GSensor
{
	public delegate void VectorChangedHandler(IGSensor sender, GVector vector);

	/// <summary>
	/// An acceleration sensor that reports readings which differ from the one before by more
	/// than Offset.
	/// </summary>
	public interface IGSensor
	{
		/// <summary>Milliseconds between two readings.</summary>
		int ReadingInterval { get; set; }

		/// <summary>The least change between two readings, in m/s², that is reported.</summary>
		int Offset { get; set; }

		event VectorChangedHandler VectorChanged;
	}
}
