// Stand-in for the cross-promotion package (PromotSystem): promotion is off.
namespace PromotSystem
{
    public class PromotSystemManagers
    {
        static readonly PromotSystemManagers instance = new PromotSystemManagers();
        public readonly bool enablePromot = false;

        public static PromotSystemManagers Instance()
        {
            return instance;
        }
    }
}
