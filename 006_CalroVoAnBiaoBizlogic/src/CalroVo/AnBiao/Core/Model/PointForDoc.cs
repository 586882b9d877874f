/*
 * Holds three values with no logic of its own: an array of document name strings, a class name
 * string and a check value string. Each accessor only reads or writes its private backing field.
 */
using System.Runtime;
using System.Runtime.CompilerServices;
using Aspose.Words;

namespace CalroVo.AnBiao.Core.Model
{
	public class PointForDoc
	{
		/// <summary>
		/// The getter hands back the stored array reference itself, so a caller that edits its
		/// elements changes this object's data too; it is null until set.
		/// </summary>
		public string[] docNameGroup
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return docNameGroupValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				docNameGroupValue = value;
			}
		}

		public string className
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return classNameValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				classNameValue = value;
			}
		}

		public string checkValue
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return checkValueValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				checkValueValue = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PointForDoc()
		{
		}

		private string[] docNameGroupValue;

		private string classNameValue;

		private string checkValueValue;
	}
}
