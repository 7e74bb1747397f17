/*
 * Defines XML parser exceptions that carry the source line of the problem. The concrete types only
 * forward their arguments to XmlParserException. That base class appends the line to Message, and
 * its ToString returns just that text.
 */
using System;

namespace XMLData.Exceptions
{
	public class IncorrectAttributeOccurrenceException : XmlParserException
	{
		public IncorrectAttributeOccurrenceException(string _msg, int _line)
			: base(_msg, _line)
		{
		}
	}

	public class InvalidValueException : XmlParserException
	{
		public InvalidValueException(string _msg, int _line)
			: base(_msg, _line)
		{
		}

		public InvalidValueException(string _msg, int _line, Exception _innerException)
			: base(_msg, _line, _innerException)
		{
		}
	}

	public class MissingAttributeException : XmlParserException
	{
		public MissingAttributeException(string _msg, int _line)
			: base(_msg, _line)
		{
		}
	}

	public class RedefinedElementException : XmlParserException
	{
		public RedefinedElementException(string _msg, int _line)
			: base(_msg, _line)
		{
		}
	}

	public class UnexpectedElementException : XmlParserException
	{
		public UnexpectedElementException(string _msg, int _line)
			: base(_msg, _line)
		{
		}
	}


	public class XmlParserException : Exception
	{
		public XmlParserException(string _msg, int _line)
			: base(_msg)
		{
			Line = _line;
		}

		public XmlParserException(string _msg, int _line, Exception _innerException)
			: base(_msg, _innerException)
		{
			Line = _line;
		}

		public int Line
		{
			get { return _line; }
			private set { _line = value; }
		}

		public override string Message
		{
			get { return String.Format("{0} (Line: {1})", base.Message, Line); }
		}

		/// <summary>
		/// Returns only the formatted message, so the stack trace and inner exception are left out.
		/// </summary>
		public override string ToString()
		{
			return Message;
		}

		private int _line;
	}
}
