namespace PDA_Server
{
	/// <summary>
	/// What ShowPensOrSowsForm lists.
	/// </summary>
	public enum StaticObjectsType
	{
		staticObjectTypePen,
		staticObjectTypeSow
	}

	/// <summary>
	/// Which log ShowErrorOrProgressForm shows.
	/// </summary>
	public enum DataType
	{
		dataTypeError = 1,
		dataTypeProgress = 2
	}
}
