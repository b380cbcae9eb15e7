// Stand-in for the runtime start-up of the code protector that the shipped program was built with
// (called from EntryPoint in src/EntryPoint.cs). That runtime is not part of this source; this does nothing.
namespace t3R0VhU5TW9Obq9YIr
{
    internal static class vLsJ6tbQR5t68DrceJ
    {
        internal static void kLjw4iIsCLsZtxc4lksN0j()
        {
        }
    }
}

namespace VE43O6JSqnJihyd9th
{
    internal static class zJWe3ZlYV878AMIDnC
    {
        internal static void lLHifFIsCLsZtjvFfN0i()
        {
        }
    }
}
