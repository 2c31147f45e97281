/*
 * Holds one static TraceSwitch named PdaTrace, whose level PdaServerInterface checks before
 * writing each error and verbose trace line.
 */
namespace PDA_Server
{
	/// <summary>
	/// Summary description for PdaTraceSwitch.
	/// </summary>
	public class PdaTraceSwitch
	{
    static  System.Diagnostics.TraceSwitch traceSwitch =
      new System.Diagnostics.TraceSwitch("PdaTrace", "Trace the PdaServer");	

    public PdaTraceSwitch()
		{
		}

    public static System.Diagnostics.TraceSwitch TraceSwitch
    {
      get
      {
        return traceSwitch;
      }
    }
	}
}
