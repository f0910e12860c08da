/*
 * Exercises mcadefi.Plugin against a sample library. One static plugin, initialized once by the
 * static constructor, is shared by every test. The tests expect it to register only div with two
 * arguments, to divide complex numbers, and to raise the library's own message on division by
 * zero.
 */
using System;
using SMath.Manager;
using SMath.Math;
using SMath.Math.Numeric;
using Xunit;

public class PluginTests
{
	static readonly mcadefi.Plugin plugin = new();

	static PluginTests() => ((IPlugin)plugin).Initialize();

	static bool Evaluate(string name, ref TNumber result, params TNumber[] args) =>
		((IPluginMathNumericEvaluation)plugin).NumericEvaluation(new Term(name, TermType.Function, args.Length), args, ref result);

	[Fact]
	public void InitializeRegistersTheSampleLibrarysFunctions() =>
		Assert.Equal([new TermInfo("div", 2)], ((IPluginHandleEvaluation)plugin).TermsHandled);

	[Fact]
	public void DivGivesTheComplexQuotientOrItsLibrarysErrorMessage()
	{
		var result = new TNumber(0, 0);
		Assert.True(Evaluate("div", ref result, new(2, 4), new(1, 1)));
		// (2+4i)/(1+i) = (2+4i)(1-i)/2 = (6+2i)/2 = 3+i.
		Assert.Equal(new TNumber(3, 1), result);
		Assert.Equal("division by zero", Assert.ThrowsAny<Exception>(() => Evaluate("div", ref result, new(1, 0), new(0, 0))).Message);
	}

	[Fact]
	public void OnlyARegisteredFunctionWithItsArgumentCountIsHandled()
	{
		var result = new TNumber(0, 0);
		// div is registered with two arguments, so a call with one is not handled.
		Assert.False(Evaluate("div", ref result, new TNumber(1, 0)));
		var context = new Store();
		Term[] terms = null;
		// A function term with two children is claimed; the operand term below is not.
		Assert.True(((IPluginLowLevelEvaluation)plugin).ExpressionEvaluation(new Term("div", TermType.Function, 2), [], ref context, ref terms));
		Assert.False(((IPluginLowLevelEvaluation)plugin).ExpressionEvaluation(new Term("div", TermType.Operand, 0), [], ref context, ref terms));
	}
}
