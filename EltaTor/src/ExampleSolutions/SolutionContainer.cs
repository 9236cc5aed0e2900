using System.Collections.Concurrent;

namespace EltaTor.ExampleSolutions
{
    /// <summary>
    /// Holds one Solution per category, created on first request.
    /// </summary>
    public class SolutionContainer
    {
        public static readonly SolutionContainer Instance = new SolutionContainer();

        private readonly ConcurrentDictionary<SolutionCategory, Solution> solutions = new ConcurrentDictionary<SolutionCategory, Solution>();

        public Solution GetSolutionsByCategory(SolutionCategory category)
        {
            return solutions.GetOrAdd(category, c => new Solution(c));
        }
    }
}
