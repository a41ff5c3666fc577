/*
 * Supplies a placeholder Guid and builds ids by joining prefix and name with an underscore, so
 * ("portal", "x") gives "portal_x".
 */
using System;

namespace AURORS_kernel
{
    public static class ID
    {
        public static readonly Guid dummyGuid = Guid.Empty;

        public static string getNewId(string prefix, string name)
        {
            return String.Format("{0}_{1}", prefix, name);
        }
    }
}
