// Stands in for SMath Studio: SMath <plugin.dll> [function number...]
using System;
using System.Linq;
using System.Reflection;
using SMath.Manager;
using SMath.Math.Numeric;

var assembly = Assembly.LoadFrom(args[0]);
var plugin = (IPluginHandleEvaluation)Activator.CreateInstance(assembly.GetTypes().First(type => typeof(IPlugin).IsAssignableFrom(type)));
plugin.Initialize();
if (args.Length == 1)
	foreach (var term in plugin.TermsHandled)
		Console.WriteLine($"{term.Text}/{term.ChildCount}");
else
{
	var numbers = args.Skip(2).Select(number => new TNumber(double.Parse(number), 0)).ToArray();
	var result = new TNumber(0, 0);
	try
	{
		bool handled = ((IPluginMathNumericEvaluation)plugin).NumericEvaluation(new Term(args[1], TermType.Function, numbers.Length), numbers, ref result);
		Console.WriteLine(handled ? $"{result}" : $"{args[1]} is not defined");
	}
	catch (Exception error)
	{
		Console.WriteLine(error.Message);
	}
}
plugin.Dispose();
