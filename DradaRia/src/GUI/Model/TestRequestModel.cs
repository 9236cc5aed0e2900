/*
 * Carries a test request, its POST parameters and the response received.
 */
using EltaTor.Templates.Grid;

namespace DradaRia.GUI.Model
{
    public class TestRequestModel
    {
        public string Request { get; set; }
        public string PostParams { get; set; }
        public string Response { get; set; }
    }
}
