using System;
using System.Linq;
using NameFunction;

// Calls the TFunc method named by the first argument with the other arguments and prints its result.
class Program
{
    static void Main(string[] args)
    {
        var method = typeof(TFunc).GetMethod(args[0]);
        var values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i + 1], p.ParameterType)).ToArray();
        Console.WriteLine(method.Invoke(new TFunc(), values));
    }
}
