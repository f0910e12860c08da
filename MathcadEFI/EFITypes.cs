// The native types of the EFI interface (mcadincl.h), named as the C++/CLI port names them.

namespace MathcadEFI
{
	/// <summary>
	/// Used only through pointers, as an opaque module handle; NumericEvaluation matches a function
	/// to its error table by comparing these pointers.
	/// </summary>
	public struct HINSTANCE__
	{
	}
	public struct tagCOMPLEXSCALAR
	{
		public double real, imag;
	}
	public unsafe struct tagFUNCTIONINFO
	{
		public sbyte* lpstrName, lpstrParameters, lpstrDescription;
		public void* lpfnMyCFunction;
		public int returnType;
		public uint nArgs;
		/// <summary>
		/// Room for ten argument types, matching the ten argument pointers a user function
		/// receives.
		/// </summary>
		public fixed int argType[10];
	}
	public unsafe class FunctionInfo
	{
		public HINSTANCE__* hinst;
		public tagFUNCTIONINFO info;
		public FunctionInfo(HINSTANCE__* hinst, tagFUNCTIONINFO* info)
		{
			this.hinst = hinst;
			// Copies the struct, but its string and function pointers still point into the
			// library.
			this.info = *info;
		}
	}
	public unsafe class ErrorMessageTableInfo
	{
		public HINSTANCE__* hinst;
		public string[] messages;
		public ErrorMessageTableInfo(HINSTANCE__* hinst, uint number, sbyte** message)
		{
			this.hinst = hinst;
			messages = new string[number];
			for (int i = 0; i < number; i++)
				messages[i] = new string(message[i]);
		}
	}
}
