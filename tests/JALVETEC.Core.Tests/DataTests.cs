/*
 * Checks histogram binning in NData and CSV reading. The CSV test writes a temporary file, and the
 * finally block deletes it whether or not the asserts pass.
 */
using System.Collections.Generic;
using System.IO;
using JALVETEC.Core.NIO;
using Xunit;

namespace JALVETEC.Core.Tests
{
    public class DataTests
    {
        [Fact]
        public void HistogramBinsSpanTheWholeRange()
        {
            Assert.Equal(new[] { 1, 1, 1, 1, 1 }, NData.NData.GetBinForHistogram(new List<double> { 5, 3, 1, 4, 2 }, 5));
            Assert.Equal(new[] { 3, 2, 3, 2, 1 }, NData.NData.GetBinForHistogram(new List<double> { 100, 0, 10, 20, 30, 40, 50, 60, 70, 80, 90 }, 5));
            // In each case the expected counts add up to the number of inputs, so every value, the
            // maximum included, lands in some bin.
            Assert.Equal(new[] { 3, 1 }, NData.NData.GetBinForHistogram(new List<double> { 0, 0.25, 1, 0.5 }, 2));
            Assert.Equal(new[] { 1, 1, 1, 1, 1 }, NData.NData.GetBinForHistogramPrecise(new List<double> { 5, 3, 1, 4, 2 }, 5));
            // The bin width is 0.9/3 = 0.3, so 0, 0.1 and 0.2 fill the first bin, the second stays
            // empty and 0.9 goes to the last.
            Assert.Equal(new[] { 3, 0, 1 }, NData.NData.GetBinForHistogramPrecise(new List<double> { 0, 0.1, 0.2, 0.9 }, 3));
        }

        [Fact]
        public void CsvColumnsTakeTheHeaderAndDataFromTheFourthLine()
        {
            string path = Path.GetTempFileName();
            try
            {
                // The second and third lines are left out of the columns. Each column takes its
                // header from the first line and its data from the fourth line on, and "b,2," ends
                // in an empty field.
                File.WriteAllLines(path, new[] { "name,value", "# unit", "# note", "a,1", "b,2,", "c,3" });
                // GetCSV returns every raw line, including the ones the columns skip.
                Assert.Equal(6, CSV.GetCSV(path).Length);
                var columns = CSV.GetListFromCSV(path);
                Assert.Equal(new List<string> { "name", "a", "b", "c" }, columns[0]);
                Assert.Equal(new List<string> { "value", "1", "2", "3" }, columns[1]);
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
