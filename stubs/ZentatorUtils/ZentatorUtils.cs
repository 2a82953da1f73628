// Stand-in for the ZentatorUtils.BigInt namespace: src imports it but uses nothing (BigInteger is
// the global type in stubs/BigInteger/).
namespace ZentatorUtils.BigInt
{
    internal class Placeholder { }
}
