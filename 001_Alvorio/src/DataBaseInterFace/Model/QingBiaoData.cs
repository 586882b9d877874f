/*
 * Holds one node of a tree of string-keyed records. The records are serialized with protobuf-net
 * reference tracking, so a node's Parent, its three child lists and ClRef can point back into the
 * same graph without the nodes being duplicated. Raw values live in DicData as strings. Text
 * properties either return null for a missing key or index directly and throw
 * KeyNotFoundException. Decimal properties parse their key once through ParseDecimal, store the
 * result in DicDecData and return that stored value on every later read, so a later change to
 * DicData is not seen until the matching DicDecData entry is removed.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DataBaseInterFace.Model
{
    /// <summary>
    /// AsReferenceDefault makes protobuf-net track instances of this type by identity. The graph
    /// needs this, because Parent points up while the child lists point down. With reference
    /// tracking, the cycle round-trips as one shared graph instead of nested copies.
    /// </summary>
    [ProtoContract(AsReferenceDefault = true)]
    public class QingBiaoData : ModelBase, IDicData
    {
        /// <summary>
        /// Backs DataType, which is serialized through the tagged property as member 1 rather than
        /// through this field.
        /// </summary>
        private EnumDataType dataType;
        /// <summary>
        /// Backs Level, which is serialized through the property as member 2.
        /// </summary>
        private int level;
        /// <summary>
        /// Member 3, kept null until Children is first read. AsReference lets a node listed in
        /// several places come back as one instance.
        /// </summary>
        [ProtoMember(3, AsReference = true)]
        private List<QingBiaoData> children;
        /// <summary>
        /// Member 4, created lazily by ListRcj and written by reference like the other child lists.
        /// </summary>
        [ProtoMember(4, AsReference = true)]
        private List<QingBiaoData> listRcj;
        /// <summary>
        /// Member 10. Tags 5 to 9 are already taken by Cslb, Parent, clRef, dicData and dicDecData,
        /// so a new serialized member must not reuse any number from 1 to 10.
        /// </summary>
        [ProtoMember(10, AsReference = true)]
        private List<QingBiaoData> otherChildren;
        /// <summary>
        /// Backs Cslb, which is serialized as member 5 through the property.
        /// </summary>
        private int cslb;
        /// <summary>
        /// Backs Sublb. Neither this field nor its property carries ProtoMember, so it returns to 0
        /// after a serialize and deserialize round trip.
        /// </summary>
        private int sublb;
        /// <summary>
        /// Backs Parent, which is serialized through the property as member 6.
        /// </summary>
        private QingBiaoData parent;
        /// <summary>
        /// Member 7 has no explicit AsReference, so the class-level AsReferenceDefault decides how
        /// the referenced node is written.
        /// </summary>
        [ProtoMember(7)]
        private QingBiaoData clRef;
        /// <summary>
        /// Member 8 holds the source strings that every text property reads and every decimal
        /// property parses.
        /// </summary>
        [ProtoMember(8)]
        private Dictionary<string, string> dicData;
        /// <summary>
        /// Member 9 is the parse cache filled by the decimal getters. Because it is serialized, a
        /// deserialized node returns the values parsed before it was written, even if its DicData
        /// would now parse to something else.
        /// </summary>
        [ProtoMember(9)]
        private Dictionary<string, decimal> dicDecData;
        /// <summary>
        /// Optional converter that ParseDecimal uses instead of decimal.TryParse. It has no
        /// ProtoMember, so it is null on a deserialized node and must be assigned again before the
        /// first decimal read if custom parsing is wanted.
        /// </summary>
        public Func<string, decimal> str2decimal;

        /// <summary>
        /// Only the property is tagged, so protobuf-net reads and writes the type through this
        /// getter and setter.
        /// </summary>
        [ProtoMember(1)]
        public EnumDataType DataType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return dataType;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                dataType = value;
            }
        }

        /// <summary>
        /// A stored int with no link to the node's real depth in the Children tree; callers keep it
        /// consistent themselves.
        /// </summary>
        [ProtoMember(2)]
        public int Level
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return level;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                level = value;
            }
        }

        /// <summary>
        /// Never returns null, because the first read creates an empty list and keeps it. Adding a
        /// node here does not set that node's Parent, so callers that need upward links must assign
        /// Parent separately.
        /// </summary>
        public List<QingBiaoData> Children
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Storing the new list in the field means later reads and serialization all see
                // the same instance.
                if (children == null) children = new List<QingBiaoData>();
                return children;
            }
        }

        /// <summary>
        /// Same lazy creation as Children, but for an independent collection; one node may sit in
        /// both lists.
        /// </summary>
        public List<QingBiaoData> ListRcj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (listRcj == null) listRcj = new List<QingBiaoData>();
                return listRcj;
            }
        }

        /// <summary>
        /// Text getters of this shape check ContainsKey first and return null for a missing key
        /// instead of throwing. A key stored with a null value also yields null, so callers cannot
        /// tell it apart from an absent key. This one reads "xh".
        /// </summary>
        public string Xh
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (DicData.ContainsKey("xh")) return DicData["xh"];
                return null;
            }
        }

        /// <summary>
        /// Reads "bh" and returns null when the key is absent.
        /// </summary>
        public string Bh
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (DicData.ContainsKey("bh")) return DicData["bh"];
                return null;
            }
        }

        /// <summary>
        /// Reads "mc" and returns null when the key is absent.
        /// </summary>
        public string Mc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (DicData.ContainsKey("mc")) return DicData["mc"];
                return null;
            }
        }

        /// <summary>
        /// Reads the capitalised key "Xmmc". A dictionary created by the DicData getter uses the
        /// default case-sensitive comparer, so a stored "xmmc" would not match.
        /// </summary>
        public string Xmmc
        {
            get
            {
                if (DicData.ContainsKey("Xmmc")) return DicData["Xmmc"];
                return null;
            }
        }

        /// <summary>
        /// Capitalised key "Xmsx", matched case-sensitively like Xmmc; returns null when absent.
        /// </summary>
        public string Xmsx
        {
            get
            {
                if (DicData.ContainsKey("Xmsx")) return DicData["Xmsx"];
                return null;
            }
        }

        /// <summary>
        /// Returns the "Dj2" text as is, unparsed and uncached, unlike Dj, which parses the
        /// separate key "dj".
        /// </summary>
        public string Dj2
        {
            get
            {
                if (DicData.ContainsKey("Dj2")) return DicData["Dj2"];
                return null;
            }
        }

        /// <summary>
        /// Reads lower-case "mc2" and returns null when absent.
        /// </summary>
        public string Mc2
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (DicData.ContainsKey("mc2")) return DicData["mc2"];
                return null;
            }
        }

        /// <summary>
        /// The key does not follow the property name: Mc3 reads "mc_zyzl".
        /// </summary>
        public string Mc3
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (DicData.ContainsKey("mc_zyzl")) return DicData["mc_zyzl"];
                return null;
            }
        }

        /// <summary>
        /// Reads "gg" and returns null when absent.
        /// </summary>
        public string Gg
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (DicData.ContainsKey("gg")) return DicData["gg"];
                return null;
            }
        }

        /// <summary>
        /// Reads "gcnr" and returns null when absent.
        /// </summary>
        public string Gcnr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (DicData.ContainsKey("gcnr")) return DicData["gcnr"];
                return null;
            }
        }

        /// <summary>
        /// Raw text of key "sl67". It is not the source of Sl, which parses "sl", so the two values
        /// can differ.
        /// </summary>
        public string StrSl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (DicData.ContainsKey("sl67")) return DicData["sl67"];
                return null;
            }
        }

        /// <summary>
        /// Reads "dw" and returns null when absent.
        /// </summary>
        public string Dw
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (DicData.ContainsKey("dw")) return DicData["dw"];
                return null;
            }
        }

        /// <summary>
        /// All decimal getters follow one pattern: the first read parses the key's text and adds
        /// the result to DicDecData, and later reads return the stored value. A missing DicData key
        /// throws KeyNotFoundException. An unparsable value throws inside ParseDecimal before
        /// anything is cached, so the next read tries again.
        /// </summary>
        public decimal ZbFl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                decimal result = 0;
                if (!DicDecData.ContainsKey("zbfl"))
                {
                    // Indexing DicData directly means a missing "zbfl" throws rather than yielding
                    // 0.
                    result = ParseDecimal(DicData["zbfl"]);
                    // The ContainsKey check above keeps this Add from meeting a duplicate key.
                    DicDecData.Add("zbfl", result);
                }
                return DicDecData["zbfl"];
            }
        }

        /// <summary>
        /// Parses and caches "glffl" the same way ZbFl handles "zbfl".
        /// </summary>
        public decimal GlfFl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                decimal result = 0;
                if (!DicDecData.ContainsKey("glffl"))
                {
                    result = ParseDecimal(DicData["glffl"]);
                    DicDecData.Add("glffl", result);
                }
                return DicDecData["glffl"];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Parses and caches "lrfl" through the same cache as the other rate getters.
        /// </summary>
        public decimal LrFl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                decimal result = 0;
                if (!DicDecData.ContainsKey("lrfl"))
                {
                    result = ParseDecimal(DicData["lrfl"]);
                    DicDecData.Add("lrfl", result);
                }
                return DicDecData["lrfl"];
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }

        /// <summary>
        /// Parses "sl" once. Example: with DicData["sl"] = "3.5", the first read stores and returns
        /// 3.5. If DicData["sl"] later becomes "4", Sl still returns 3.5 until
        /// DicDecData.Remove("sl") is called.
        /// </summary>
        public decimal Sl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("sl"))
                {
                    decimal result = ParseDecimal(DicData["sl"]);
                    DicDecData.Add("sl", result);
                }
                return DicDecData["sl"];
            }
        }

        /// <summary>
        /// Reads key "parents" from this node's own DicData; it does not look at the Parent node.
        /// </summary>
        public decimal ParentSl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("parents"))
                {
                    decimal result = ParseDecimal(DicData["parents"]);
                    DicDecData.Add("parents", result);
                }
                return DicDecData["parents"];
            }
        }

        /// <summary>
        /// Parses "desl" on first read and serves the cached value after that.
        /// </summary>
        public decimal DeSl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("desl"))
                {
                    decimal result = ParseDecimal(DicData["desl"]);
                    DicDecData.Add("desl", result);
                }
                return DicDecData["desl"];
            }
        }

        /// <summary>
        /// Parses "deglf" once; throws KeyNotFoundException when DicData lacks the key.
        /// </summary>
        public decimal DeGlf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("deglf"))
                {
                    decimal result = ParseDecimal(DicData["deglf"]);
                    DicDecData.Add("deglf", result);
                }
                return DicDecData["deglf"];
            }
        }

        /// <summary>
        /// Parses "delr" once into DicDecData.
        /// </summary>
        public decimal DeLr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("delr"))
                {
                    decimal result = ParseDecimal(DicData["delr"]);
                    DicDecData.Add("delr", result);
                }
                return DicDecData["delr"];
            }
        }

        /// <summary>
        /// Parses and caches "cltzxs"; an unparsable value throws and leaves the cache unchanged.
        /// </summary>
        public decimal Cltzxs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("cltzxs"))
                {
                    decimal result = ParseDecimal(DicData["cltzxs"]);
                    DicDecData.Add("cltzxs", result);
                }
                return DicDecData["cltzxs"];
            }
        }

        /// <summary>
        /// Parses and caches "jxtzxs".
        /// </summary>
        public decimal Jxtzxs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("jxtzxs"))
                {
                    decimal result = ParseDecimal(DicData["jxtzxs"]);
                    DicDecData.Add("jxtzxs", result);
                }
                return DicDecData["jxtzxs"];
            }
        }

        /// <summary>
        /// Parses and caches "glftzxs".
        /// </summary>
        public decimal Glftzxs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("glftzxs"))
                {
                    decimal result = ParseDecimal(DicData["glftzxs"]);
                    DicDecData.Add("glftzxs", result);
                }
                return DicDecData["glftzxs"];
            }
        }

        /// <summary>
        /// Parses and caches "hj".
        /// </summary>
        public decimal Hj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("hj"))
                {
                    decimal result = ParseDecimal(DicData["hj"]);
                    DicDecData.Add("hj", result);
                }
                return DicDecData["hj"];
            }
        }

        /// <summary>
        /// Parses and caches "bhshj", a cache entry separate from Hj and HsHj.
        /// </summary>
        public decimal Bhshj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("bhshj"))
                {
                    decimal result = ParseDecimal(DicData["bhshj"]);
                    DicDecData.Add("bhshj", result);
                }
                return DicDecData["bhshj"];
            }
        }

        /// <summary>
        /// Parses and caches "xxj"; HsXxj further down uses the separate key "hsxxj".
        /// </summary>
        public decimal Xxj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("xxj"))
                {
                    decimal result = ParseDecimal(DicData["xxj"]);
                    DicDecData.Add("xxj", result);
                }
                return DicDecData["xxj"];
            }
        }

        /// <summary>
        /// Parses and caches "jsjc".
        /// </summary>
        public decimal Jsjc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("jsjc"))
                {
                    decimal result = ParseDecimal(DicData["jsjc"]);
                    DicDecData.Add("jsjc", result);
                }
                return DicDecData["jsjc"];
            }
        }

        /// <summary>
        /// Parses "dj" into a decimal. Dj2 returns "Dj2" as raw text, so the two are unrelated
        /// entries.
        /// </summary>
        public decimal Dj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("dj"))
                {
                    decimal result = ParseDecimal(DicData["dj"]);
                    DicDecData.Add("dj", result);
                }
                return DicDecData["dj"];
            }
        }

        /// <summary>
        /// XHj reads "xhj", which is a different key and cache entry from Hj's "hj".
        /// </summary>
        public decimal XHj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("xhj"))
                {
                    decimal result = ParseDecimal(DicData["xhj"]);
                    DicDecData.Add("xhj", result);
                }
                return DicDecData["xhj"];
            }
        }

        /// <summary>
        /// Parses and caches "scdj".
        /// </summary>
        public decimal Scdj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("scdj"))
                {
                    decimal result = ParseDecimal(DicData["scdj"]);
                    DicDecData.Add("scdj", result);
                }
                return DicDecData["scdj"];
            }
        }

        /// <summary>
        /// Parses and caches "csdj", paired by key with CsHj's "cshj" but stored separately.
        /// </summary>
        public decimal CsDj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("csdj"))
                {
                    decimal result = ParseDecimal(DicData["csdj"]);
                    DicDecData.Add("csdj", result);
                }
                return DicDecData["csdj"];
            }
        }

        /// <summary>
        /// Parses and caches "hsdj".
        /// </summary>
        public decimal HsDj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("hsdj"))
                {
                    decimal result = ParseDecimal(DicData["hsdj"]);
                    DicDecData.Add("hsdj", result);
                }
                return DicDecData["hsdj"];
            }
        }

        /// <summary>
        /// Parses and caches "cshj".
        /// </summary>
        public decimal CsHj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("cshj"))
                {
                    decimal result = ParseDecimal(DicData["cshj"]);
                    DicDecData.Add("cshj", result);
                }
                return DicDecData["cshj"];
            }
        }

        /// <summary>
        /// Parses and caches "hshj". Its key differs from Bhshj's "bhshj", so each keeps its own
        /// value.
        /// </summary>
        public decimal HsHj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("hshj"))
                {
                    decimal result = ParseDecimal(DicData["hshj"]);
                    DicDecData.Add("hshj", result);
                }
                return DicDecData["hshj"];
            }
        }

        /// <summary>
        /// The key spelling differs from the property name: JjcxId reads "rjcxid". Returns null
        /// when absent.
        /// </summary>
        public string JjcxId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (DicData.ContainsKey("rjcxid")) return DicData["rjcxid"];
                return null;
            }
        }

        /// <summary>
        /// Reads "qf" and returns null when absent. QfZy reads the separate key "qf_zy".
        /// </summary>
        public string QfID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (DicData.ContainsKey("qf")) return DicData["qf"];
                return null;
            }
        }

        /// <summary>
        /// Third lazily created child list, serialized as member 10. Like Children, it never
        /// returns null and does not set Parent on nodes added to it.
        /// </summary>
        public List<QingBiaoData> OtherChildren
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (otherChildren == null) otherChildren = new List<QingBiaoData>();
                return otherChildren;
            }
        }

        /// <summary>
        /// Public counter with no ProtoMember, so it is not serialized and starts at 0 on each new
        /// or deserialized node.
        /// </summary>
        public int MatchCount;

        /// <summary>
        /// Member 5, a stored int serialized through the property.
        /// </summary>
        [ProtoMember(5)]
        public int Cslb
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return cslb;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                cslb = value;
            }
        }

        /// <summary>
        /// Unlike Cslb, Sublb is not serialized.
        /// </summary>
        public int Sublb
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return sublb;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                sublb = value;
            }
        }

        /// <summary>
        /// From here, most text getters index DicData directly and throw KeyNotFoundException when
        /// their key is missing. Check DicData.ContainsKey first when a key may be absent. This one
        /// reads "xmlb".
        /// </summary>
        public string Xmlb
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["xmlb"];
            }
        }

        /// <summary>
        /// Reads "xmtz" and throws when the key is absent.
        /// </summary>
        public string Xmtz
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["xmtz"];
            }
        }

        /// <summary>
        /// Reads "bz" and throws when the key is absent.
        /// </summary>
        public string Bz
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["bz"];
            }
        }

        /// <summary>
        /// Reads "fwnr" and throws when the key is absent.
        /// </summary>
        public string Fwnr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["fwnr"];
            }
        }

        /// <summary>
        /// Reads "fbcch" and throws when the key is absent.
        /// </summary>
        public string Fbcch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["fbcch"];
            }
        }

        /// <summary>
        /// Parses and caches "js".
        /// </summary>
        public decimal Js
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("js"))
                {
                    decimal result = ParseDecimal(DicData["js"]);
                    DicDecData.Add("js", result);
                }
                return DicDecData["js"];
            }
        }

        /// <summary>
        /// Fl parses "fl" and shares no entry with ZbFl, GlfFl or LrFl. sFl further down uses yet
        /// another key, "sfl".
        /// </summary>
        public decimal Fl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("fl"))
                {
                    decimal result = ParseDecimal(DicData["fl"]);
                    DicDecData.Add("fl", result);
                }
                return DicDecData["fl"];
            }
        }

        /// <summary>
        /// Returns "qjfl" as raw text rather than a parsed decimal, and throws when the key is
        /// missing.
        /// </summary>
        public string QjFl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["qjfl"];
            }
        }

        /// <summary>
        /// Key "sl_qd" has its own cache entry, separate from Sl's "sl".
        /// </summary>
        public decimal Sl_Qd
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("sl_qd"))
                {
                    decimal result = ParseDecimal(DicData["sl_qd"]);
                    DicDecData.Add("sl_qd", result);
                }
                return DicDecData["sl_qd"];
            }
        }

        /// <summary>
        /// Parses and caches "rgf".
        /// </summary>
        public decimal Rgf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("rgf"))
                {
                    decimal result = ParseDecimal(DicData["rgf"]);
                    DicDecData.Add("rgf", result);
                }
                return DicDecData["rgf"];
            }
        }

        /// <summary>
        /// Parses and caches "clf".
        /// </summary>
        public decimal Clf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("clf"))
                {
                    decimal result = ParseDecimal(DicData["clf"]);
                    DicDecData.Add("clf", result);
                }
                return DicDecData["clf"];
            }
        }

        /// <summary>
        /// Parses and caches "jxf".
        /// </summary>
        public decimal Jxf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("jxf"))
                {
                    decimal result = ParseDecimal(DicData["jxf"]);
                    DicDecData.Add("jxf", result);
                }
                return DicDecData["jxf"];
            }
        }

        /// <summary>
        /// Parses and caches "zgj", a stored value; it is not summed here from the other fee
        /// getters.
        /// </summary>
        public decimal Zgj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("zgj"))
                {
                    decimal result = ParseDecimal(DicData["zgj"]);
                    DicDecData.Add("zgj", result);
                }
                return DicDecData["zgj"];
            }
        }

        /// <summary>
        /// Parses and caches "glf".
        /// </summary>
        public decimal Glf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("glf"))
                {
                    decimal result = ParseDecimal(DicData["glf"]);
                    DicDecData.Add("glf", result);
                }
                return DicDecData["glf"];
            }
        }

        /// <summary>
        /// Parses and caches "lr".
        /// </summary>
        public decimal Lr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("lr"))
                {
                    decimal result = ParseDecimal(DicData["lr"]);
                    DicDecData.Add("lr", result);
                }
                return DicDecData["lr"];
            }
        }

        /// <summary>
        /// GlfLr reads its own stored "glflr" value and is not computed from Glf and Lr.
        /// </summary>
        public decimal GlfLr
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("glflr"))
                {
                    decimal result = ParseDecimal(DicData["glflr"]);
                    DicDecData.Add("glflr", result);
                }
                return DicDecData["glflr"];
            }
        }

        /// <summary>
        /// Parses and caches "fxf".
        /// </summary>
        public decimal Fxf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("fxf"))
                {
                    decimal result = ParseDecimal(DicData["fxf"]);
                    DicDecData.Add("fxf", result);
                }
                return DicDecData["fxf"];
            }
        }

        /// <summary>
        /// Parses and caches "fcf".
        /// </summary>
        public decimal Fcf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("fcf"))
                {
                    decimal result = ParseDecimal(DicData["fcf"]);
                    DicDecData.Add("fcf", result);
                }
                return DicDecData["fcf"];
            }
        }

        /// <summary>
        /// Parses and caches "zcf".
        /// </summary>
        public decimal Zcf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("zcf"))
                {
                    decimal result = ParseDecimal(DicData["zcf"]);
                    DicDecData.Add("zcf", result);
                }
                return DicDecData["zcf"];
            }
        }

        /// <summary>
        /// Parses and caches "sbf".
        /// </summary>
        public decimal Sbf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("sbf"))
                {
                    decimal result = ParseDecimal(DicData["sbf"]);
                    DicDecData.Add("sbf", result);
                }
                return DicDecData["sbf"];
            }
        }

        /// <summary>
        /// Parses and caches "azf".
        /// </summary>
        public decimal Azf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("azf"))
                {
                    decimal result = ParseDecimal(DicData["azf"]);
                    DicDecData.Add("azf", result);
                }
                return DicDecData["azf"];
            }
        }

        /// <summary>
        /// Sbfhj reads the stored "sbfhj" value; it does not add up Sbf from the child lists.
        /// </summary>
        public decimal Sbfhj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("sbfhj"))
                {
                    decimal result = ParseDecimal(DicData["sbfhj"]);
                    DicDecData.Add("sbfhj", result);
                }
                return DicDecData["sbfhj"];
            }
        }

        /// <summary>
        /// Azfhj likewise reads the stored "azfhj" value rather than a total over children.
        /// </summary>
        public decimal Azfhj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("azfhj"))
                {
                    decimal result = ParseDecimal(DicData["azfhj"]);
                    DicDecData.Add("azfhj", result);
                }
                return DicDecData["azfhj"];
            }
        }

        /// <summary>
        /// Parses and caches "rldlfjc".
        /// </summary>
        public decimal Rldlfjc
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("rldlfjc"))
                {
                    decimal result = ParseDecimal(DicData["rldlfjc"]);
                    DicDecData.Add("rldlfjc", result);
                }
                return DicDecData["rldlfjc"];
            }
        }

        /// <summary>
        /// Parses and caches "zhf".
        /// </summary>
        public decimal Zhf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("zhf"))
                {
                    decimal result = ParseDecimal(DicData["zhf"]);
                    DicDecData.Add("zhf", result);
                }
                return DicDecData["zhf"];
            }
        }

        /// <summary>
        /// Parses and caches "rgjj".
        /// </summary>
        public decimal Rgjj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("rgjj"))
                {
                    decimal result = ParseDecimal(DicData["rgjj"]);
                    DicDecData.Add("rgjj", result);
                }
                return DicDecData["rgjj"];
            }
        }

        /// <summary>
        /// Parses and caches "fcjj".
        /// </summary>
        public decimal Fcjj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("fcjj"))
                {
                    decimal result = ParseDecimal(DicData["fcjj"]);
                    DicDecData.Add("fcjj", result);
                }
                return DicDecData["fcjj"];
            }
        }

        /// <summary>
        /// Parses and caches "zcjj".
        /// </summary>
        public decimal Zcjj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("zcjj"))
                {
                    decimal result = ParseDecimal(DicData["zcjj"]);
                    DicDecData.Add("zcjj", result);
                }
                return DicDecData["zcjj"];
            }
        }

        /// <summary>
        /// Parses and caches "sbjj".
        /// </summary>
        public decimal Sbjj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("sbjj"))
                {
                    decimal result = ParseDecimal(DicData["sbjj"]);
                    DicDecData.Add("sbjj", result);
                }
                return DicDecData["sbjj"];
            }
        }

        /// <summary>
        /// Parses and caches "jxjj".
        /// </summary>
        public decimal Jxjj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("jxjj"))
                {
                    decimal result = ParseDecimal(DicData["jxjj"]);
                    DicDecData.Add("jxjj", result);
                }
                return DicDecData["jxjj"];
            }
        }

        /// <summary>
        /// Parses and caches "cljj".
        /// </summary>
        public decimal Cljj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("cljj"))
                {
                    decimal result = ParseDecimal(DicData["cljj"]);
                    DicDecData.Add("cljj", result);
                }
                return DicDecData["cljj"];
            }
        }

        /// <summary>
        /// Parses and caches "fy". FyGf and FySj use the separate keys "fygf" and "fysj".
        /// </summary>
        public decimal Fy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("fy"))
                {
                    decimal result = ParseDecimal(DicData["fy"]);
                    DicDecData.Add("fy", result);
                }
                return DicDecData["fy"];
            }
        }

        /// <summary>
        /// Parses and caches "sj".
        /// </summary>
        public decimal Sj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("sj"))
                {
                    decimal result = ParseDecimal(DicData["sj"]);
                    DicDecData.Add("sj", result);
                }
                return DicDecData["sj"];
            }
        }

        /// <summary>
        /// Parses and caches "gf".
        /// </summary>
        public decimal Gf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("gf"))
                {
                    decimal result = ParseDecimal(DicData["gf"]);
                    DicDecData.Add("gf", result);
                }
                return DicDecData["gf"];
            }
        }

        /// <summary>
        /// Parses and caches "zjcs".
        /// </summary>
        public decimal Zjcs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("zjcs"))
                {
                    decimal result = ParseDecimal(DicData["zjcs"]);
                    DicDecData.Add("zjcs", result);
                }
                return DicDecData["zjcs"];
            }
        }

        /// <summary>
        /// Reads "zylx" and throws when the key is absent.
        /// </summary>
        public string Zylx
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["zylx"];
            }
        }

        /// <summary>
        /// Parses and caches "jsgsval".
        /// </summary>
        public decimal JsgsVal
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("jsgsval"))
                {
                    decimal result = ParseDecimal(DicData["jsgsval"]);
                    DicDecData.Add("jsgsval", result);
                }
                return DicDecData["jsgsval"];
            }
        }

        /// <summary>
        /// Parses and caches "fygf".
        /// </summary>
        public decimal FyGf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("fygf"))
                {
                    decimal result = ParseDecimal(DicData["fygf"]);
                    DicDecData.Add("fygf", result);
                }
                return DicDecData["fygf"];
            }
        }

        /// <summary>
        /// Parses and caches "fysj".
        /// </summary>
        public decimal FySj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("fysj"))
                {
                    decimal result = ParseDecimal(DicData["fysj"]);
                    DicDecData.Add("fysj", result);
                }
                return DicDecData["fysj"];
            }
        }

        /// <summary>
        /// The lower-case property name sFl maps to key "sfl", which is distinct from Fl's "fl".
        /// </summary>
        public decimal sFl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("sfl"))
                {
                    decimal result = ParseDecimal(DicData["sfl"]);
                    DicDecData.Add("sfl", result);
                }
                return DicDecData["sfl"];
            }
        }

        /// <summary>
        /// Parses and caches the single-letter key "h".
        /// </summary>
        public decimal H
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("h"))
                {
                    decimal result = ParseDecimal(DicData["h"]);
                    DicDecData.Add("h", result);
                }
                return DicDecData["h"];
            }
        }

        /// <summary>
        /// Parses and caches "rghl".
        /// </summary>
        public decimal Rghl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("rghl"))
                {
                    decimal result = ParseDecimal(DicData["rghl"]);
                    DicDecData.Add("rghl", result);
                }
                return DicDecData["rghl"];
            }
        }

        /// <summary>
        /// Parses and caches "jxhl".
        /// </summary>
        public decimal Jxhl
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("jxhl"))
                {
                    decimal result = ParseDecimal(DicData["jxhl"]);
                    DicDecData.Add("jxhl", result);
                }
                return DicDecData["jxhl"];
            }
        }

        /// <summary>
        /// Parses and caches "hsxxj".
        /// </summary>
        public decimal HsXxj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("hsxxj"))
                {
                    decimal result = ParseDecimal(DicData["hsxxj"]);
                    DicDecData.Add("hsxxj", result);
                }
                return DicDecData["hsxxj"];
            }
        }

        /// <summary>
        /// Parses and caches "tzxs". The prefixed coefficients Cltzxs, Jxtzxs and Glftzxs each keep
        /// their own entries.
        /// </summary>
        public decimal Tzxs
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("tzxs"))
                {
                    decimal result = ParseDecimal(DicData["tzxs"]);
                    DicDecData.Add("tzxs", result);
                }
                return DicDecData["tzxs"];
            }
        }

        /// <summary>
        /// Parses and caches "xmjz".
        /// </summary>
        public decimal Xmjz
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("xmjz"))
                {
                    decimal result = ParseDecimal(DicData["xmjz"]);
                    DicDecData.Add("xmjz", result);
                }
                return DicDecData["xmjz"];
            }
        }

        /// <summary>
        /// Serialized as member 6 with AsReference, so a deserialized child points at the same
        /// instance that holds it in a list, not at a copy. It is only ever set by assignment,
        /// never when a node is added to a list.
        /// </summary>
        [ProtoMember(6, AsReference = true)]
        public QingBiaoData Parent
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return parent;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                parent = value;
            }
        }

        /// <summary>
        /// Lb and RcjLbMx both return DicData["lb"], so they always agree or both throw.
        /// </summary>
        public string Lb
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["lb"];
            }
        }

        /// <summary>
        /// Reads "htbh" and throws when the key is absent.
        /// </summary>
        public string Htbh
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["htbh"];
            }
        }

        /// <summary>
        /// Parses and caches "dehj".
        /// </summary>
        public decimal Dehj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("dehj"))
                {
                    decimal result = ParseDecimal(DicData["dehj"]);
                    DicDecData.Add("dehj", result);
                }
                return DicDecData["dehj"];
            }
        }

        /// <summary>
        /// Parses and caches "dej".
        /// </summary>
        public decimal Dej
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("dej"))
                {
                    decimal result = ParseDecimal(DicData["dej"]);
                    DicDecData.Add("dej", result);
                }
                return DicDecData["dej"];
            }
        }

        /// <summary>
        /// RcjId reads key "bqrcpid" and throws when it is absent.
        /// </summary>
        public string RcjId
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["bqrcpid"];
            }
        }

        /// <summary>
        /// Reads the same "lb" entry as Lb.
        /// </summary>
        public string RcjLbMx
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["lb"];
            }
        }

        /// <summary>
        /// Reads "pblb" and throws when the key is absent.
        /// </summary>
        public string Pblb
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["pblb"];
            }
        }

        /// <summary>
        /// Reads "rcjlb", a different key from the "lb" behind RcjLbMx.
        /// </summary>
        public string Rcjlb
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["rcjlb"];
            }
        }

        /// <summary>
        /// Returns the raw "ischaifen" text; no conversion to bool happens here.
        /// </summary>
        public string IsChaiFen
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["ischaifen"];
            }
        }

        /// <summary>
        /// Serialized through the clRef field as member 7, since this property carries no
        /// ProtoMember.
        /// </summary>
        public QingBiaoData ClRef
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return clRef;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                clRef = value;
            }
        }

        /// <summary>
        /// Parses and caches "ccj".
        /// </summary>
        public decimal Ccj
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("ccj"))
                {
                    decimal result = ParseDecimal(DicData["ccj"]);
                    DicDecData.Add("ccj", result);
                }
                return DicDecData["ccj"];
            }
        }

        /// <summary>
        /// Parses and caches "yzf".
        /// </summary>
        public decimal Yzf
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (!DicDecData.ContainsKey("yzf"))
                {
                    decimal result = ParseDecimal(DicData["yzf"]);
                    DicDecData.Add("yzf", result);
                }
                return DicDecData["yzf"];
            }
        }

        /// <summary>
        /// Among the text getters from Xmlb onward, Fylb alone returns null for a missing key
        /// instead of throwing.
        /// </summary>
        public string Fylb
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (DicData.ContainsKey("fylb")) return DicData["fylb"];
                return null;
            }
        }

        /// <summary>
        /// Reads "fydm" and throws when the key is absent.
        /// </summary>
        public string Fydm
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["fydm"];
            }
        }

        /// <summary>
        /// Reads "qf_zy", which is independent of QfID's "qf".
        /// </summary>
        public string QfZy
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return DicData["qf_zy"];
            }
        }

        /// <summary>
        /// Creates an empty dictionary on demand, so getters never see null; assigning null just
        /// leads to a fresh empty one on the next read. The setter replaces the dictionary but
        /// leaves DicDecData alone, so keys already parsed keep returning their old values. Clear
        /// DicDecData after assigning if the new values must be seen.
        /// </summary>
        public Dictionary<string, string> DicData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (dicData == null) dicData = new Dictionary<string, string>();
                return dicData;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                dicData = value;
            }
        }

        /// <summary>
        /// Has no setter but returns the live dictionary, so callers can Remove or Clear entries to
        /// force a reparse. Deserialization fills it through the dicDecData field.
        /// </summary>
        public Dictionary<string, decimal> DicDecData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                if (dicDecData == null) dicDecData = new Dictionary<string, decimal>();
                return dicDecData;
            }
        }

        /// <summary>
        /// new QingBiaoData() binds to this overload rather than the one with a defaulted argument,
        /// so DataType keeps default(EnumDataType).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QingBiaoData()
        {
        }

        /// <summary>
        /// Used when a caller passes a data type, as in new QingBiaoData(someType). The lists and
        /// dictionaries still start null and are created on first access.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public QingBiaoData(EnumDataType dt = EnumDataType.Null)
        {
            DataType = dt;
        }

        /// <summary>
        /// Shared by every decimal getter. When str2decimal is set, its result is taken as is,
        /// including any exception it throws. Otherwise decimal.TryParse runs with the current
        /// culture's number format.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private decimal ParseDecimal(string f)
        {
            decimal result = 0;
            if (str2decimal != null)
            {
                // With a converter present, TryParse is skipped entirely, so even text TryParse
                // would accept goes through the delegate.
                result = str2decimal(f);
            }
            else if (!decimal.TryParse(f, out result))
            {
                // A failed parse, including a null string, throws a plain Exception whose message
                // ends with the offending text. The calling getter has cached nothing at this
                // point, so the next read parses again.
                throw new Exception("无法修改为decimal:" + f);
            }
            return result;
        }
    }
}
