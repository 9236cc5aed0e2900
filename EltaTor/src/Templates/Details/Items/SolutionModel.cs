/*
 * Category model that wraps one example Solution for a details category.
 */
using EltaTor.ExampleSolutions;

namespace EltaTor.Templates.Details.Items
{
    public class SolutionModel : IDetailsCategoryModel
    {
        public Solution ExampleSolution { get; set; }
    }
}
