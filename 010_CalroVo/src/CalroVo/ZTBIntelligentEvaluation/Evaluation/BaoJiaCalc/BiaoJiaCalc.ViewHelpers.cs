/*
 * Static helpers take loosely typed object arguments, cast them to DataView, DataRowView, string
 * or List<decimal>, and pass each to a single framework call; a few others compare, convert or
 * round numbers. They share no state, and each cast throws InvalidCastException when given the
 * wrong type.
 */
using System;
using System.Collections.Generic;
using System.Data;
namespace CalroVo.ZTBIntelligentEvaluation.Evaluation.BaoJiaCalc
{
    public partial class BiaoJiaCalc
    {
        internal static void SetDataViewSort(object view, object sort)
        {
            ((DataView)view).Sort = (string)sort;
        }

        internal static object GetRowViewAt(object view, int index)
        {
            // The index counts rows in the view's current sort and filter order, so calling
            // SetDataViewSort first changes which row a given index returns.
            return ((DataView)view)[index];
        }

        internal static object GetRowViewField(object rowView, object field)
        {
            return ((DataRowView)rowView)[(string)field];
        }

        internal static bool AreDecimalsEqual(decimal left, decimal right)
        {
            return left == right;
        }

        internal static double ParseDouble(object text)
        {
            // Parsing uses the current culture and throws FormatException on text that is not a
            // number.
            return double.Parse((string)text);
        }

        internal static object GetViewEnumerator(object view)
        {
            return ((DataView)view).GetEnumerator();
        }

        internal static decimal ConvertToDecimal(object text)
        {
            // A null string converts to 0 here instead of throwing.
            return Convert.ToDecimal((string)text);
        }

        internal static bool IsAtLeast(decimal left, decimal right)
        {
            return left >= right;
        }

        internal static object ToUpperText(object text)
        {
            return ((string)text).ToUpper();
        }

        internal static bool IsAtMost(decimal left, decimal right)
        {
            return left <= right;
        }

        internal static void SortDecimalList(object list)
        {
            ((List<decimal>)list).Sort();
        }

        internal static double RoundValue(double value, int digits)
        {
            // Math.Round with no mode rounds halves to the even neighbour, so RoundValue(2.5, 0)
            // gives 2 and RoundValue(3.5, 0) gives 4.
            return Math.Round(value, digits);
        }

        internal static void RemoveDecimalAt(object list, int index)
        {
            ((List<decimal>)list).RemoveAt(index);
        }

        internal static int GetDecimalListCount(object list)
        {
            return ((List<decimal>)list).Count;
        }

        internal static int ConvertToInt(decimal value)
        {
            // Convert.ToInt32 also rounds halves to even, so 2.5 becomes 2, and it throws
            // OverflowException outside the int range.
            return Convert.ToInt32(value);
        }

        internal static object ToDataTable(object view)
        {
            // The new table holds only the rows that the view's RowFilter lets through, in the
            // view's Sort order.
            return ((DataView)view).ToTable();
        }

        internal static object ConvertToString(object value)
        {
            return Convert.ToString(value);
        }

        internal static object GetRowFilter(object view)
        {
            return ((DataView)view).RowFilter;
        }

        internal static object GetDataRow(object rowView)
        {
            return ((DataRowView)rowView).Row;
        }

    }
}
