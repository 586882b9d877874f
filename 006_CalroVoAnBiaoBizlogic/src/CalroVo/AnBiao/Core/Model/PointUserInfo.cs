/*
 * Pairs a double time with an int cnt, both zero until set. It is the entry type in the
 * string-keyed map that PointForUseTime keeps per thread, and its accessors only read or write the
 * backing fields.
 */
using System.Runtime;
using System.Runtime.CompilerServices;

namespace CalroVo.AnBiao.Core.Model
{
	public class PointUserInfo
	{
		public double time
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return timeValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				timeValue = value;
			}
		}

		public int cnt
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return cntValue;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				cntValue = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PointUserInfo()
		{
		}

		private double timeValue;

		private int cntValue;
	}
}
