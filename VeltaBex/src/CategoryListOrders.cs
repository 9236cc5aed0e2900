/*
 * Declares two pairs of integer constants, each pair numbered 0 and 1.
 */
namespace VeltaBex
{
    public class CategoryListOrders
    {
        public const int StandardConnections = 0;
        public const int WebAndMobile = 1;
        public const int StandardExtensions = 0;
        public const int PBXServices = 1;
    }
}
