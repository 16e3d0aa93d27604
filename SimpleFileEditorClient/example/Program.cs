using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Simple.FileEditor.Client;

namespace Simple.FileEditor.Client.Example
{
	/// <summary>
	/// Does a scripting host's part: creates FileClient and calls an iFileClient member by name, late bound
	/// as IDispatch does, with the command line's arguments converted to the member's parameter types.
	/// e.g. FileClientExample MergeFile "a.pdf;b.pdf" out.pdf false
	/// </summary>
	internal static class Program
	{
		private static int Main(string[] args)
		{
			MethodInfo[] members = typeof(iFileClient).GetMethods();
			if (args.Length == 0)
			{
				Console.WriteLine("Usage: FileClientExample <Member> [Arguments...]   (a string[] argument is a list separated by , or ;)");
				foreach (MethodInfo m in members)
					Console.WriteLine("  " + m.Name + " " + string.Join(" ", m.GetParameters().Select(p => p.IsOptional ? "[" + p.Name + "]" : p.Name)));
				return 1;
			}

			MethodInfo member = members.FirstOrDefault(m => string.Equals(m.Name, args[0], StringComparison.OrdinalIgnoreCase));
			if (member == null)
			{
				Console.WriteLine("iFileClient has no member " + args[0]);
				return 1;
			}

			ParameterInfo[] parameters = member.GetParameters();
			object[] values = new object[parameters.Length];
			for (int I = 0; I < parameters.Length; I++)
			{
				if (I + 1 < args.Length)
					values[I] = ToType(args[I + 1], parameters[I].ParameterType);
				else if (parameters[I].IsOptional)
					values[I] = parameters[I].DefaultValue;
				else
				{
					Console.WriteLine(member.Name + " needs " + parameters[I].Name);
					return 1;
				}
			}

			FileClient client = new FileClient();
			object result = typeof(iFileClient).InvokeMember(member.Name, BindingFlags.InvokeMethod, null, client, values);

			if (result is Array list)
				foreach (object item in list)
					Console.WriteLine(item);
			else if (member.ReturnType != typeof(void))
				Console.WriteLine(result);
			Console.WriteLine("StatusMessage: " + client.StatusMessage);
			return 0;
		}

		// An argument as the parameter's type: a list for string[], else the invariant conversion
		private static object ToType(string Argument, Type ParameterType)
		{
			if (ParameterType == typeof(string[]))
				return Argument.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries);
			return Convert.ChangeType(Argument, ParameterType, CultureInfo.InvariantCulture);
		}
	}
}
