using System.Collections.Generic;

namespace EltaTor.ExampleSolutions
{
    /// <summary>
    /// Example solutions shown on a detail page for one category: links to guides.
    /// </summary>
    public class Solution
    {
        public SolutionCategory Category { get; private set; }

        public List<ActionLink> Links { get; private set; }

        public Solution(SolutionCategory category)
        {
            Category = category;
            Links = new List<ActionLink>();
        }
    }
}
