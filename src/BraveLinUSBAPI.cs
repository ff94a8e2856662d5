/*
 * Declares the USB interface's native entry points as static extern methods, which the runtime
 * binds on their first call. SEAPOCOMAPI_Initialize or SEAPOCOMAPI_InitializeEx hands back an
 * opaque handle. Every setter, getter and reset then takes that handle, and SEAPOCOMAPI_Free
 * releases it. The signatures match the hook and standard classes one for one, so a handle has to
 * go back to the class whose library produced it.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ElroNia
{
    /// <summary>
    /// P/Invoke bindings to the USB native interface, libBraveLinUSBAPI.so here. API chooses which
    /// interface a call goes to.
    /// </summary>
    class BraveLinUSBAPI
    {
        /// <summary>
        /// The runtime adds the lib prefix and the .so suffix when it probes on Linux, which is why
        /// the name has neither.
        /// </summary>
        const string Library = "BraveLinUSBAPI";

        [DllImport(Library)]
        public static extern IntPtr SEAPOCOMAPI_Initialize(int endpointId);
        /// <summary>
        /// Default marshaling passes both strings as null-terminated UTF-8 on Unix, and passes
        /// hardwareOnly as a 4-byte integer.
        /// </summary>
        [DllImport(Library)]
        public static extern IntPtr SEAPOCOMAPI_InitializeEx(string endpointId, string endpointGuid, bool hardwareOnly);
        [DllImport(Library)]
        public static extern bool SEAPOCOMAPI_Free(IntPtr apoComHandle);
        [DllImport(Library)]
        public static extern bool SEAPOCOMAPI_SetAPOType(IntPtr apoComHandle, string apoType);
        [DllImport(Library)]
        public static extern bool SEAPOCOMAPI_SetIOConfig(IntPtr apoComHandle, string ioConfigName);
        /// <summary>
        /// No buffer length is passed, so the StringBuilder's capacity, set by the caller, is the
        /// only space the native code can write the name into.
        /// </summary>
        [DllImport(Library)]
        public static extern bool SEAPOCOMAPI_GetIOConfig(IntPtr apoComHandle, StringBuilder ioConfigName);
        [DllImport(Library)]
        public static extern bool SEAPOCOMAPI_SetUserProfile(IntPtr apoComHandle, string userProfileName);
        [DllImport(Library)]
        public static extern bool SEAPOCOMAPI_GetUserProfile(IntPtr apoComHandle, StringBuilder userProfileName);
        [DllImport(Library)]
        public static extern bool SEAPOCOMAPI_SetContentType(IntPtr apoComHandle, string contentType);
        [DllImport(Library)]
        public static extern bool SEAPOCOMAPI_GetContentType(IntPtr apoComHandle, StringBuilder contentTypeName);
        [DllImport(Library)]
        public static extern bool SEAPOCOMAPI_SetUserParameter(IntPtr apoComHandle, int paramId, float value);
        /// <summary>
        /// The float is the whole result, with no success flag, so SEAPOCOMAPI_GetLastError is how
        /// a failed read shows.
        /// </summary>
        [DllImport(Library)]
        public static extern float SEAPOCOMAPI_GetUserParameter(IntPtr apoComHandle, int paramId);
        [DllImport(Library)]
        public static extern bool SEAPOCOMAPI_ResetUserParameters(IntPtr apoComHandle);
        /// <summary>
        /// The code refers to the most recent call made on this handle; the tests expect 0 after a
        /// success and non-zero after a failure.
        /// </summary>
        [DllImport(Library)]
        public static extern int SEAPOCOMAPI_GetLastError(IntPtr apoComHandle);
    }
}
