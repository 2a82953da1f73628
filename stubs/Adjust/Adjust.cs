// Stand-in for the Adjust SDK's namespace com.adjust.sdk: src imports it but uses nothing.
namespace com.adjust.sdk
{
    internal class Placeholder { }
}
