namespace Alnevio.Platform.Resources
{
	/// <summary>
	/// Provides access to an embedded icon within a file other than an .ico or .icl file -
	/// that is, an icon embedded in a .exe file.
	/// </summary>
	public struct EmbeddedIconInfo
	{
		/// <summary>
		/// The filename containing the icon
		/// </summary>
		/// <remarks>
		/// Could be a exe, ico, dll or other type.
		/// </remarks>
		public string FileName;
		/// <summary>
		/// The index of the icon
		/// </summary>
		public int IconIndex;
	}
}
