using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using SMath.Manager;
using System.IO;

namespace MathcadEFI
{
	public partial class СEFIManager : IDisposable
	{
		public static string AssemblyPath
		{
			get
			{
				// CodeBase is a URI string, so it is parsed as a Uri and LocalPath turns it into
				// an ordinary file-system path.
				return new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath;
			}
		}
		public static string LogFile
		{ 
            get 
            {
                // The log sits in a "userefi" subfolder beside the assembly, and appending fails
                // if that folder does not exist.
                return Path.Combine(Path.GetDirectoryName(AssemblyPath),"userefi/efi.txt"); 
            } 
        }
		public СEFIManager()
		{
		}

		private void InitializeLogger()
		{
		}

		private void ReleaseUnmanagedResources()
		{
		}

		public static void LogInfo(string message)
		{
			// Each call appends one UTF-8 line of the form date, space, time, message; the message
			// follows the time with no separator.
			File.AppendAllText(LogFile, string.Format("{0} {1}{2}{3}", DateTime.Now.ToShortDateString(), DateTime.Now.ToLongTimeString(), message, Environment.NewLine), Encoding.UTF8);
		}
		public static List<TermInfo> TermInfoFuncN = new List<TermInfo>();
		public static List<FunctionInfo> InfoFuncN = new List<FunctionInfo>();
		public static List<ErrorMessageTableInfo> InfoErrorMessageTableN = new List<ErrorMessageTableInfo>();
		public static List<nint> Libraries = new List<nint>();
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool FreeLibraries() {
			try{
				// Any exception stops the loop, leaving later handles unfreed, and the method
				// still returns true. The list is not cleared.
				foreach (nint hmodule in Libraries) {
					if (hmodule != 0) {
						NativeLibrary.Free(hmodule);
					}
				}
			}catch{
                return true;
			}
            return true;
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public unsafe static bool CreateUserErrorMessageTable(HINSTANCE__* ptr, uint number, sbyte** message)
		{
			// Each call adds one entry holding the given pointers as they are, so the static list
			// only grows.
			InfoErrorMessageTableN.Add(new ErrorMessageTableInfo(ptr, number, message));
			return true;
		}

		public unsafe static void MathcadFree(sbyte* p)
		{
			// A null pointer is ignored. Any other pointer goes to NativeMemory.Free, so it must
			// come from NativeMemory allocation.
			if (p != null)
			  NativeMemory.Free(p);
		}
		
		[return: MarshalAs(UnmanagedType.U1)]
		public static bool isUserInterrupted() {
		    return false;
		}
		
		
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			// Dispose(true) runs first, then SuppressFinalize tells the runtime not to call this
			// object's finalizer.
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
	}
}
