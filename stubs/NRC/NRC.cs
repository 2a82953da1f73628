// Stand-in for the NRC.Handlers namespace: src imports it but uses nothing.
namespace NRC.Handlers
{
    internal class Placeholder { }
}
