// Stands in for SMath Studio's plugin types: only the members that mcadefi calls.
using System;

namespace SMath.Manager
{
	public enum TermType { Operand, Function }
	public record Term(string Text, TermType Type, int ChildCount);
	public record TermInfo(string Text, int ChildCount);
	public record AssemblyInfo(string Title, Version Version, Guid Guid);
	public interface IPlugin : IDisposable { AssemblyInfo[] Dependences { get; } void Initialize(); }
	public interface IPluginHandleEvaluation : IPlugin { TermInfo[] TermsHandled { get; } }
}
namespace SMath.Math
{
	public class Store;
	public interface IPluginLowLevelEvaluation { bool ExpressionEvaluation(Manager.Term root, Manager.Term[][] args, ref Store context, ref Manager.Term[] result); }
}
namespace SMath.Math.Numeric
{
	public record TNumber(double Re, double Im) { public override string ToString() => Im == 0 ? $"{Re}" : $"{Re}{(Im < 0 ? "-" : "+")}{System.Math.Abs(Im)}i"; }
	public interface IPluginMathNumericEvaluation { bool NumericEvaluation(Manager.Term value, TNumber[] args, ref TNumber result); }
}
