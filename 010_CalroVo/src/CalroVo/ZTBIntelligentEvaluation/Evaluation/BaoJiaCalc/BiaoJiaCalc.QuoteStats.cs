/*
 * Computes rank-based figures over quoted values held in DataView rows: the lowest value among the
 * top-ranked rows, a trimmed mean, and the value or row at a given rank. Each of these four
 * statistics builds a new DataView over ToDataTable(dv) and sorts that view, so the caller's view
 * keeps its own Sort. The sort key is a column name joined to a resource string and, where one is
 * given, a caller-supplied direction. The rest are one-line static helpers that each call a single
 * framework member. Most take object arguments and cast them, so a wrong argument type fails with
 * InvalidCastException.
 */
using System;
using System.Collections;
using System.Data;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace CalroVo.ZTBIntelligentEvaluation.Evaluation.BaoJiaCalc
{
	public partial class BiaoJiaCalc
	{
		/// <summary>
		/// Ranks rows by the cxfValue column in sequenceDirection, then returns the smallest
		/// valueField among the first assignedRow rows. Example: ranked values 90, 80, 95 with
		/// assignedRow 3 give 80. With assignedRow 0 the loop does not run and 90 is returned. An
		/// empty view, or an assignedRow above the row count, makes the indexer throw.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected decimal GetFaithLowBaoJia(DataView dv, string valueField, string cxfValue, int assignedRow, string sequenceDirection)
		{
			DataView dataView = new DataView((DataTable)ToDataTable(dv));
			dataView.Sort = cxfValue + ResourceStrings.KsvnwQpG4(18696) + sequenceDirection;
			// The seed is the first row in sorted order, so it is one of the ranked rows.
			decimal result = Convert.ToDecimal(dataView[0][valueField]);
			for (int i = 0; i < assignedRow; i++)
			{
				// Index 0 compares the seed with itself, which changes nothing. Values are read
				// with Convert.ToDecimal, so a DBNull cell throws rather than being skipped.
				if (result > Convert.ToDecimal(dataView[i][valueField]))
				{
					result = Convert.ToDecimal(dataView[i][valueField]);
				}
			}
			return result;
		}

		/// <summary>
		/// Trimmed mean: after sorting on ValueField, drops minRemovedCount rows from the start and
		/// maxRemovedCount from the end, then averages the rest. Example: 6 rows with 1 and 2
		/// removed sum positions 1 to 3 and divide by 3.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected decimal GetAverageValue(DataView dv, string ValueField, int minRemovedCount, int maxRemovedCount)
		{
			DataView dataView = new DataView((DataTable)ToDataTable(dv));
			dataView.Sort = ValueField + ResourceStrings.KsvnwQpG4(18702);
			decimal d = 0m;
			// Trimming needs at least one row left. Otherwise, as with 3 rows and 2 and 1 removed,
			// the trim is skipped and all rows are averaged.
			if (dataView.Count > maxRemovedCount + minRemovedCount)
			{
				for (int i = minRemovedCount; i < dataView.Count - maxRemovedCount; i++)
				{
					decimal num;
					// A value that fails to parse adds 0 but still counts in the divisor.
					decimal.TryParse((string)ConvertToString(dataView[i][ValueField]), out num);
					d += num;
				}
				return d / (dataView.Count - minRemovedCount - maxRemovedCount);
			}
			if (dataView.Count > 0)
			{
				foreach (DataRowView dataRowView in dataView)
				{
					decimal num;
					decimal.TryParse((string)ConvertToString(dataRowView[ValueField]), out num);
					d += num;
				}
				return d / dataView.Count;
			}
			// An empty view returns 0 here instead of dividing by zero.
			return d;
		}

		/// <summary>
		/// Returns valueField of the row at one-based rank assignedRow after sorting in
		/// sequenceDirection. It returns 0 when the rank is past dv.Count or the cell cannot be
		/// parsed.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected decimal GetAssignedRowValue(DataView dv, string valueField, int assignedRow, string sequenceDirection)
		{
			DataView dataView = new DataView((DataTable)ToDataTable(dv));
			// Carries the caller's RowFilter onto the new view so the ranking covers the same
			// filtered rows.
			dataView.RowFilter = dv.RowFilter;
			dataView.Sort = valueField + ResourceStrings.KsvnwQpG4(18714) + sequenceDirection;
			if (dv.Count < assignedRow)
			{
				return 0m;
			}
			try
			{
				// assignedRow - 1 maps the one-based rank to the zero-based indexer. A rank of 0
				// or less throws inside try and yields 0, as does a DBNull or non-numeric cell,
				// whose text decimal.Parse rejects under the current culture.
				return decimal.Parse(dataView[assignedRow - 1][valueField].ToString());
			}
			catch
			{
				return 0m;
			}
		}

		/// <summary>
		/// Uses the same ranking as GetAssignedRowValue but returns the whole DataRow at that rank.
		/// It returns null when the rank is out of range, so callers must check for null before
		/// reading columns.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected DataRow GetAssignedRow(DataView dv, string valueField, int assignedRow, string sequenceDirection)
		{
			DataView dataView = new DataView((DataTable)ToDataTable(dv));
			dataView.RowFilter = dv.RowFilter;
			dataView.Sort = valueField + ResourceStrings.KsvnwQpG4(18720) + sequenceDirection;
			if (dv.Count < assignedRow)
			{
				return null;
			}
			try
			{
				// Row is the DataRow of the table the new view wraps, so edits to it land in that
				// table.
				return dataView[assignedRow - 1].Row;
			}
			catch
			{
				return null;
			}
		}

		/// <summary>
		/// Subscribes handler to the script calculator's Variable event. Repeated calls attach it
		/// again, and it then runs once per subscription.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void AddVariableHandler(object scriptCalc, object handler)
		{
			((DataBaseInterFace.ScriptCalc)scriptCalc).Variable += (DataBaseInterFace.ScriptCalc.VariableEventHandler)handler;
		}

		/// <summary>
		/// Replaces every occurrence using an ordinal comparison. An empty oldValue throws
		/// ArgumentException, and a null newValue removes the matches.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ReplaceText(object text, object oldValue, object newValue)
		{
			return ((string)text).Replace((string)oldValue, (string)newValue);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetScriptLabel(object scriptCalc, object label)
		{
			((DataBaseInterFace.ScriptCalc)scriptCalc).L = (string)label;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal GetScriptValue(object scriptCalc)
		{
			return ((DataBaseInterFace.ScriptCalc)scriptCalc).Val;
		}

		/// <summary>
		/// Only forwards to ExecChaElv, keeping the same argument order.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal ExecuteChaElv(decimal JiZhunZhi, decimal Price)
		{
			return ExecChaElv(JiZhunZhi, Price);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal MultiplyDecimal(decimal left, decimal right)
		{
			return left * right;
		}

		/// <summary>
		/// mode decides midpoints: 2.345 rounded to 2 places is 2.34 with ToEven and 2.35 with
		/// AwayFromZero.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal RoundDecimal(decimal value, int decimals, MidpointRounding mode)
		{
			return Math.Round(value, decimals, mode);
		}

		/// <summary>
		/// Identity for a decimal argument: the value comes back unchanged.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal ConvertToDecimal(decimal value)
		{
			return Convert.ToDecimal(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal SubtractDecimal(decimal left, decimal right)
		{
			return left - right;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsLessThan(decimal left, decimal right)
		{
			return left < right;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatThreeStrings(object first, object second, object third)
		{
			return string.Concat((string)first, (string)second, (string)third);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatTwoStrings(object first, object second)
		{
			return string.Concat((string)first, (string)second);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetListItem(object list, int index)
		{
			return ((ArrayList)list)[index];
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetListCount(object list)
		{
			return ((ArrayList)list).Count;
		}

		/// <summary>
		/// A null or empty trimChars trims white space instead.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimEndChars(object text, object trimChars)
		{
			return ((string)text).TrimEnd((char[])trimChars);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetChildNodes(object node)
		{
			return ((XmlNode)node).ChildNodes;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetNodeListCount(object nodeList)
		{
			return ((XmlNodeList)nodeList).Count;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateElement2(object document, object name)
		{
			return ((XmlDocument)document).CreateElement((string)name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AppendChildNode(object node, object child)
		{
			return ((XmlNode)node).AppendChild((XmlNode)child);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNodeListItem(object nodeList, int index)
		{
			return ((XmlNodeList)nodeList)[index];
		}

		/// <summary>
		/// Enumerates the node's child nodes.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNodeEnumerator(object node)
		{
			return ((XmlNode)node).GetEnumerator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetEnumeratorCurrent(object enumerator)
		{
			return ((IEnumerator)enumerator).Current;
		}

		/// <summary>
		/// Attributes is null for nodes that are not elements, so passing that result to
		/// GetAttributeByName then fails on the null.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAttributes(object node)
		{
			return ((XmlNode)node).Attributes;
		}

		/// <summary>
		/// Returns null when no attribute has that name.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAttributeByName(object attributes, object name)
		{
			return ((XmlAttributeCollection)attributes)[(string)name];
		}

		/// <summary>
		/// Value is null for element nodes; text and attribute nodes carry their content here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNodeValue(object node)
		{
			return ((XmlNode)node).Value;
		}

		/// <summary>
		/// Instance Equals throws NullReferenceException on a null text, unlike
		/// StringOperatorEquals, which compares nulls without throwing. Both comparisons are
		/// ordinal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringEquals(object text, object other)
		{
			return ((string)text).Equals((string)other);
		}

		/// <summary>
		/// Call this before each GetEnumeratorCurrent read, because Current is only defined after
		/// MoveNext returns true.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool MoveNextItem(object enumerator)
		{
			return ((IEnumerator)enumerator).MoveNext();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void DisposeObject(object disposable)
		{
			((IDisposable)disposable).Dispose();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object CreateAttribute2(object document, object name)
		{
			return ((XmlDocument)document).CreateAttribute((string)name);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetNodeValue(object node, object value)
		{
			((XmlNode)node).Value = (string)value;
		}

		/// <summary>
		/// If an attribute with the same name already exists, it is removed and the new one is
		/// appended at the end.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object AppendAttribute(object attributes, object attribute)
		{
			return ((XmlAttributeCollection)attributes).Append((XmlAttribute)attribute);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetNodeListEnumerator(object nodeList)
		{
			return ((XmlNodeList)nodeList).GetEnumerator();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool StringOperatorEquals(object left, object right)
		{
			return (string)left == (string)right;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetOuterXml(object node)
		{
			return ((XmlNode)node).OuterXml;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNotEqualDecimal(decimal left, decimal right)
		{
			return left != right;
		}

		/// <summary>
		/// A zero right throws DivideByZeroException.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal DivideDecimal(decimal left, decimal right)
		{
			return left / right;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal AbsDecimal(decimal value)
		{
			return Math.Abs(value);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetStringLength(object text)
		{
			return ((string)text).Length;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetBytes2(object encoding, object text)
		{
			return ((Encoding)encoding).GetBytes((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimString(object text)
		{
			return ((string)text).Trim();
		}

		/// <summary>
		/// Uses the current culture's casing rules.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ToLowerString(object text)
		{
			return ((string)text).ToLower();
		}

		/// <summary>
		/// Exact, since every int fits in a decimal.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal IntToDecimal(int value)
		{
			return (decimal)value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNullOrEmptyString(object text)
		{
			return string.IsNullOrEmpty((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetRowValue(object row, object columnName)
		{
			return ((DataRow)row)[(string)columnName];
		}

		/// <summary>
		/// Culture-sensitive search that returns -1 when value is absent and 0 for an empty value.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int IndexOfString(object text, object value)
		{
			return ((string)text).IndexOf((string)value);
		}

		/// <summary>
		/// Throws ArgumentOutOfRangeException when startIndex plus length runs past the end of the
		/// text.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SubstringRange(object text, int startIndex, int length)
		{
			return ((string)text).Substring(startIndex, length);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object SubstringFrom(object text, int startIndex)
		{
			return ((string)text).Substring(startIndex);
		}

		/// <summary>
		/// Culture-sensitive comparison, like IndexOfString.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool EndsWithString(object text, object value)
		{
			return ((string)text).EndsWith((string)value);
		}

		/// <summary>
		/// Returns the index at which the item was stored.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int AddToList(object list, object item)
		{
			return ((ArrayList)list).Add(item);
		}

		/// <summary>
		/// Match never returns null. A failed match is a Match with Success false, which
		/// GetGroupSuccess can read because Match derives from Group.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object RegexMatch(object regex, object input)
		{
			return ((Regex)regex).Match((string)input);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool GetGroupSuccess(object group)
		{
			return ((Group)group).Success;
		}

		/// <summary>
		/// Empty string for a group that did not match.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetCaptureValue(object capture)
		{
			return ((Capture)capture).Value;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object TrimStartChars(object text, object trimChars)
		{
			return ((string)text).TrimStart((char[])trimChars);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetListItem(object list, int index, object item)
		{
			((ArrayList)list)[index] = item;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsNotEqualString(object left, object right)
		{
			return (string)left != (string)right;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsGreaterThan(decimal left, decimal right)
		{
			return left > right;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal ToDecimalFromObject(object value)
		{
			return Convert.ToDecimal(value);
		}

		/// <summary>
		/// Null elements count as empty strings.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatStringArray(object values)
		{
			return string.Concat((string[])values);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int GetViewCount(object view)
		{
			return ((DataView)view).Count;
		}

		/// <summary>
		/// int.Parse and decimal.Parse use the current culture and throw FormatException on text
		/// they cannot read.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ParseInt(object text)
		{
			return int.Parse((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal ParseDecimal(object text)
		{
			return decimal.Parse((string)text);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static decimal AddDecimal(decimal left, decimal right)
		{
			return left + right;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static double ToDouble(object value)
		{
			return Convert.ToDouble(value);
		}

		/// <summary>
		/// Convert.ToInt32 rounds fractions to even: 2.5 gives 2 and 3.5 gives 4.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static int ToInt(object value)
		{
			return Convert.ToInt32(value);
		}

		/// <summary>
		/// An empty filter shows all rows; an invalid expression throws when it is set.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void SetRowFilter(object view, object filter)
		{
			((DataView)view).RowFilter = (string)filter;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object ConcatFourStrings(object first, object second, object third, object fourth)
		{
			return string.Concat((string)first, (string)second, (string)third, (string)fourth);
		}
	}
}
