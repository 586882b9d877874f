/*
 * Streams an XML interface file through an XmlTextReader, collects its values into a new XmData,
 * then runs InitDelayData on the result. A stack of DelayItem entries mirrors the open elements.
 * Tags listed in DData with Lb "0" or "19" get a value dictionary, and text nodes are copied into
 * the dictionary of the nearest such open element. SetDataEnd runs as each listed element closes,
 * and in split mode each closed Lb "19" group is handed to DataOperate during the read. The parse
 * state lives in instance fields, so reads on one instance must not run concurrently.
 * ReadQingBiaoNodes separately builds a parent/child QingBiaoData tree from element depths.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Xml;
using DataBaseInterFace;
using DataBaseInterFace.Model;

namespace Alvorio.ImportMem
{
    public partial class Import : IXml2Memery, IInit
    {
        /// <summary>
        /// 符合接口文件要求的数据结构
        /// </summary>
        /// <param name="fstream">接口文件流</param>
        /// <returns>返回JDXB规范数据结构</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public XmData ReadDataFromXsd(Stream fstream)
        {
            _log.MethodLog("读取接口文件");
            // Counts tracked start and end tags but is tested only at end tags, where every
            // hundredth count pauses the thread for one millisecond.
            int loop = 0;
            // Clears what a previous call left behind, since these fields carry the position in
            // the tree from one reader event to the next.
            curDx = null;
            curDw = null;
            curQd = null;
            curDe = null;
            curCs = null;
            znodes.Clear();
            xmData = new XmData();
            xmData.str2decimal = dataFun.Str2Decimal;
            // Split mode switches on when the stream is larger than splitFileSize megabytes. For
            // example, "50" with an 80 MB stream gives 80 > 50, so isByDwgc becomes true, while an
            // empty setting keeps it off.
            if (!string.IsNullOrEmpty(splitFileSize))
            {
                int fileMaxSize = int.Parse(splitFileSize);
                if ((decimal)fstream.Length / 1024 / 1024 > fileMaxSize)
                {
                    xmData.isByDwgc = true;
                    _log.WriteLog("文件过大，启用分步存储");
                }
            }
            try
            {
                // Waits for one of the MaxThread_Mem parse slots shared by every Import instance.
                TakeParseSlot();
                var nowActiveThread = "解析文件，当前线程" + Thread_mem;
                _log.WriteLog(nowActiveThread);
                Console.WriteLine(nowActiveThread);
                using (XmlTextReader reader = new XmlTextReader(fstream))
                {
                    // A null resolver stops the reader from fetching external DTDs or entities
                    // that the file refers to.
                    reader.XmlResolver = null;
                    string currLable = "";
                    //循环读每个节点
                    while (reader.Read())
                    {
                        Thread.Yield();
                        if (reader.NodeType == XmlNodeType.Element)
                        {
                            currLable = reader.Name;
                            DelayItem xd = new DelayItem(currLable);
                            // Empty elements produce no EndElement event, so pushing them would
                            // leave the stack out of step with the closing tags.
                            if (!reader.IsEmptyElement)
                                znodes.Push(xd);
                            if (DData.ContainsKey(currLable) && (DData[currLable].Lb == "0" || DData[currLable].Lb == "19"))
                            {
                                // After this pass only the "IsZero" entry is left in the shared
                                // DData definition, so for these tags the text branch below can
                                // fill only that key.
                                List<string> lstNotContainsName = new List<string>();
                                foreach (var item in DData[currLable].DicEleName)
                                {
                                    if (item.Key != "IsZero")
                                        lstNotContainsName.Add(item.Key);
                                }

                                foreach (string eleKey in lstNotContainsName)
                                {
                                    DData[currLable].DicEleName.Remove(eleKey);
                                }
                                SetAttrToData(reader, DData[currLable]);
                                loop++;
                                // curDic is moved onto the stack item and reset so it is not
                                // reused for the next element; text nodes later reach this
                                // dictionary through GetParentNodeData.
                                xd.DataDictionary = curDic;
                                curDic = null;
                                // A self-closing tracked element is finished at once, because no
                                // end tag will come to trigger SetDataEnd for it.
                                if (reader.IsEmptyElement)
                                    SetDataEnd(reader, DData[currLable]);
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.EndElement)
                        {
                            currLable = reader.Name;
                            // Pops only when the end tag matches the top entry, which keeps each
                            // pushed non-empty element paired with its closing tag.
                            if (currLable == znodes.Peek().TagName)
                            {
                                znodes.Pop();
                            }
                            if (DData.ContainsKey(currLable) && DData[currLable].Lb == "19")
                            {
                                // The group handled is the last gGcList entry not yet marked
                                // isWriteend; in split mode it goes through InitialByte and then
                                // DeleteData before reading continues.
                                var currdwgc = xmData.gGcList.LastOrDefault(dwg => dwg.isWriteend == false);
                                if (xmData.isByDwgc)
                                {
                                    DataOperate.InitialByte(currdwgc);
                                    DataOperate.DeleteData(currdwgc);
                                }
                            }
                            if (DData.ContainsKey(currLable))
                            {
                                SetDataEnd(reader, DData[currLable]);
                                loop++;
                                if (loop % 100 == 0)
                                {
                                    Thread.Sleep(1);
                                }
                            }
                        }
                        else if (reader.NodeType == XmlNodeType.Text)
                        {
                            // The text belongs to the innermost open element. Its name is matched
                            // against the values of the owner's DicEleName, the first matching
                            // entry gives the key, and a repeated element overwrites the earlier
                            // text.
                            string inXbethis = znodes.Peek().TagName;
                            DelayItem parentXD = GetParentNodeData();
                            if (parentXD != null)
                            {
                                foreach (var k in DData[parentXD.TagName].DicEleName)
                                {

                                    if (k.Value == inXbethis)
                                    {
                                        if (parentXD.DataDictionary.ContainsKey(k.Key))
                                        {
                                            parentXD.DataDictionary[k.Key] = reader.Value;
                                            break;
                                        }
                                        else
                                        {
                                            parentXD.DataDictionary.Add(k.Key, reader.Value);
                                            break;
                                        }

                                    }


                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                string ex0 = "数据导入采集异常：" + ex.Message;
                _log.WriteLog(ex0);
                // Any failure while reading, malformed XML included, is logged and reported to the
                // caller as null, and InitDelayData is then not run.
                return null;
            }
            finally
            {
                // Runs on success and on failure alike, so Thread_mem is lowered once for every
                // pass through the try block.
                Interlocked.Decrement(ref Thread_mem);
                _log.WriteLog("线程运行数" + Thread_mem);
                Console.WriteLine("线程运行数" + Thread_mem);
            }

            Thread.Yield();
            // Post-processing runs after Thread_mem has already been decremented.
            InitDelayData(xmData);
            return xmData;

        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private DelayItem GetParentNodeData()
        {

            // Stack.ToArray lists items from top to bottom, so this returns the innermost open
            // element that is in DData and has a dictionary. Wrapper elements in between are
            // passed over, and null means the text is dropped.
            foreach (var xd in znodes.ToArray())
            {
                if (DData.ContainsKey(xd.TagName) && xd.DataDictionary != null)
                {
                    return xd;
                }
            }
            return null;
        }

        /// <summary>
        /// Reads one node per pass until the end tag of the root's Mc is met or the input ends.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void ReadQingBiaoNodes(XmlReader reader, QingBiaoData qdparent = null)
        {
            while (true)
            {
                QingBiaoData qd = null;
                if (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        string lab = reader.Name;
                        qd = new QingBiaoData();
                        qd.str2decimal = dataFun.Str2Decimal;
                        // Depth decides where the node goes in the tree, and the "type_" entry
                        // keeps the element name next to the attribute values.
                        qd.Level = reader.Depth;
                        qd.DicData.Add("type_", lab);
                        for (int i = 0; i < reader.AttributeCount; i++)
                        {
                            reader.MoveToAttribute(i);

                            qd.DicData.Add(reader.Name, reader.Value);

                        }
                    }
                    else if (reader.NodeType == XmlNodeType.EndElement)
                    {
                        // qdparent must be non-null here and in the attach step below, since both
                        // read its members.
                        QingBiaoData rootqd = qdparent;
                        while (rootqd.Parent != null)
                        {
                            rootqd = rootqd.Parent;
                        }
                        if (rootqd.Mc == reader.Name)
                            return;
                        // Stepping up one level means the next element at the closed element's
                        // depth attaches as a child of that element's parent.
                        qdparent = qdparent.Parent;
                    }
                }
                else
                {
                    return;
                }

                if (qd != null)
                {
                    // Example: with qdparent at depth 2, an element at depth 3 becomes its child.
                    // A following self-closing sibling at depth 3 finds qdparent still on the
                    // first depth-3 node, so the equal-level branch gives it the same parent. An
                    // element shallower than qdparent is attached nowhere.
                    if (qd.Level > qdparent.Level)
                    {
                        qdparent.Children.Add(qd);
                        qd.Parent = qdparent;
                    }
                    else if (qd.Level == qdparent.Level)
                    {
                        qd.Parent = qdparent.Parent;
                        qd.Parent.Children.Add(qd);
                    }
                }
                // The new node becomes the current parent so that deeper elements nest under it,
                // while end tags and other node types keep the current one.
                qdparent = qd ?? qdparent;
            }
        }




    }
}
