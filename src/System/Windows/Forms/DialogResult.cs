namespace System.Windows.Forms
{
	/// <summary>
	/// Stands in for the System.Windows.Forms dialog result on the Mac.
	/// </summary>
	public enum DialogResult
	{
		OK = 1,
		Cancel = 2
	}
}
