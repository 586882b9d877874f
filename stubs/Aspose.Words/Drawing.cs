// Stand-in for Aspose.Words (a paid library not used here): shapes (w:drawing, VML w:pict, w:object) read from the run that holds them.
using System.Drawing;
using System.Globalization;
using System.Linq;
using DocumentFormat.OpenXml;
using A = DocumentFormat.OpenXml.Drawing;

namespace Aspose.Words.Drawing
{
    /// <summary>图形的公共部分</summary>
    public abstract class ShapeBase : CompositeNode
    {
        /// <summary>VML v:textpath（艺术字）或 DrawingML 文字变形</summary>
        public bool IsWordArt => El.Descendants().Any(e => e.LocalName == "textpath" || e.LocalName == "prstTxWarp");
    }

    /// <summary>图形；文本框中的段落是它的子节点</summary>
    public class Shape : ShapeBase
    {
        /// <summary>
        /// Shapes exist here only for runs read from a loaded file; Aspose.Words also has a public
        /// Shape(DocumentBase, ShapeType) constructor for building new shapes.
        /// </summary>
        internal Shape(OpenXmlElement run, Document doc) { El = run; Doc = doc; }
        public override NodeType NodeType => NodeType.Shape;

        /// <summary>含图片（a:blip 或 v:imagedata）</summary>
        public bool HasImage => El.Descendants().Any(e => e.LocalName == "blip" || e.LocalName == "imagedata");

        /// <summary>OLE 对象（o:OLEObject）；不是 OLE 对象时为 null</summary>
        public OleFormat OleFormat
        {
            get { var o = El.Descendants().FirstOrDefault(e => e.LocalName == "OLEObject"); return o == null ? null : new OleFormat(o); }
        }

        public Fill Fill => new Fill(El);

        public TextPath TextPath => new TextPath(El.Descendants().FirstOrDefault(e => e.LocalName == "textpath"), El);

        internal static string Attr(OpenXmlElement e, string name) => e?.GetAttributes().FirstOrDefault(a => a.LocalName == name).Value;

        /// <summary>VML 颜色（#RRGGBB 或颜色名）或 DrawingML srgbClr</summary>
        internal static Color ParseColor(string v)
        {
            if (string.IsNullOrEmpty(v)) return Color.Empty;
            v = v.Split(' ')[0].TrimStart('#');
            if (v.Length == 6 && int.TryParse(v, NumberStyles.HexNumber, null, out var rgb)) return Color.FromArgb(255, Color.FromArgb(rgb));
            var c = Color.FromName(v);
            return c.IsKnownColor ? c : Color.Empty;
        }
    }

    /// <summary>OLE 对象</summary>
    public class OleFormat
    {
        /// <summary>
        /// The element is ignored and the class has no members, whereas OleFormat in Aspose.Words
        /// exposes the embedded object's ProgId and can save its data.
        /// </summary>
        internal OleFormat(OpenXmlElement el) { }
    }

    /// <summary>图形填充</summary>
    public class Fill
    {
        readonly OpenXmlElement shape;
        internal Fill(OpenXmlElement shape) { this.shape = shape; }

        /// <summary>填充色：VML fillcolor / v:fill color，或 DrawingML spPr 的 solidFill</summary>
        public Color Color
        {
            get
            {
                var vml = shape.Descendants().FirstOrDefault(e => e.LocalName == "shape" || e.LocalName == "rect" || e.LocalName == "roundrect" || e.LocalName == "oval");
                var v = Shape.Attr(vml, "fillcolor") ?? Shape.Attr(vml?.Elements().FirstOrDefault(e => e.LocalName == "fill"), "color");
                if (v == null)
                {
                    var sp = shape.Descendants().FirstOrDefault(e => e.LocalName == "spPr");
                    var solid = sp?.Elements().FirstOrDefault(e => e.LocalName == "solidFill");
                    v = Shape.Attr(solid?.Elements().FirstOrDefault(e => e.LocalName == "srgbClr"), "val");
                }
                return Shape.ParseColor(v);
            }
            set
            {
                var hex = $"{value.R:X2}{value.G:X2}{value.B:X2}";
                var vml = shape.Descendants().FirstOrDefault(e => e.LocalName == "shape" || e.LocalName == "rect" || e.LocalName == "roundrect" || e.LocalName == "oval");
                if (vml != null)
                {
                    vml.SetAttribute(new OpenXmlAttribute("fillcolor", "", "#" + hex));
                    vml.Elements().FirstOrDefault(e => e.LocalName == "fill")?.SetAttribute(new OpenXmlAttribute("color", "", "#" + hex));
                }
                foreach (var sp in shape.Descendants().Where(e => e.LocalName == "spPr").OfType<OpenXmlCompositeElement>().ToList())
                {
                    foreach (var f in sp.Elements().Where(e => e.LocalName.EndsWith("Fill")).ToList()) f.Remove();
                    var solid = new A.SolidFill(new A.RgbColorModelHex { Val = hex });
                    if (!sp.AddChild(solid, false)) sp.AppendChild(solid);
                }
            }
        }
    }

    /// <summary>艺术字文字路径</summary>
    public class TextPath
    {
        readonly OpenXmlElement el, shape;
        internal TextPath(OpenXmlElement el, OpenXmlElement shape) { this.el = el; this.shape = shape; }

        public string Text => Shape.Attr(el, "string") ?? "";

        /// <summary>艺术字带阴影（v:shadow on）</summary>
        public bool Shadow
        {
            get
            {
                var s = shape.Descendants().FirstOrDefault(e => e.LocalName == "shadow");
                var on = Shape.Attr(s, "on");
                return s != null && (on == "t" || on == "true");
            }
        }
    }
}
