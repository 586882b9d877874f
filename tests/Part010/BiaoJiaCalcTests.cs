/*
 * Checks three pieces of the bid-evaluation code. These are the deviation-rate helper, arithmetic
 * formula evaluation through the awk field of a subclassed Anhui calculator, and zip extraction.
 */
using System;
using System.IO;
using CalroVo.ZTBIntelligentEvaluation.Evaluation.BaoJiaCalc;
using CalroVo.ZTBIntelligentEvaluation.Evaluation.BaoJiaCalc.RegionIndividuation;
using Xunit;

namespace Tests.Part010
{
    public class BiaoJiaCalcTests
    {
        /// <summary>
        /// 报价计算：投标价、基准值由测试给出
        /// </summary>
        private class Calc : BiaoJiaCalc_AnHui
        {
            public Calc(decimal touBiaoPrice, decimal jiZhunZhi) : base("")
            {
                // The constructor writes the protected price and benchmark fields directly, then
                // derives m_ChaElv with the benchmark as the first argument, the same order the
                // first test uses.
                m_dTouBiaoPrice = touBiaoPrice;
                m_dJiZhunZhi = jiZhunZhi;
                m_ChaElv = ExecChaElv(jiZhunZhi, touBiaoPrice);
            }

            public decimal Formula(string formula)
            {
                // The expression is evaluated by assigning it to L and then reading Val.
                awk.L = formula;
                return awk.Val;
            }
        }

        [Fact]
        public void ChaElvIsTheBidsGapOverTheBenchmark()
        {
            // (1030 - 1000) / 1000 = 0.03.
            Assert.Equal(0.03m, BiaoJiaCalc.ExecChaElv(1000m, 1030m));
        }

        [Fact]
        public void ArithmeticFormulaIsEvaluatedThroughAwk()
        {
            Calc calc = new Calc(1050m, 1000m);
            // 100 - (1050 - 1000) * 100 / 1000 = 100 - 5 = 95.
            Assert.Equal(95m, calc.Formula("100-(1050-1000)*100/1000"));
        }

        [Fact]
        public void UnZipFileExtractsNestedEntriesAndOverwrites()
        {
            string dir = Path.Combine(Path.GetTempPath(), "p010_" + Guid.NewGuid().ToString("N"));
            try
            {
                Directory.CreateDirectory(Path.Combine(dir, "src", "sub"));
                File.WriteAllText(Path.Combine(dir, "src", "sub", "main.xml"), "<Root/>");
                string zip = Path.Combine(dir, "a.cjz");
                System.IO.Compression.ZipFile.CreateFromDirectory(Path.Combine(dir, "src"), zip);
                string dest = Path.Combine(dir, "out");
                // Extracting twice into the same folder checks that the second run replaces the
                // edited file, keeping the nested sub folder.
                CalroVo.ZTBIntelligentEvaluation.Common.ZipFile.UnZipFile(zip, dest, "");
                File.WriteAllText(Path.Combine(dest, "sub", "main.xml"), "old");
                CalroVo.ZTBIntelligentEvaluation.Common.ZipFile.UnZipFile(zip, dest, "");
                Assert.Equal("<Root/>", File.ReadAllText(Path.Combine(dest, "sub", "main.xml")));
            }
            finally
            {
                // Recursive delete in finally removes the source, archive and output even when an
                // assertion fails.
                Directory.Delete(dir, true);
            }
        }
    }
}
