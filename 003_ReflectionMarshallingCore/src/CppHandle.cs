/*
 * Holds one raw native handle value as a public field.
 */
namespace Reflection.Marshalling.Core
{
    public struct CppHandle
    {
        public long handle;

        public CppHandle(long handle)
        {
            this.handle = handle;
        }
    }
}
