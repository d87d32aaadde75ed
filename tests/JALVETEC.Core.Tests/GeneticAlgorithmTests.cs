/*
 * Runs the string and number genetic algorithms to completion. It checks that they reach their
 * targets and that their history and score lists have equal length. The number runs are random, so
 * each accepts a range around its target rather than an exact value.
 */
using System.Collections.Generic;
using System.Linq;
using JALVETEC.Core.Algorithm.GeneticAlgorithm;
using Xunit;

namespace JALVETEC.Core.Tests
{
    public class GeneticAlgorithmTests
    {
        [Fact]
        public void StringEvolutionReachesTheKeywordAndKeepsItsHistory()
        {
            string result = GAStringWrapper.InitEx("00110001", out var history, out var scores);

            Assert.Equal("00110001", result);
            Assert.Equal(history.Count, scores.Count);
            // A score of 1.0 marks an exact match, and the last history line reports it.
            Assert.Equal(1.0, scores.Last());
            Assert.Contains("Done: 00110001", history.Last());

            var ga = new GAStringWrapper.GAString("ab3");
            Assert.Equal("ab3", ga.Evloution());
        }

        [Fact]
        public void NumberEvolutionMeetsEachCostFunction()
        {
            var sum = new GANumberWrapper.GANumber(2);
            var p = sum.Evloution(GANumberWrapper.costFunction0);
            // costFunction0 drives the two parameters toward a sum near 100.
            Assert.InRange(p.param[0] + p.param[1], 98, 102);
            Assert.True(sum.historyScore.Last() > 0.98);
            Assert.Equal(sum.history.Count, sum.historyScore.Count);

            var area = new GANumberWrapper.GANumber(2);
            var q = area.Evloution(GANumberWrapper.costFunction1);
            // costFunction1 drives the computed value of the result toward 500.
            Assert.InRange(GANumberWrapper.compute(q), 498, 502);

            var parents = new List<GANumberWrapper.Param> { new GANumberWrapper.Param(2), new GANumberWrapper.Param(2) };
            parents[0].param = new List<double> { 1, 2 };
            parents[1].param = new List<double> { 3, 4 };
            // Each child gene must equal the value one of the parents holds at the same position,
            // so these children show no mutation or blending.
            foreach (var child in area.ComputeReproductions(parents, 5))
            {
                Assert.Contains(child.param[0], new[] { 1.0, 3.0 });
                Assert.Contains(child.param[1], new[] { 2.0, 4.0 });
            }
        }
    }
}
