/*
 * Formatters turn typed values into strings; MassFormatter writes floats culture-invariantly.
 */
using UnityEngine;

namespace XMLData.Formatters
{
	public class MassFormatter : ValueFormatter<float>
	{
		public override string FormatValue(float _value)
		{
			return _value.ToCultureInvariantString();
		}
	}

	public abstract class ValueFormatter<TValue>
	{
		public abstract string FormatValue(TValue _value);
	}
}
