// Stands in for Boo's runtime (Boo.Lang.dll, shipped with Unity 4): the two RuntimeServices calls
// that the scripts converted from Boo make.
using System;

namespace Boo.Lang.Runtime
{
    public static class RuntimeServices
    {
        // Boo's + with a string on the right: both sides joined as text.
        public static string op_Addition(object lhs, string rhs)
        {
            return lhs + rhs;
        }

        // Boo's implicit cast: null and a value already of the type pass as they are, others are converted.
        public static object Coerce(object value, Type toType)
        {
            if (value == null || toType.IsInstanceOfType(value))
                return value;
            return Convert.ChangeType(value, toType);
        }
    }
}
