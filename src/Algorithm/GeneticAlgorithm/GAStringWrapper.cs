/*
 * Evolves random strings toward a target string with a genetic algorithm. In each generation,
 * ComputeFitness scores the population and sorts it best first, and Selection keeps the top ranks
 * and shuffles them. ComputeReproductions then breeds first-with-last pairs, and ComputeMutations
 * changes one character in some children; all of these steps draw on the one shared Random.
 * Evloution stops when the best score reaches exactly 1 or after numGeneration rounds, logging
 * each round's leader and score into history and historyScore, which InitEx returns through its
 * out parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace JALVETEC.Core.Algorithm.GeneticAlgorithm
{
    public class GAStringWrapper
    {
        /// <summary>
        /// Returns the matching string, or an empty string when no generation reaches a full match.
        /// </summary>
        public static string InitEx(string keyword, out List<string> outHistory, out List<double> outHistoryScore)
        {
            GAString g = new GAString(keyword);
            string result = g.Evloution();
            outHistory = g.history;
            outHistoryScore = g.historyScore;
            return result;
        }


        public class GAString
        {
            public List<string> history = new List<string>();
            public List<double> historyScore = new List<double>();
            public string keyword = "00110001";
            // GA stuff ###########################
            private int numGeneration = 200; // Number of cycle 
            private int numPopulation = 100;  // Array population size
            /// <summary>
            /// With best_sample 20, lucky_few 0 and n_child 5, every later generation holds 10
            /// pairs times 5 children, so 50 strings instead of the initial 100.
            /// </summary>
            private int best_sample = 20;  // Top N selected 
            private int lucky_few = 0;    // Random N selected
            private int n_child = 5;    // Single population -> n_child
            private int min_len = 3;  // Encoding length
            private int max_len = 10;
            private double chance_of_mutation = 0.5; // Prob of Mutation
            private Random rnd = new Random();
            public GAString(string keyword = "00110001")
            {
                this.keyword = keyword;
                history = new List<string>();
            }
            public string Evloution()
            {
                var population = InitPopulation(numPopulation, min_len, max_len);
                int numLen;
               
                for (int i = 0; i < numGeneration; i++)
                {
                    List<double> scoreOut;
                    var population_sorted = ComputeFitness(population, keyword, out scoreOut, out numLen);

                    // Fitness gives exactly 1 only when every character matches, because numerator
                    // and denominator are then both length plus 0.5.
                    if (scoreOut[0] == 1)
                    {
                        //retain the final solution
                        history.Add(i.ToString() + " Iter, Done: " + population_sorted[0].ToString() + ", Score: " + scoreOut[0].ToString());
                        historyScore.Add(scoreOut[0]);
                        return population_sorted[0];
                    }

                    List<string> population_next = Selection(population_sorted, best_sample, lucky_few, numLen);

                    List<string> population_children = ComputeReproductions(population_next, n_child);
                    List<string> population_mutation = ComputeMutations(population_children, chance_of_mutation);
                    // ComputeMutations edits the children list in place and returns it, so
                    // population_children and population_mutation are the same list.
                    population = population_mutation;
                    history.Add(i.ToString() + " Iter: " + population_sorted[0].ToString() + ", Score: " + scoreOut[0].ToString());
                    historyScore.Add(scoreOut[0]);
                }
                return "";
            }

            public List<string> ComputeMutations(List<string> population, double chance_of_mutation)
            {
                for (int i = 0; i < population.Count; i++)
                {
                    if (rnd.NextDouble() < chance_of_mutation)
                    {
                        population[i] = Mutation(population[i]);
                    }
                }
                return population;
            }
            private string Mutation(string word)
            {
                // The random file name serves only as a source of one random character.
                var c = System.IO.Path.GetRandomFileName();
                // NextDouble is below 1, so the index lies in 0 to Length-1; an empty word would
                // make ReplaceAt throw.
                int rndIndex = (int)(rnd.NextDouble() * word.Length);
                return ReplaceAt(word, rndIndex, c[0]);
            }

            public List<string> ComputeReproductions(List<string> parents, int n_child)
            {
                List<string> children = new List<string>();
                // Pairs the first parent with the last, the second with the second-last, and so
                // on; with an odd count the middle parent is left out. Each pair yields n_child
                // independently drawn children.
                for (int i = 0; i < parents.Count / 2; i++)
                {
                    for (int j = 0; j < n_child; j++)
                    {
                        children.Add(
                            Reproduction(parents[i], parents[parents.Count - 1 - i])
                            );
                    }
                }
                return children;
            }
            private string Reproduction(string individual1, string individual2)
            {
                string child = "";
                // A child takes the shorter parent's length, so characters past it are dropped:
                // parents of length 8 and 5 give a child of length 5.
                int min_password_len = individual1.Length < individual2.Length ? individual1.Length : individual2.Length;
                for (int i = 0; i < min_password_len; i++)
                {
                    // Each position comes from individual1 with probability 0.499, otherwise from
                    // individual2.
                    if (rnd.NextDouble() < 0.499)
                    {
                        child = child + individual1[i];
                    }
                    else
                    {
                        child = child + individual2[i];
                    }
                }
                return child;
            }
            public List<string> Selection(List<string> population_sorted, int best_sample, int lucky_few, int password_len)
            {
                List<string> next_population = new List<string>();
                // population_sorted must hold at least best_sample entries or the indexing throws.
                for (int i = 0; i < best_sample; i++)
                {
                    next_population.Add(population_sorted[i]);
                }
                for (int i = 0; i < lucky_few; i++)
                {
                    // Draws a rank from best_sample to Count-1, so lucky picks never repeat the
                    // top group but may repeat each other.
                    int select = (int)(rnd.NextDouble() * (population_sorted.Count - best_sample));
                    next_population.Add(population_sorted[select + best_sample]);
                }
                while (next_population.Count < best_sample + lucky_few)
                {
                    next_population.Add(RandomString(password_len));
                }
                // ComputeReproductions pairs parents by position, so shuffling randomizes the
                // pairs.
                this.Shuffle(next_population);
                return next_population;
            }
            public List<string> ComputeFitness(List<string> population, string password, out List<double> scoreOut, out int pred_lenOut)
            {
                int pred_len = -1;
                List<string> population_results = new List<string>();
                List<double> scoreResults = new List<double>();
                for (int i = 0; i < population.Count; i++)
                {
                    string test_word = population[i];
                    double curScore = this.Fitness(password, test_word);
                    // A score is positive only when the lengths match, so pred_len ends as the
                    // target length if any candidate has it, else -1.
                    if (curScore > 0) pred_len = test_word.Length;
                    population_results.Add(test_word);
                    scoreResults.Add(curScore);
                }
                // OrderBy sorts ascending and is stable; walking the indices backwards gives a
                // best-first order in which tied scores appear in reverse input order.
                var idx = GetIndexAscending(scoreResults);

                List<string> population_sorted = new List<string>();
                List<double> scoreSorted = new List<double>();
                for (int i = idx.Count - 1; i > -1; i--)
                {
                    population_sorted.Add(population_results[idx[i]]);
                    scoreSorted.Add(scoreResults[idx[i]]);
                }
                scoreOut = scoreSorted;
                pred_lenOut = pred_len;
                return population_sorted;
            }
            private double Fitness(string password, string test_word)
            {
                double score = 0.0;
                if (password.Length != test_word.Length) { return score; } // penalty for wrong length of words
                double base1 = 0.5; // encourge the words with correct length
                score += base1;
                for (int i = 0; i < password.Length; i++)
                {
                    if (password[i] == test_word[i])
                    {
                        score = score + 1;
                    }
                }
                // The score is (0.5 + matches) / (length + 0.5): for the 8-character default
                // target, 6 matches give 6.5 / 8.5, about 0.76, and 8 matches give exactly 1.
                return score / (password.Length + base1);
            }

            public List<string> InitPopulation(int size, int min_len, int max_len)
            {
                List<string> init_population = new List<string>();
                for (int i = 0; i < size; i++)
                {
                    // Lengths cycle through min_len to max_len: with 3 and 10, i = 0 gives 3, i =
                    // 7 gives 10 and i = 8 wraps back to 3.
                    int rndLen = (i % (max_len - min_len + 1)) + min_len;
                    init_population.Add(RandomString(rndLen));
                }
                return init_population;
            }

            private string RandomString(int length)
            {
                // A random file name has 11 characters once its dot is removed, which bounds the
                // usable length.
                if (length > 11) length = 11;
                string output = System.IO.Path.GetRandomFileName();
                output = output.Replace(".", "");
                return Slice(output, 0, length);
            }

            public string Slice(string source, int start, int end)
            {
                // A negative end counts back from the end: Slice("abcdef", 0, -1) sets end to 5
                // and returns "abcde".
                if (end < 0) 
                {
                    end = source.Length + end;
                }
                int len = end - start;              
                return source.Substring(start, len); 
            }
            public List<int> GetIndexAscending(List<double> data)
            {
                return data.Select((x, i) => new KeyValuePair<double, int>(x, i)).OrderBy(x => x.Key).Select(x => x.Value).ToList();
            }
            public void Shuffle(List<string> list)
            {
                int n = list.Count;
                // Fisher–Yates shuffle in place: each step swaps position n with a random position
                // from 0 to n.
                while (n > 1)
                {
                    n--;
                    int k = rnd.Next(n + 1);
                    string value = list[k];
                    list[k] = list[n];
                    list[n] = value;
                }
            }
            public string ReplaceAt(string input, int index, char newChar)
            {
                // Strings are immutable, so the character is replaced in a copy; an index outside
                // the string throws.
                char[] chars = input.ToCharArray();
                chars[index] = newChar;
                return new string(chars);
            }
        }

    }
}
