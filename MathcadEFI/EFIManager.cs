// The rest of СEFIManager: it loads the EFI libraries, registers and evaluates their functions.
using System;
using System.IO;
using System.Runtime.InteropServices;
using SMath.Manager;
using SMath.Math.Numeric;

namespace MathcadEFI
{
	public partial class СEFIManager
	{
		unsafe delegate void* CreateUserFunctionHandler(HINSTANCE__* ptr, tagFUNCTIONINFO* info);
		unsafe delegate bool CreateUserErrorMessageTableHandler(HINSTANCE__* ptr, uint number, sbyte** message);
		unsafe delegate void MathcadFreeHandler(sbyte* p);
		delegate bool IsUserInterruptedHandler();
		unsafe delegate int DllEntryPointHandler(nint hinst, uint reason, void* reserved);
		unsafe delegate nint UserFunctionHandler(void* result, void* a1, void* a2, void* a3, void* a4, void* a5, void* a6, void* a7, void* a8, void* a9, void* a10);
		/// <summary>
		/// Static so the delegates stay reachable while native code may still call through the
		/// pointers made from them.
		/// </summary>
		static Delegate[] EntryPoints;
		[DllImport("mcaduser")]
		unsafe static extern void SetManager(void** entryPoints);

		public unsafe static void LoadLibraries()
		{
			EntryPoints = new Delegate[] { new CreateUserFunctionHandler(CreateUserFunction), new CreateUserErrorMessageTableHandler(CreateUserErrorMessageTable), new MathcadFreeHandler(MathcadFree), new IsUserInterruptedHandler(isUserInterrupted) };
			void** entryPoints = stackalloc void*[EntryPoints.Length];
			for (int i = 0; i < EntryPoints.Length; i++)
				entryPoints[i] = (void*)Marshal.GetFunctionPointerForDelegate(EntryPoints[i]);
			// Called before the loop below, so the callbacks are in place when each library's
			// DllEntryPoint runs.
			SetManager(entryPoints);
			string folder = Path.GetDirectoryName(LogFile);
			// Directory.GetFiles throws on a missing folder, so the folder is created first.
			Directory.CreateDirectory(folder);
			foreach (string file in Directory.GetFiles(folder, "*.so"))
			{
				// Nothing is caught here: a file that fails to load or lacks DllEntryPoint stops
				// the loading of the rest.
				nint hmodule = NativeLibrary.Load(file);
				Libraries.Add(hmodule);
				Marshal.GetDelegateForFunctionPointer<DllEntryPointHandler>(NativeLibrary.GetExport(hmodule, "DllEntryPoint"))(hmodule, 1, null);
				LogInfo(" loaded " + file);
			}
		}

		/// <summary>
		/// Accepts a function only when its return type and each argument type are 1. An accepted
		/// one goes into both lists at the same index and its info pointer is returned; a refused
		/// one gives null.
		/// </summary>
		public unsafe static void* CreateUserFunction(HINSTANCE__* ptr, tagFUNCTIONINFO* info)
		{
			bool scalar = info->returnType == 1; // COMPLEX_SCALAR
			for (int i = 0; i < info->nArgs; i++)
				scalar &= info->argType[i] == 1;
			if (!scalar)
			{
				LogInfo(" refused " + new string(info->lpstrName));
				return null;
			}
			InfoFuncN.Add(new FunctionInfo(ptr, info));
			TermInfoFuncN.Add(new TermInfo(new string(info->lpstrName), (int)info->nArgs));
			return info;
		}

		public unsafe static bool NumericEvaluation(int index, Term value, TNumber[] args, ref TNumber result)
		{
			FunctionInfo function = InfoFuncN[index];
			// Slot 0 receives the result and slots 1 to 10 hold the arguments, one per possible
			// argument type.
			tagCOMPLEXSCALAR* scalars = stackalloc tagCOMPLEXSCALAR[11];
			for (int i = 0; i < args.Length; i++)
			{
				scalars[i + 1].real = args[i].Re;
				scalars[i + 1].imag = args[i].Im;
			}
			UserFunctionHandler userFunction = Marshal.GetDelegateForFunctionPointer<UserFunctionHandler>((nint)function.info.lpfnMyCFunction);
			nint code = userFunction(scalars, scalars + 1, scalars + 2, scalars + 3, scalars + 4, scalars + 5, scalars + 6, scalars + 7, scalars + 8, scalars + 9, scalars + 10);
			// A nonzero code looks up the table of the same library: its low 16 bits minus one
			// index the messages, so code 1 gives messages[0].
			if (code != 0)
				throw new Exception(InfoErrorMessageTableN.Find(table => table.hinst == function.hinst).messages[(code & 0xFFFF) - 1]);
			result = new TNumber(scalars->real, scalars->imag);
			return true;
		}
	}
}
