using System;
using System.Xml.Serialization;

namespace Lanrarex.Ixvario.PDBServer.BusinessEntities {
	/// <summary>
	/// Turns a local path on a mapped drive into its network share path through the mpr.dll
	/// WNetGetUniversalName call, asking for info level 1.
	/// </summary>
	public class PathConversions {
		protected const int NO_ERROR = 0;
		protected const int ERROR_MORE_DATA = 234;
		protected const int ERROR_NOT_CONNECTED = 2250;
		protected const int UNIVERSAL_NAME_INFO_LEVEL = 1;

		[System.Runtime.InteropServices.DllImport( "mpr.dll", EntryPoint = "WNetGetUniversalName", CharSet = System.Runtime.InteropServices.CharSet.Auto )]
		private static extern int WNetGetUniversalName( string lpLocalPath, int dwInfoLevel,
						ref UNIVERSAL_NAME_INFO lpBuffer, ref int lpBufferSize );

		[System.Runtime.InteropServices.DllImport( "mpr", EntryPoint = "WNetGetUniversalName", CharSet = System.Runtime.InteropServices.CharSet.Auto )]
		protected static extern int WNetGetUniversalName( string lpLocalPath, int dwInfoLevel,
						IntPtr lpBuffer, ref int lpBufferSize );

		[System.Runtime.InteropServices.StructLayout( System.Runtime.InteropServices.LayoutKind.Sequential, CharSet = System.Runtime.InteropServices.CharSet.Auto )]
		private struct UNIVERSAL_NAME_INFO {
			[System.Runtime.InteropServices.MarshalAs( System.Runtime.InteropServices.UnmanagedType.LPTStr )]
			public string lpUniversalName;
		}

		public static string GetUNCPath( string mappedDrive ) {
			UNIVERSAL_NAME_INFO lpBuffer = default( UNIVERSAL_NAME_INFO );	// Initialisering til den defaulte værdi af typen
			int bufferSize = System.Runtime.InteropServices.Marshal.SizeOf( lpBuffer );

			// Unicode version - Call the function to retrieve the UNC path for mapped drive.
			int result = WNetGetUniversalName( mappedDrive, UNIVERSAL_NAME_INFO_LEVEL, ref lpBuffer, ref bufferSize );
			// The first call passes a buffer the size of the managed struct only, so a real path
			// usually comes back as ERROR_MORE_DATA with bufferSize set to the size needed; the
			// second call then uses raw memory of that size.
			if ( ERROR_MORE_DATA == result ) {
				// Allocate the memory.
				IntPtr tmp = System.Runtime.InteropServices.Marshal.AllocHGlobal( bufferSize );

				try {
					// Unicode version - Call the function to retrieve the UNC path for mapped drive.
					result = WNetGetUniversalName( mappedDrive, UNIVERSAL_NAME_INFO_LEVEL, tmp, ref bufferSize );
					if ( NO_ERROR == result ) {
						// The marshaller copies the string out of the unmanaged buffer here, which
						// is why the buffer can be freed straight after in the finally block.
						lpBuffer =
							(UNIVERSAL_NAME_INFO) ( System.Runtime.InteropServices.Marshal.PtrToStructure( tmp, typeof( UNIVERSAL_NAME_INFO ) ) );
					}
				}
				finally {
					// Free the buffer.
					System.Runtime.InteropServices.Marshal.FreeHGlobal( tmp );
				}
			}

			switch ( result ) {
				case NO_ERROR:
					///Call to WnetGetUniversalName succeeded to get UNC path.
					return lpBuffer.lpUniversalName;
				// A drive that is not connected and any other failure both give an empty string,
				// so callers cannot tell failure apart from an empty result.
				case ERROR_NOT_CONNECTED:
					///Mapped drive is not connected.
					Console.WriteLine( "Share is not connected" );
					return string.Empty;
				default:
					///Call failed to return UNC Path or mapped drive.
					return string.Empty;
			}
		}
	}
}
