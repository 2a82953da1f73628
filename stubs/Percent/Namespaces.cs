// Stand-in for the Percent SDK's receipt-validation namespace: src imports it but uses nothing.
namespace Percent.Api.ValidateReceipt
{
    internal class Placeholder { }
}
