/*
 * Looks up a certificate by thumbprint in the current user's personal store, opened read-only, and
 * returns the first match or null when none is found.
 */
using System.Security.Cryptography.X509Certificates;

namespace OBBEBEX.One.Compute.StorageLibrary.Azure.ConnectionResolver
{
    public static class CertificateHelper
    {
        public static X509Certificate2 FindCertificateByThumbprint(string findValue)
        {
            using (X509Store store = new X509Store(StoreName.My, StoreLocation.CurrentUser))
            {
                store.Open(OpenFlags.ReadOnly);
                // validOnly is false, so expired or untrusted certificates still match.
                X509Certificate2Collection col = store.Certificates.Find(X509FindType.FindByThumbprint, findValue, false);
                if (col.Count == 0)
                {
                    // NotFound
                    return null;
                }

                return col[0];
            }
        }
    }
}
