/*
 * Attaches a newly read import node to the nearest parent node taken from the stack, and copies
 * entries between their DicData dictionaries according to "DataFill" settings in the config items.
 * When parent and child hold the same runtime type, Dwgc nodes only get the Parent/Children link,
 * while QingBiaoData nodes get the link plus entry copying. When a Dwgc parent holds a
 * QingBiaoData child, only copying happens. Copying never overwrites: a key is added only if the
 * target lacks it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DataBaseInterFace;
using DataBaseInterFace.Model;
namespace Alvorio.ImportMem
{
	public partial class Import: IXml2Memery,IInit
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void LinkToParent(Stack<DelayItem> stack,DelayItem node)
		{
			// Nodes without data are neither linked nor filled.
			if (node.Data==null)
			{
				return;
			}
			// When no parent is found, neither branch below runs and the call does nothing.
			var parent=FindParentNode(stack);
			// GetType compares exact runtime types, so a subclass instance under its base-class
			// parent goes to the mixed-type branch instead.
			if (parent != null && parent.Data.GetType() == node.Data.GetType())
			{
				var dwgc=node.Data as Dwgc;
				if (dwgc!=null)
				{
					// Dwgc nodes are only linked, never filled; unlike the QingBiaoData case,
					// Children is appended without a Contains check.
					if(node.ConfigItem.NeedSetRelationship)
					{
						var parentDwgc=parent.Data as Dwgc;
						var childDwgc=node.Data as Dwgc;
						childDwgc.Parent=parentDwgc;
						parentDwgc.Children.Add(childDwgc);
					}
				}
				else
				{
					var qingBiao=node.Data as QingBiaoData;
					if(qingBiao!=null)
					{
						var parentData=parent.Data as QingBiaoData;
						var childData=node.Data as QingBiaoData;
						if(node.ConfigItem.NeedSetRelationship)
						{
							childData.Parent=parentData;
							// The Contains check keeps the child from being listed twice if the
							// same pair is linked again.
							if(!parentData.Children.Contains(childData))
							{
								parentData.Children.Add(childData);
							}
						}
						string dataFill;
						// The child's own DataFill drives the "A" modes (child into parent) and
						// the "B" modes (parent into child).
						if (node.ConfigItem.DicEleName.TryGetValue("DataFill",out dataFill))
						{
							if (dataFill.StartsWithEx("DataFillA:"))
							{
								if(dataFill.StartsWithEx("DataFillAK:"))
								{
									// The value after the prefix is "targets,sources", each list
									// colon-separated. For example, "T1::T3,S1:S2:S3" copies S1 as
									// T1, S2 as S2 (an empty target falls back to the source key)
									// and S3 as T3. There must be a comma, and the target list
									// must be at least as long as the source list, or indexing
									// throws.
									var parts=dataFill.Substring("DataFillAK:".Length).Split(',');
									var targetKeys=parts[0].Split(':');
									var sourceKeys=parts[1].Split(':');
									for(int i=0;i<sourceKeys.Count();i++)
									{
										if(childData.DicData.ContainsKey(sourceKeys[i]))
										{
											var key=targetKeys[i];
											if(string.IsNullOrEmpty(key))
											{
												key=sourceKeys[i];
											}
											if(!parentData.DicData.ContainsKey(key))
											{
												parentData.DicData.Add(key,childData.DicData[sourceKeys[i]]);
											}
										}
									}
								}
								else
								{
									// Without a key list, every child entry missing from the
									// parent is copied up.
									foreach (var kv in childData.DicData)
									{
										if(!parentData.DicData.ContainsKey(kv.Key))
										{
											parentData.DicData.Add(kv.Key,kv.Value);
										}
									}
								}
							}
							else if(dataFill.StartsWithEx("DataFillB:"))
							{
								if(dataFill.StartsWithEx("DataFillBK:"))
								{
									// Same "targets,sources" format as the AK form, but reading
									// from the parent and writing into the child.
									var parts=dataFill.Substring("DataFillBK:".Length).Split(',');
									var targetKeys=parts[0].Split(':');
									var sourceKeys=parts[1].Split(':');
									for(int i=0;i<sourceKeys.Count();i++)
									{
										if(parentData.DicData.ContainsKey(sourceKeys[i]))
										{
											var key=targetKeys[i];
											if(string.IsNullOrEmpty(key))
											{
												key=sourceKeys[i];
											}
											if(!childData.DicData.ContainsKey(key))
											{
												childData.DicData.Add(key,parentData.DicData[sourceKeys[i]]);
											}
										}
									}
								}
								else
								{
									foreach (var kv in parentData.DicData)
									{
										if(!childData.DicData.ContainsKey(kv.Key))
										{
											childData.DicData.Add(kv.Key,kv.Value);
										}
									}
								}
							}
						}
						// The parent's setting is checked independently of the child's, so one
						// call can apply both a child-driven and a parent-driven fill. The
						// dataFill variable is reused for this lookup.
						if (parent.ConfigItem.DicEleName.TryGetValue("DataFill",out dataFill))
						{
							if (dataFill.StartsWithEx("DataFillC:"))
							{
								if(dataFill.StartsWithEx("DataFillCK:"))
								{
									var parts=dataFill.Substring("DataFillCK:".Length).Split(',');
									var targetKeys=parts[0].Split(':');
									var sourceKeys=parts[1].Split(':');
									for(int i=0;i<sourceKeys.Count();i++)
									{
										if(parentData.DicData.ContainsKey(sourceKeys[i]))
										{
											var key=targetKeys[i];
											if(string.IsNullOrEmpty(key))
											{
												key=sourceKeys[i];
											}
											if(!childData.DicData.ContainsKey(key))
											{
												childData.DicData.Add(key,parentData.DicData[sourceKeys[i]]);
											}
										}
									}
								}
								else
								{
									foreach (var kv in parentData.DicData)
									{
										if(!childData.DicData.ContainsKey(kv.Key))
										{
											childData.DicData.Add(kv.Key,kv.Value);
										}
									}
                                    // Only the keyless C mode also passes the DataType down, and
                                    // only when the child has none and the parent has one.
                                    if (parentData.DataType != EnumDataType.Null && childData.DataType == EnumDataType.Null)
                                    {
                                        childData.DataType = parentData.DataType;
                                    }
                                }
							}
						}
					}
				}
			}
			else if (parent != null)
			{
				var parentDwgc=parent.Data as Dwgc;
				var childData=node.Data as QingBiaoData;
				if(parentDwgc!=null && childData!=null)
				{
					string dataFill;
					// In this branch only the child's A modes apply; B settings on the child are
					// ignored.
					if (node.ConfigItem.DicEleName.TryGetValue("DataFill",out dataFill))
					{
						if (dataFill.StartsWithEx("DataFillA:"))
						{
							if(dataFill.StartsWithEx("DataFillAK:"))
							{
								var parts=dataFill.Substring("DataFillAK:".Length).Split(',');
								var targetKeys=parts[0].Split(':');
								var sourceKeys=parts[1].Split(':');
								for(int i=0;i<sourceKeys.Count();i++)
								{
									if(childData.DicData.ContainsKey(sourceKeys[i]))
									{
										var key=targetKeys[i];
										if(string.IsNullOrEmpty(key))
										{
											key=sourceKeys[i];
										}
										if(!parentDwgc.DicData.ContainsKey(key))
										{
											parentDwgc.DicData.Add(key,childData.DicData[sourceKeys[i]]);
										}
									}
								}
							}
							else
							{
								foreach (var kv in childData.DicData)
								{
									if(!parentDwgc.DicData.ContainsKey(kv.Key))
									{
										parentDwgc.DicData.Add(kv.Key,kv.Value);
									}
								}
							}
						}
					}
					// The C mode pushes the Dwgc entries into the child, but unlike the same-type
					// case it does not pass down DataType.
					if (parent.ConfigItem.DicEleName.TryGetValue("DataFill",out dataFill))
					{
						if (dataFill.StartsWithEx("DataFillC:"))
						{
							if(dataFill.StartsWithEx("DataFillCK:"))
							{
								var parts=dataFill.Substring("DataFillCK:".Length).Split(',');
								var targetKeys=parts[0].Split(':');
								var sourceKeys=parts[1].Split(':');
								for(int i=0;i<sourceKeys.Count();i++)
								{
									if(parentDwgc.DicData.ContainsKey(sourceKeys[i]))
									{
										var key=targetKeys[i];
										if(string.IsNullOrEmpty(key))
										{
											key=sourceKeys[i];
										}
										if(!childData.DicData.ContainsKey(key))
										{
											childData.DicData.Add(key,parentDwgc.DicData[sourceKeys[i]]);
										}
									}
								}
							}
							else
							{
								foreach (var kv in parentDwgc.DicData)
								{
									if(!childData.DicData.ContainsKey(kv.Key))
									{
										childData.DicData.Add(kv.Key,kv.Value);
									}
								}
							}
						}
					}
				}
			}
		}
	}
}
