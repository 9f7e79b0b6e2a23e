// Replacement for the commercial math parser, which can not be had here: the members the formula
// editor (013) calls. Parsing and arithmetic are NCalc's; this class registers the program's
// functions with it (names in any case, arguments in [] or ()), hands each function its arguments
// as lazily evaluated parameters, and reports a formula that does not parse, or names an unknown
// function or variable, as a ParserException.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using NCalc;
using NCalc.Exceptions;

namespace Bestcode.MathParser
{
    /// <summary>One argument of a function call, evaluated when asked for.</summary>
    public interface IParameter
    {
        IConvertible GetValue();
    }

    /// <summary>A function that formulas can call by the name it is created under.</summary>
    public interface IFunction
    {
        IConvertible Run(IParameter[] p);

        /// <summary>The number of arguments, or -1 for any number (Run checks them).</summary>
        int GetNumberOfParams();
    }

    /// <summary>A formula that can not be parsed or names what is not defined.</summary>
    public class ParserException : Exception
    {
        public ParserException(string message, Exception inner) : base(message, inner)
        {
        }
    }

    public class MathParser
    {
        private readonly Dictionary<string, IFunction> _functions = new Dictionary<string, IFunction>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The formula that Value evaluates.</summary>
        public string Expression { get; set; }

        public void CreateFunc(string name, IFunction function)
        {
            _functions[name] = function;
        }

        /// <summary>Evaluates Expression; a function's own exception passes through unchanged.</summary>
        public double Value
        {
            get
            {
                var expression = new Expression(Translate(Expression ?? ""), ExpressionOptions.IgnoreCaseAtBuiltInFunctions);
                expression.EvaluateFunction += OnFunction;
                try
                {
                    return Convert.ToDouble(expression.Evaluate(), CultureInfo.InvariantCulture);
                }
                catch (NCalcParserException e)
                {
                    throw new ParserException(Describe(e), e);
                }
                catch (NCalcFunctionNotFoundException e)
                {
                    throw new ParserException(e.Message, e);
                }
                catch (NCalcParameterNotDefinedException e)
                {
                    throw new ParserException(e.Message, e);
                }
            }
        }

        private void OnFunction(string name, NCalc.Handlers.FunctionEventArgs args)
        {
            var data = args.Parameters;
            var parameters = Enumerable.Range(0, data.Count).Select(i => (IParameter)new Parameter(() => data.Evaluate(i))).ToArray();
            if (_functions.TryGetValue(name, out IFunction function))
            {
                int count = function.GetNumberOfParams();
                if (count >= 0 && count != parameters.Length)
                    throw new ParserException(name + " takes " + count + " arguments", null);
                args.Result = function.Run(parameters);
                return;
            }
            // Built-in functions that NCalc lacks, or takes with two arguments only.
            Func<double[]> numbers = () => parameters.Select(p => p.GetValue().ToDouble(CultureInfo.InvariantCulture)).ToArray();
            switch (name.ToUpperInvariant())
            {
                case "SUM": args.Result = numbers().Sum(); break;
                case "MIN": args.Result = numbers().Min(); break;
                case "MAX": args.Result = numbers().Max(); break;
                case "SQUARE": double x = numbers().Single(); args.Result = x * x; break;
            }
        }

        private static string Describe(Exception e)
        {
            var text = new StringBuilder(e.Message);
            for (Exception inner = e.InnerException; inner != null; inner = inner.InnerException)
                text.Append(' ').Append(inner.Message);
            return text.ToString();
        }

        /// <summary>Square brackets of function calls become parentheses, ^ the power operator.</summary>
        private static string Translate(string formula)
        {
            var text = new StringBuilder(formula.Length);
            char quote = '\0';
            foreach (char c in formula)
            {
                if (quote != '\0')
                {
                    text.Append(c);
                    if (c == quote)
                        quote = '\0';
                }
                else if (c == '"' || c == '\'')
                {
                    text.Append(c);
                    quote = c;
                }
                else
                    text.Append(c == '[' ? "(" : c == ']' ? ")" : c == '^' ? "**" : c.ToString());
            }
            return text.ToString();
        }

        private sealed class Parameter : IParameter
        {
            private readonly Lazy<object> _value;

            public Parameter(Func<object> evaluate)
            {
                _value = new Lazy<object>(evaluate);
            }

            public IConvertible GetValue()
            {
                return (IConvertible)_value.Value;
            }
        }
    }
}
