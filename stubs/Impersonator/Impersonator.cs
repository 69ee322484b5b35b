// Stand-in for the Windows impersonation helper (LogonUser with a domain account), which Linux doesn't have.
// The folders are read under the identity of the process; the account given is kept only so that callers
// can say whom they would have acted as.
using System;

namespace eInfra.Logging
{
    public sealed class Impersonator : IDisposable
    {
        public Impersonator(string userName, string domain, string password)
        {
            UserName = domain + "\\" + userName;
        }

        public string UserName { get; private set; }

        public void Dispose()
        {
        }
    }
}
