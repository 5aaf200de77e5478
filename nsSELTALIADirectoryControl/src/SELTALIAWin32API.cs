/*
 * Wraps three netapi32 queries: this machine's workgroup, the computers of a workgroup and the
 * shares of one computer. Each call lets the API allocate the result buffer, copies strings out of
 * it with Marshal, and frees it with NetApiBufferFree in a finally block, so the buffer is
 * released whether the call fails or reading throws. Entries of the list calls sit back to back,
 * so entry i is read at the buffer start plus i times the structure size.
 */
using System;
using System.Runtime.InteropServices;

namespace nsSELTALIAWin32API {
	// Windows ネットワーク API ( netapi32 )
	public class SELTALIAWin32API {

		private const int NERR_Success = 0;
		/// <summary>
		/// A preferred length of -1 lets the API size the buffer to hold every entry in one call.
		/// </summary>
		private const int MAX_PREFERRED_LENGTH = -1;
		private const uint SV_TYPE_ALL = 0xFFFFFFFF;

		/// <summary>
		/// Sequential layout matches the C structures; the IntPtr members point at Unicode strings
		/// inside the same API buffer, so they must be read before the buffer is freed.
		/// </summary>
		[StructLayout(LayoutKind.Sequential)]
		private struct WKSTA_INFO_100 {
			public int wki100_platform_id;
			public IntPtr wki100_computername;
			public IntPtr wki100_langroup;
			public int wki100_ver_major;
			public int wki100_ver_minor;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct SERVER_INFO_100 {
			public int sv100_platform_id;
			public IntPtr sv100_name;
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct SHARE_INFO_1 {
			public IntPtr shi1_netname;
			public int shi1_type;
			public IntPtr shi1_remark;
		}

		[DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
		private static extern int NetWkstaGetInfo( string servername, int level, out IntPtr bufptr );

		[DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
		private static extern int NetServerEnum( string servername, int level, out IntPtr bufptr, int prefmaxlen,
			out int entriesread, out int totalentries, uint servertype, string domain, IntPtr resume_handle );

		[DllImport("netapi32.dll", CharSet = CharSet.Unicode)]
		private static extern int NetShareEnum( string servername, int level, out IntPtr bufptr, int prefmaxlen,
			out int entriesread, out int totalentries, IntPtr resume_handle );

		[DllImport("netapi32.dll")]
		private static extern int NetApiBufferFree( IntPtr buffer );

		// ワークグループ名の取得 ( 取得できない時は "" )
		public static string GetWorkgroupName() {
			string szReturn = "";
			IntPtr pBuffer = IntPtr.Zero;
			try {
				// A null server name queries the local machine; level 100 selects the
				// WKSTA_INFO_100 layout.
				if ( NetWkstaGetInfo( null, 100, out pBuffer ) == NERR_Success ) {
					WKSTA_INFO_100 wkInfo = (WKSTA_INFO_100)Marshal.PtrToStructure( pBuffer, typeof(WKSTA_INFO_100) );
					szReturn = Marshal.PtrToStringUni( wkInfo.wki100_langroup );
				}
			} finally {
				if ( pBuffer != IntPtr.Zero ) {
					NetApiBufferFree( pBuffer );
				}
			}
			return szReturn;
		}

		// ワークグループのコンピュータ名一覧の取得 ( nMaxCount 件まで、nMaxCount には取得件数を返す )
		public static bool GetNetServerName( string szWorkgroup, ref int nMaxCount, ref string[] aszServer ) {
			IntPtr pBuffer = IntPtr.Zero;
			int nRead, nTotal;
			try {
				// An empty or null workgroup is passed as null, which asks for the primary domain.
				if ( NetServerEnum( null, 100, out pBuffer, MAX_PREFERRED_LENGTH, out nRead, out nTotal, SV_TYPE_ALL,
					( szWorkgroup != null && szWorkgroup.Length > 0 ) ? szWorkgroup : null, IntPtr.Zero ) != NERR_Success ) {
					// On failure the array and nMaxCount keep the caller's values; GetNetShareName
					// likewise leaves its array as it was.
					return false;
				}
				// The result is capped at the caller's limit: 5 entries read with nMaxCount 3
				// gives an array of 3 and nMaxCount 3, while 2 entries with nMaxCount 10 gives 2.
				int nCount = Math.Min( nRead, nMaxCount );
				int nSize = Marshal.SizeOf( typeof(SERVER_INFO_100) );
				aszServer = new string[nCount];
				for ( int i = 0; i < nCount; i++ ) {
					SERVER_INFO_100 svInfo = (SERVER_INFO_100)Marshal.PtrToStructure( new IntPtr( pBuffer.ToInt64() + i * nSize ), typeof(SERVER_INFO_100) );
					aszServer[i] = Marshal.PtrToStringUni( svInfo.sv100_name );
				}
				nMaxCount = nCount;
				return true;
			} finally {
				if ( pBuffer != IntPtr.Zero ) {
					NetApiBufferFree( pBuffer );
				}
			}
		}

		// コンピュータの共有名一覧の取得 ( bHidden が false の時は "$" で終わる隠し共有を除く )
		public static bool GetNetShareName( string szServer, bool bHidden, ref string[] aszShare ) {
			IntPtr pBuffer = IntPtr.Zero;
			int nRead, nTotal;
			try {
				if ( NetShareEnum( szServer, 1, out pBuffer, MAX_PREFERRED_LENGTH, out nRead, out nTotal, IntPtr.Zero ) != NERR_Success ) {
					return false;
				}
				int nSize = Marshal.SizeOf( typeof(SHARE_INFO_1) );
				System.Collections.Generic.List<string> lstShare = new System.Collections.Generic.List<string>();
				for ( int i = 0; i < nRead; i++ ) {
					SHARE_INFO_1 shInfo = (SHARE_INFO_1)Marshal.PtrToStructure( new IntPtr( pBuffer.ToInt64() + i * nSize ), typeof(SHARE_INFO_1) );
					string szShare = Marshal.PtrToStringUni( shInfo.shi1_netname );
					// Hidden shares end in $, so with bHidden false a list of docs and admin$
					// yields only docs.
					if ( bHidden || !szShare.EndsWith( "$" ) ) {
						lstShare.Add( szShare );
					}
				}
				aszShare = lstShare.ToArray();
				return true;
			} finally {
				if ( pBuffer != IntPtr.Zero ) {
					NetApiBufferFree( pBuffer );
				}
			}
		}
	}
}
