// Stand-in for the PelrorelUtil namespace: src imports it but uses nothing.
namespace PelrorelUtil
{
    internal class Placeholder { }
}
