// Stands in for Prime31's IAPProduct (IAP Combo); the game only names the type.
namespace Prime31
{
    public class IAPProduct
    {
    }
}
