using System;

using CALVIRA.CalculationResults.Net;
using System.Transactions;
using System.Security.Policy;

namespace CALVIRA
{
    namespace CalculationResults
    {
        namespace Net
        {
            /// <summary>
            /// Values must match the native status codes. Errors start at 1001 and each one after
            /// it counts up by one, so ERROR_INVALID_INDEX is 1005.
            /// </summary>
            public enum CalcResultsStatusCodes
            {
                OK = 0,
                ERROR_NAME_AND_QUANTITY_CODE_CANNOT_BE_SAME = 1001,
                ERROR_NUM_POINTS_IN_GROUP_CANNOT_BE_ZERO,
                ERROR_ACTIVE_POINT_SET_NUM_SHOULD_BE_NON_NEGATIVE,
                ERROR_INCOMPATIBLE_NUM_OF_SETS_IN_GROUP,
                ERROR_INVALID_INDEX,
                /// <summary>
                /// Always kept last: it is one past the final error code (1006), not a real status.
                /// </summary>
                STATUS_CODES_COUNT
            };

            /*!
             * \brief A C# static-method-only class in which the methods expose
             * internal DLL functions that may not otherwise be accessible due
             * to class constructor being private, etc.
             *
             * \note Just like the other non-utility classes, this class shall be
             * lightweight -- do not create instances of it, and do not create 
             * mutable static-members either. Every method should be a static
             * method and every field should be a final static field.
             */
            public class GHSwigDllWrapper
            {
                /// <summary>
                /// The file name is parsed natively into a group number. The string is not checked
                /// here, and native failures surface as the pending exception rethrown below.
                /// </summary>
                public static UInt32 GetGroupNumberFromFileName(string filename)
                {
                    UInt32 ret = GHSwigDllWrapperPINVOKE.GetGroupNumberFromFileName(filename);
                    if (GHSwigDllWrapperPINVOKE.SWIGPendingException.Pending) throw GHSwigDllWrapperPINVOKE.SWIGPendingException.Retrieve();
                    return ret;
                }
            };
        }
    }
}
