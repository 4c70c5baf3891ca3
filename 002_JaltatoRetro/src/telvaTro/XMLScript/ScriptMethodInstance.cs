using System;
using System.Globalization;
using System.Reflection;

namespace telvaTro.XMLScript {
	/// <summary>
	/// A parsed call bound to its object and method. Script arguments are text: string parameters get
	/// the trimmed text, others the text converted to their type; missing ones their default.
	/// </summary>
	public class ScriptMethodInstance {
		public static readonly bool                     FASTINVOKER = false;

		public ScriptMethodInfo                         Info;
		public object                                   ObjectCaller;

		protected MethodInfo                            _method;
		protected object[]                              _args;

		public void SetMethod(MethodInfo method) {
			_method = method;
			_args = null;
			if (method == null) {
				ScriptManager.Error("Can't find method '" + Info.MethodName + "'");
				return;
			}
			ParameterInfo[] parameters = method.GetParameters();
			_args = new object[parameters.Length];
			for (int i = 0; i < parameters.Length; i++) {
				string raw = i < Info.Params.Length ? Info.Params[i].Trim() : null;
				_args[i] = ToArgument(raw, parameters[i]);
			}
		}

		public object Call() {
			if (_method == null) {
				return null;
			}
			return _method.Invoke(ObjectCaller, _args);
		}

		protected static object ToArgument(string raw, ParameterInfo parameter) {
			Type type = parameter.ParameterType;
			if (raw == null || (raw == string.Empty && type != typeof(string))) {
				if (parameter.HasDefaultValue) return parameter.DefaultValue;
				return type.IsValueType ? Activator.CreateInstance(type) : null;
			}
			if (type == typeof(string) || type == typeof(object)) return raw;
			if (type == typeof(float)) return ScriptUtils.float_Parse(raw);
			if (type.IsEnum) return Enum.Parse(type, raw, true);
			return Convert.ChangeType(raw, type, CultureInfo.InvariantCulture);
		}
	}
}
