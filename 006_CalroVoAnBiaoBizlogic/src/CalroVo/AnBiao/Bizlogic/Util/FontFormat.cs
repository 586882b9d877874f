/*
 * Applies selected font properties to runs and hands out that applier through a small registry
 * keyed by type. A FontFormatInfo carries one name, size and bold value, plus the list of items to
 * apply. FormatProvideClass walks that list. SpringContextUtil.CurrentScope.Resolve returns its
 * one shared FormatProvideClass for IFormatProvideClass.
 */
using System;
using System.Collections.Generic;
using Aspose.Words;

namespace CalroVo.AnBiao.Bizlogic.Util
{
    /// <summary>
    /// 字体格式项
    /// </summary>
    public enum FormatItemEnum
    {
        /// <summary>
        /// 西文字体名
        /// </summary>
        enName,
        /// <summary>
        /// 中文字体名
        /// </summary>
        cnName,
        /// <summary>
        /// 字号
        /// </summary>
        size,
        /// <summary>
        /// 加粗
        /// </summary>
        bold
    }

    /// <summary>
    /// 要设置的字体格式：FargItems 列出要设置的项
    /// </summary>
    public class FontFormatInfo
    {
        public string FontName { get; set; }
        public double FontSize { get; set; }
        public bool Bold { get; set; }
        /// <summary>
        /// Only the items listed here are applied; an empty list leaves runs unchanged, and an item
        /// listed twice is applied twice.
        /// </summary>
        public List<FormatItemEnum> FargItems { get; set; } = new List<FormatItemEnum>();
    }

    /// <summary>
    /// 格式设置
    /// </summary>
    public interface IFormatProvideClass
    {
        /// <summary>
        /// 按格式设置 Run 的字体
        /// </summary>
        void FormatRun(Run run, FontFormatInfo formatInfo);
    }

    /// <summary>
    /// 格式设置的默认实现
    /// </summary>
    public class FormatProvideClass : IFormatProvideClass
    {
        public void FormatRun(Run run, FontFormatInfo formatInfo)
        {
            // A null run or format changes nothing.
            if (run == null || formatInfo == null)
            {
                return;
            }
            // Items are applied in list order.
            foreach (FormatItemEnum item in formatInfo.FargItems)
            {
                switch (item)
                {
                    case FormatItemEnum.enName:
                        // enName and cnName both take FontName, so one name serves the Western and
                        // the East Asian font when both are listed.
                        run.Font.Name = formatInfo.FontName;
                        break;
                    case FormatItemEnum.cnName:
                        run.Font.NameFarEast = formatInfo.FontName;
                        break;
                    case FormatItemEnum.size:
                        // FontSize is in points.
                        run.Font.Size = formatInfo.FontSize;
                        break;
                    case FormatItemEnum.bold:
                        run.Font.Bold = formatInfo.Bold;
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 服务容器：按接口取实现
    /// </summary>
    public class SpringContextUtil
    {
        /// <summary>
        /// Filled only at construction and only read by Resolve, so every resolve of
        /// IFormatProvideClass on this instance returns the same FormatProvideClass object.
        /// </summary>
        private readonly Dictionary<Type, object> services = new Dictionary<Type, object>
        {
            { typeof(IFormatProvideClass), new FormatProvideClass() }
        };

        /// <summary>
        /// 当前容器
        /// </summary>
        public static SpringContextUtil CurrentScope { get; } = new SpringContextUtil();

        /// <summary>
        /// 取实现，没有登记时返回 default
        /// </summary>
        public T Resolve<T>()
        {
            object service;
            // An unregistered type gives default(T), which is null for interfaces and classes, so
            // the result must be checked before use.
            return services.TryGetValue(typeof(T), out service) ? (T)service : default(T);
        }
    }

    /// <summary>
    /// 字体工具
    /// </summary>
    public class FontUtil
    {
        /// <summary>
        /// 新建实例
        /// </summary>
        public static FontUtil NewInstance()
        {
            // Each call builds a new instance.
            return new FontUtil();
        }
    }

    /// <summary>
    /// 段前段后间距工具
    /// </summary>
    public class SpaceUtil
    {
    }
}
