/*
 * Wraps three kernel32 calls for symbolic links. GetTarget opens the path, which follows the link
 * to its target, then asks the handle for its final path. Create makes a new file link and raises
 * a Win32Exception on failure.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;

namespace HyperVFileMgr
{
	/// <summary>
	/// Creates symbolic links and finds where they point, through kernel32.
	/// </summary>
	internal static class SymbolicLink
	{
		private const uint OPEN_EXISTING = 3;
		private const uint FILE_FLAG_BACKUP_SEMANTICS = 0x02000000;
		private static readonly IntPtr INVALID_HANDLE_VALUE = new IntPtr(-1);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern IntPtr CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, IntPtr lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, IntPtr hTemplateFile);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		private static extern uint GetFinalPathNameByHandle(IntPtr hFile, StringBuilder lpszFilePath, uint cchFilePath, uint dwFlags);

		[DllImport("kernel32.dll", SetLastError = true)]
		private static extern bool CloseHandle(IntPtr hObject);

		[DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
		[return: MarshalAs(UnmanagedType.I1)]
		private static extern bool CreateSymbolicLink(string lpSymlinkFileName, string lpTargetFileName, uint dwFlags);

		/// <summary>
		/// The file the link resolves to, or null when its target is missing.
		/// </summary>
		public static string GetTarget(string link)
		{
			// Access 0 queries the file without reading it, and share mode 7 lets others read,
			// write or delete it meanwhile. Backup semantics also lets directories open. Any open
			// failure, such as a missing target, returns null.
			IntPtr handle = CreateFile(link, 0, 7, IntPtr.Zero, OPEN_EXISTING, FILE_FLAG_BACKUP_SEMANTICS, IntPtr.Zero);
			if (handle == INVALID_HANDLE_VALUE)
			{
				return null;
			}
			try
			{
				// A first call with no buffer returns the size needed.
				StringBuilder path = new StringBuilder((int)GetFinalPathNameByHandle(handle, null, 0, 0));
				if (GetFinalPathNameByHandle(handle, path, (uint)path.Capacity, 0) == 0)
				{
					throw new Win32Exception(Marshal.GetLastWin32Error());
				}
				string target = path.ToString();
				// Drops the long-path prefix, so \\?\C:\vms\a.xml comes back as C:\vms\a.xml.
				return target.StartsWith(@"\\?\") ? target.Substring(4) : target;
			}
			finally
			{
				CloseHandle(handle);
			}
		}

		public static void Create(string link, string target)
		{
			// Flags 0 make a link to a file, not to a directory.
			if (!CreateSymbolicLink(link, target, 0))
			{
				throw new Win32Exception(Marshal.GetLastWin32Error());
			}
		}
	}
}
