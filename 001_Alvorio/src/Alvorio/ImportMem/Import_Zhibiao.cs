/*
 * Overrides the attribute reading step of the XML import so that Lb_Dwgc elements become Dwgc
 * nodes placed in the project tree; every other element goes to the base implementation. The
 * reader fields curDx and curDw carry over between calls, so a level 2 element must be read before
 * the level 3 elements that belong under it.
 */
using System.Xml;
using System.Windows.Forms;

using DataBaseInterFace.Model;
using System.Collections.Concurrent;


namespace Alvorio.ImportMem
{
    /// <summary>
    /// 数据导入（指标）
    /// </summary>
    public class Import_zhibiao : Import
    {


        protected override IDicData SetAttrToData_Infinite(XmlReader rdr, ConfigData_Import cfgdata, string Lb = null)
        {
            if (string.IsNullOrEmpty(Lb))   //先获取Lb字段,再通过获取处理方式.
            {
                Lb = cfgdata.Lb;
            }

            if (Lb == ConstMy.Lb_Dwgc)
            {
                var gc = new Dwgc(3);
                gc.str2decimal = dataFun.Str2Decimal;
                gc.xmParent = xmData;
                gc.Level = rdr.Depth;


                //遍历指定元素节点下的需要获取属性数据，并存储到wgc实例中.
                foreach (var kv in cfgdata.DicEleName)
                {
                    gc.DicData.Add(kv.Key, MyGetAttribute(rdr, kv.Value));
                }

                string sLb = gc.DicData[ConstMy.DwgcColName_Lb];

                // gclb取值范围是0~2，代表工程的层级
                gc.Lb = int.Parse(sLb) + 1;
                switch (gc.Lb)
                {
                    case 1: //项目
                        // At level 1 the values are copied into the existing xmData.xmdw and gc is
                        // not added to the tree, yet gc is still returned while curDic points at
                        // the xmdw data.
                        foreach (var kv in gc.DicData)
                        {
                            xmData.xmdw.DicData[kv.Key] = kv.Value;
                        }
                        curDw = xmData.xmdw;
                        cfgdata.NeedSetRelationship = false;
                        break;
                    case 2: //单位工程
                        gc.Parent = xmData.xmdw;
                        xmData.gGcList.Add(gc);
                        curDx = gc;
                        curDw = gc;
                        cfgdata.NeedSetRelationship = false;
                        break;
                    case 3: //建设预算
                        xmData.gGcList.Add(gc);
                        curDw = gc;
                        gc.Parent = curDx;
                        // When curDx is null, the budget node stays in gGcList with a null Parent
                        // and is not added to any Children list.
                        if (curDx != null)
                        {
                            curDx.Children.Add(gc);
                        }
                        cfgdata.NeedSetRelationship = false;
                        break;

                }


                this.curDic = curDw.DicData;
                this.curMemdata = gc;

                return this.curMemdata;


            }




            return base.SetAttrToData_Infinite(rdr, cfgdata, Lb);



        }

      


    }
}
