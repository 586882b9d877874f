/*
 * Holds a document name, a paragraph node number and a total page number, together with a
 * string-keyed map of PointUserInfo entries wrapped in ThreadLocal. Accessors only read or write
 * backing fields, and nothing here fills, checks or resets them, so the two ints stay zero and the
 * references stay null until a caller assigns them.
 */
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Threading;

namespace CalroVo.AnBiao.Core.Model
{
	public class PointForUseTime
	{
		public string DocName
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return docName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				docName = value;
			}
		}

		public int ParagraphNodeNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return paragraphNodeNum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				paragraphNodeNum = value;
			}
		}

		public int AllPageNum
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return allPageNum;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				allPageNum = value;
			}
		}

		/// <summary>
		/// Because the map sits inside ThreadLocal, each thread that reads Value sees its own
		/// dictionary, so entries added on one thread are not visible on another.
		/// </summary>
		public ThreadLocal<Dictionary<string, PointUserInfo>> PointUserDic
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return pointUserDic;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				pointUserDic = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public PointForUseTime()
		{
		}

		private string docName;

		private int paragraphNodeNum;

		private int allPageNum;

		private ThreadLocal<Dictionary<string, PointUserInfo>> pointUserDic;
	}
}
