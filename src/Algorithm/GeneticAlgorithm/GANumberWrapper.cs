/*
 * Runs a genetic algorithm that searches for a vector of doubles that maximizes a score supplied
 * by the caller. Evloution creates random Param vectors. In each generation it scores and sorts
 * them best first, keeps the top best_sample, pairs those into children by per-gene crossover,
 * mutates some children, and makes the children the next population. It returns the leader as soon
 * as its score passes 0.98, and otherwise returns null after numGeneration rounds. All randomness
 * comes from the single static rnd. Every generation appends a text line to history and the
 * leading score to historyScore.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace JALVETEC.Core.Algorithm.GeneticAlgorithm
{
    public class GANumberWrapper
    {
        /// <summary>
        /// A candidate solution: a flat list of doubles whose meaning comes only from the cost
        /// function that scores it.
        /// </summary>
        public class Param
        {
            public List<double> param = new List<double>();
            /// <summary>
            /// Starts each of the num genes uniformly in [-5, 5), because NextDouble returns values
            /// in [0, 1).
            /// </summary>
            public Param(int num)
            {
                param = new List<double>();
                for (int i = 0; i < num; i++)
                {
                    param.Add((GANumberWrapper.GANumber.rnd.NextDouble() - 0.5)*10);
                }
            }
            /// <summary>
            /// Each gene independently has a one-in-two chance of moving by a uniform step in
            /// [-0.5, 0.5). The list is changed in place, so every holder of this Param sees the
            /// change.
            /// </summary>
            public void mutation()
            {
                for (int i = 0; i < param.Count; i++)
                {
                    if (GANumberWrapper.GANumber.rnd.NextDouble() < 0.5)
                    {
                        double randomNum = GANumberWrapper.GANumber.rnd.NextDouble() - 0.5;
                        param[i] += randomNum;
                    }
                }
            }

            /// <summary>
            /// Appends ", " after every gene, so the text ends with a trailing separator; a Param
            /// with no genes gives an empty string.
            /// </summary>
            public string toString()
            {
                string returnVal = "";
                for (int i = 0; i < param.Count; i++)
                {
                    returnVal += param[i].ToString() + ", ";
                }
                return returnVal;
            }
        }
        /// <summary>
        /// Scores how close the first two genes sum to 100, as (1 - learningRate)^|sum - 100|: 1 on
        /// an exact hit, falling toward 0 with distance. For example, genes 40 and 55 give 0.99^5 ≈
        /// 0.951. Passing the 0.98 stop in Evloution needs the sum within about 2 of 100. Needs at
        /// least two genes.
        /// </summary>
        public static double costFunction0(Param param, double learningRate = 0.01)
        {
            double compute = param.param[0] + param.param[1];
            compute -= 100;
            return Math.Pow(1 - learningRate, Math.Abs(compute));
        }

        /// <summary>
        /// Equals 2·3.14·p0·(p1 + p0). For example, p0 = 2 and p1 = 3 give 37.68 + 25.12 = 62.8.
        /// </summary>
        public static double compute(Param param)
        {
            return param.param[0] * param.param[1] * 2 * 3.14 + param.param[0] * param.param[0] * 3.14 * 2;
        }

        /// <summary>
        /// Uses the same decay scoring as costFunction0, but against compute reaching 500. The p0 =
        /// 2, p1 = 3 example gives 0.99^437.2 ≈ 0.012.
        /// </summary>
        public static double costFunction1(Param param, double learningRate = 0.01)
        {
            double compute = GANumberWrapper.compute(param);
            compute -= 500;
            return Math.Pow(1 - learningRate, Math.Abs(compute));
        }

        public class GANumber
        {
            /// <summary>
            /// Fitness passes only the Param, so the learningRate default of 0.01 applies to every
            /// score computed during evolution.
            /// </summary>
            public delegate double computeCostDelegate(Param param, double learningRate = 0.01);
            /// <summary>
            /// Shared by Param creation, mutation, selection and crossover, so seeding or replacing
            /// it changes every random choice the algorithm makes.
            /// </summary>
            public static Random rnd = new Random();
            /// <summary>
            /// An in-place Fisher–Yates shuffle: n walks down from the end, and slot n is swapped
            /// with a random slot in [0, n]. The same list instance is returned, and lists of 0 or
            /// 1 items come back unchanged.
            /// </summary>
            public static List<T> Shuffle<T>(List<T> list)
            {
                int n = list.Count;
                while (n > 1)
                {
                    n--;
                    int k = rnd.Next(n + 1);
                    T value = list[k];
                    list[k] = list[n];
                    list[n] = value;
                }
                return list;
            }

            /// <summary>
            /// Returns the original positions of data ordered by value, lowest first. OrderBy is
            /// stable, so equal values keep their input order. For example, [0.3, 0.9, 0.1] gives
            /// [2, 0, 1].
            /// </summary>
            public static List<int> GetIndexAscending(List<double> data)
            {
                List<KeyValuePair<double, int>> lst = data.Select((x, i) => new KeyValuePair<double, int>(x, i)).OrderBy(x => x.Key).ToList();
                return lst.Select(x => x.Value).ToList();
            }
            public List<string> history = new List<string>();
            public List<double> historyScore = new List<double>();
            /// <summary>
            /// Generation 0 has 100 vectors. After that, best_sample / 2 pairs each give n_child
            /// children, so every later generation holds 20 / 2 × 5 = 50 vectors. best_sample must
            /// not exceed the population size, or Selection indexes past the end.
            /// </summary>
            int numGeneration = 400;
            int numPopulation = 100;
            int best_sample = 20;
            int lucky_few = 0;
            int n_child = 5;
            int length = 10;
            double chance_of_mutation = 0.5;

            /// <summary>
            /// len becomes the gene count of every Param this instance creates. costFunction0 and
            /// costFunction1 read genes 0 and 1, so they need len of at least 2.
            /// </summary>
            public GANumber(int len)
            {
                this.length = len;
                history = new List<string>();
            }

            public Param Evloution(computeCostDelegate costFunction)
            {
                List<Param> population = InitPopulation(numPopulation);

                for (int i = 0; i < numGeneration; i++)
                {
                    List<double> outScoreOrdered;
                    // outScoreOrdered lines up with sorted, so index 0 holds the best vector and
                    // its score.
                    List<Param> sorted = ComputeFitness(population, costFunction, out outScoreOrdered);

                    if(outScoreOrdered[0] > 0.98)
                    {
                        history.Add(i.ToString() +" Iter Done,"+ sorted[0].toString() + ", Score: " + outScoreOrdered[0].ToString());
                        historyScore.Add(outScoreOrdered[0]);
                        return sorted[0];
                    }

                    // Only the children form the next population; the selected parents are not
                    // carried over. Because of this, the best score recorded in historyScore can
                    // fall from one generation to the next.
                    List<Param> population_next = Selection(sorted, best_sample, lucky_few);
                    List<Param> population_children = ComputeReproductions(population_next, n_child);

                    List<Param> population_mutation = ComputeMutations(population_children, chance_of_mutation);
                    population = population_mutation;
                    history.Add(i.ToString() + " Iter," + sorted[0].toString() + ", Score: " + outScoreOrdered[0].ToString());
                    historyScore.Add(outScoreOrdered[0]);
                }

                // Reached only when no generation scored above 0.98, so callers must handle a null
                // result.
                return null;
            }
            public List<Param> InitPopulation(int numPop)
            {
                List<Param> population = new List<Param>();

                for (int i = 0; i < numPop; i++)
                {
                    population.Add(new Param(length));
                }
                return population;
            }

            /// <summary>
            /// Scores every vector once, then reads the ascending index order backwards to put the
            /// highest score first. The returned list and outScoreOrdered share that order.
            /// Reversing the stable ascending order puts the later input first among equal scores.
            /// </summary>
            public List<Param> ComputeFitness(List<Param> population, computeCostDelegate costFunction, out List<double> outScoreOrdered)
            {
                List<Param> listParam = new List<Param>();
                List<double> listScore = new List<double>();

                for (int i = 0; i < population.Count; i++)
                {
                    Param param = population[i];
                    double score = Fitness(param, costFunction);
                    listParam.Add(param);
                    listScore.Add(score);
                }
                List<int> inds = GetIndexAscending(listScore);
                List<Param> sorted = new List<Param>();
                List<double> out_scoreOrdered = new List<double>();
                for (int i = inds.Count - 1; i > -1; i--)
                {
                    sorted.Add(listParam[inds[i]]);
                    out_scoreOrdered.Add(listScore[inds[i]]);
                }
                outScoreOrdered = out_scoreOrdered;
                return sorted;
            }

            /// <summary>
            /// Takes the first best_sample vectors, which are the best because the input is sorted.
            /// It then adds lucky_few random picks, with repeats allowed, from positions
            /// [best_sample, Count). The final shuffle turns the first-with-last pairing in
            /// ComputeReproductions into a random pairing rather than best with worst.
            /// </summary>
            public List<Param> Selection(List<Param> population_sorted, int best_sample, int lucky_few)
            {
                List<Param> next_generation = new List<Param>();

                for (int i = 0; i < best_sample; i++)
                    next_generation.Add(population_sorted[i]);

                for (int i = 0; i < lucky_few; i++)
                {
                    int upper = (int)Math.Floor(rnd.NextDouble() * (population_sorted.Count - best_sample));
                    next_generation.Add(population_sorted[upper + best_sample]);
                }

                while (next_generation.Count < (best_sample + lucky_few))
                {
                    next_generation.Add(new Param(length));
                }
                Shuffle<Param>(next_generation);
                return next_generation;
            }

            private double Fitness(Param param, computeCostDelegate costFunction)
            {
                return costFunction(param);
            }

            /// <summary>
            /// Pairs parent i with parent Count-1-i across the first half, and each pair yields
            /// n_child independent children. An odd count leaves the middle parent out. For
            /// example, 20 parents give 10 pairs × 5 = 50 children.
            /// </summary>
            public List<Param> ComputeReproductions(List<Param> parents, int n_child)
            {
                List<Param> children = new List<Param>();

                for (int i = 0; i < parents.Count / 2; i++)
                {
                    for (int j = 0; j < n_child; j++)
                    {
                        children.Add(Reproduction(parents[i], parents[parents.Count - 1 - i]));
                    }
                }
                return children;
            }

            /// <summary>
            /// Builds a fresh random Param of length genes and overwrites its first
            /// individual1.param.Count entries. Each entry comes from individual1 with probability
            /// 0.499 and from individual2 otherwise, so individual2 must be at least as long as
            /// individual1.
            /// </summary>
            Param Reproduction(Param individual1, Param individual2)
            {
                Param newParam = new Param(length);
                for (int i = 0; i < individual1.param.Count; i++)
                {
                    if (GANumberWrapper.GANumber.rnd.NextDouble() < 0.499)
                    {
                        newParam.param[i] = individual1.param[i];
                    }
                    else
                    {
                        newParam.param[i] = individual2.param[i];
                    }
                }

                return newParam;
            }

            /// <summary>
            /// Chooses each vector with probability chance_of_mutation, mutates it in place and
            /// returns the same list. Because the children are new objects, their parents are never
            /// changed.
            /// </summary>
            public List<Param> ComputeMutations(List<Param> population, double chance_of_mutation)
            {
                for (int i = 0; i < population.Count; i++)
                {
                    if (GANumberWrapper.GANumber.rnd.NextDouble() < chance_of_mutation)
                    {
                        population[i].mutation();
                    }
                }
                return population;
            }
        }


    }
}
