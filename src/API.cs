/*
 * Routes each native audio-processing call to one of three wrapper classes (BraveLinHookAPI,
 * BraveLinUSBAPI or DraleLioAPI), choosing by the isHook and isUSB flags passed with that call.
 * Initialize or InitializeEx yields an IntPtr handle that the other methods take and that Free
 * releases. Nothing ties a handle to the backend that created it, so the caller must pass the same
 * flag pair on every call for that handle. Every exception from the wrappers is caught and
 * discarded, so failures surface only as fallback return values.
 */
using System;
using System.Text;

namespace ElroNia
{
    class API
    {
        /// <summary>
        /// Initial capacity of the StringBuilder that GetIOConfig, GetUserProfile and
        /// GetContentType each pass to the native call, so it sizes all three buffers, not only the
        /// content type.
        /// </summary>
        public const int CONTENT_TYPE_MAX_CHAR_COUNT = 512;
        /// <summary>
        /// Returns the native handle for the endpoint, or IntPtr.Zero when the wrapper call throws.
        /// </summary>
        public static IntPtr Initialize(int endpointId, bool isUSB, bool isHook)
        {
            IntPtr apoComHandle = IntPtr.Zero;
            try
            {
                // isHook is tested before isUSB, so isHook=true, isUSB=true selects the hook
                // backend, and false/false falls through to DraleLioAPI; the same order appears in
                // every method below.
                if (isHook)
                    apoComHandle = BraveLinHookAPI.SEAPOCOMAPI_Initialize(endpointId);
                else if(isUSB)
                    apoComHandle = BraveLinUSBAPI.SEAPOCOMAPI_Initialize(endpointId);
                else
                    apoComHandle = DraleLioAPI.SEAPOCOMAPI_Initialize(endpointId);
            }
            catch (Exception)
            {

            }

            // A zero handle here can mean either that the wrapper returned zero or that it threw,
            // and the caller cannot tell which.
            return apoComHandle;
        }
        /// <summary>
        /// String-identified form of Initialize; endpointId, endpointGuid and hardwareOnly are
        /// forwarded unchanged, with the same backend order and the same IntPtr.Zero fallback.
        /// </summary>
        public static IntPtr InitializeEx(string endpointId, string endpointGuid, bool hardwareOnly, bool isUSB, bool isHook)
        {
            IntPtr apoComHandle = IntPtr.Zero;
            try
            {
                if(isHook)
                    apoComHandle = BraveLinHookAPI.SEAPOCOMAPI_InitializeEx(endpointId, endpointGuid, hardwareOnly);
                else if (isUSB)
                    apoComHandle = BraveLinUSBAPI.SEAPOCOMAPI_InitializeEx(endpointId, endpointGuid, hardwareOnly);
                else
                    apoComHandle = DraleLioAPI.SEAPOCOMAPI_InitializeEx(endpointId, endpointGuid, hardwareOnly);
            }
            catch (Exception)
            {

            }

            return apoComHandle;
        }
        /// <summary>
        /// Releases a handle from Initialize or InitializeEx; the flags must match the ones used to
        /// create it, or the handle goes to a different backend's Free.
        /// </summary>
        public static bool Free(IntPtr apoComHandle, bool isUSB, bool isHook)
        {
            bool apoResult = false;
            try
            {
                if(isHook)
                    apoResult = BraveLinHookAPI.SEAPOCOMAPI_Free(apoComHandle);
                else if (isUSB)
                    apoResult = BraveLinUSBAPI.SEAPOCOMAPI_Free(apoComHandle);
                else
                    apoResult = DraleLioAPI.SEAPOCOMAPI_Free(apoComHandle);
            }
            catch (Exception)
            {

            }
            // false covers both a native failure report and a swallowed exception.
            return apoResult;
        }
        /// <summary>
        /// Forwards the APO type string as is; no checks are made here, and false is returned if
        /// the wrapper throws.
        /// </summary>
        public static bool SetAPOType(IntPtr apoComHandle, string apoType, bool isUSB, bool isHook)
        {
            bool apoResult = false;
            try
            {
                if(isHook)
                    apoResult = BraveLinHookAPI.SEAPOCOMAPI_SetAPOType(apoComHandle, apoType);
                else if (isUSB)
                    apoResult = BraveLinUSBAPI.SEAPOCOMAPI_SetAPOType(apoComHandle, apoType);
                else
                    apoResult = DraleLioAPI.SEAPOCOMAPI_SetAPOType(apoComHandle, apoType);
            }
            catch (Exception)
            {

            }
            return apoResult;
        }
        /// <summary>
        /// Same forwarding pattern as SetAPOType, for the I/O configuration name.
        /// </summary>
        public static bool SetIOConfig(IntPtr apoComHandle, string ioConfigName, bool isUSB, bool isHook)
        {
            bool apoResult = false;
            try
            {
                if(isHook)
                    apoResult = BraveLinHookAPI.SEAPOCOMAPI_SetIOConfig(apoComHandle, ioConfigName);
                else if (isUSB)
                    apoResult = BraveLinUSBAPI.SEAPOCOMAPI_SetIOConfig(apoComHandle, ioConfigName);
                else
                    apoResult = DraleLioAPI.SEAPOCOMAPI_SetIOConfig(apoComHandle, ioConfigName);
            }
            catch (Exception)
            {

            }
            return apoResult;
        }
        public static bool GetIOConfig(IntPtr apoComHandle, ref string ioConfigName, bool isUSB, bool isHook)
        {
            bool apoResult = false;
            try
            {
                // A new buffer per call, so nothing from an earlier read can carry over into this
                // one.
                StringBuilder szCfgName = new StringBuilder(CONTENT_TYPE_MAX_CHAR_COUNT);
                if (isHook)
                    apoResult = BraveLinHookAPI.SEAPOCOMAPI_GetIOConfig(apoComHandle, szCfgName);
                else if (isUSB)
                    apoResult = BraveLinUSBAPI.SEAPOCOMAPI_GetIOConfig(apoComHandle, szCfgName);
                else
                    apoResult = DraleLioAPI.SEAPOCOMAPI_GetIOConfig(apoComHandle, szCfgName);
                // Copied whenever the wrapper returns without throwing, even if it returned false,
                // so the caller may receive an empty or partial name alongside false; if the
                // wrapper throws, ioConfigName keeps the value the caller passed in.
                ioConfigName = szCfgName.ToString();
            }
            catch (Exception)
            {

            }
            return apoResult;
        }
        /// <summary>
        /// Forwards the profile name unchanged; false on native failure or exception.
        /// </summary>
        public static bool SetUserProfile(IntPtr apoComHandle, string userProfileName, bool isUSB, bool isHook)
        {
            bool apoResult = false;
            try
            {
                if(isHook)
                    apoResult = BraveLinHookAPI.SEAPOCOMAPI_SetUserProfile(apoComHandle, userProfileName);
                else if (isUSB)
                    apoResult = BraveLinUSBAPI.SEAPOCOMAPI_SetUserProfile(apoComHandle, userProfileName);
                else
                    apoResult = DraleLioAPI.SEAPOCOMAPI_SetUserProfile(apoComHandle, userProfileName);
            }
            catch (Exception)
            {

            }
            return apoResult;
        }
        public static bool GetUserProfile(IntPtr apoComHandle, ref string userProfileName, bool isUSB, bool isHook)
        {
            bool apoResult = false;
            try
            {
                // A fresh 512-capacity buffer, filled by the selected wrapper.
                StringBuilder szUserProfileName = new StringBuilder(CONTENT_TYPE_MAX_CHAR_COUNT);
                if (isHook)
                    apoResult = BraveLinHookAPI.SEAPOCOMAPI_GetUserProfile(apoComHandle, szUserProfileName);
                else if (isUSB)
                    apoResult = BraveLinUSBAPI.SEAPOCOMAPI_GetUserProfile(apoComHandle, szUserProfileName);
                else
                    apoResult = DraleLioAPI.SEAPOCOMAPI_GetUserProfile(apoComHandle, szUserProfileName);
                // As in GetIOConfig, this runs regardless of the returned bool, so check the
                // result before trusting the name.
                userProfileName = szUserProfileName.ToString();
            }
            catch (Exception)
            {

            }
            return apoResult;
        }
        /// <summary>
        /// Forwards the content type string; its length is not checked against
        /// CONTENT_TYPE_MAX_CHAR_COUNT here.
        /// </summary>
        public static bool SetContentType(IntPtr apoComHandle, string contentType, bool isUSB, bool isHook)
        {
            bool apoResult = false;
            try
            {
                if(isHook)
                    apoResult = BraveLinHookAPI.SEAPOCOMAPI_SetContentType(apoComHandle, contentType);
                else if (isUSB)
                    apoResult = BraveLinUSBAPI.SEAPOCOMAPI_SetContentType(apoComHandle, contentType);
                else
                    apoResult = DraleLioAPI.SEAPOCOMAPI_SetContentType(apoComHandle, contentType);
            }
            catch (Exception)
            {

            }
            return apoResult;
        }
        public static bool GetContentType(IntPtr apoComHandle, ref string contentTypeName, bool isUSB, bool isHook)
        {
            bool apoResult = false;
            try
            {
                // Buffer for the native call to write the current content type name into.
                StringBuilder szContentTName = new StringBuilder(CONTENT_TYPE_MAX_CHAR_COUNT);
                if (isHook)
                    apoResult = BraveLinHookAPI.SEAPOCOMAPI_GetContentType(apoComHandle, szContentTName);
                else if (isUSB)
                    apoResult = BraveLinUSBAPI.SEAPOCOMAPI_GetContentType(apoComHandle, szContentTName);
                else
                    apoResult = DraleLioAPI.SEAPOCOMAPI_GetContentType(apoComHandle, szContentTName);
                // Assigned only when no exception occurs; otherwise contentTypeName stays as
                // passed.
                contentTypeName = szContentTName.ToString();
            }
            catch (Exception)
            {

            }
            return apoResult;
        }
        /// <summary>
        /// paramId and value go to the native side unvalidated, so any range rules are enforced
        /// there if anywhere.
        /// </summary>
        public static bool SetUserParameter(IntPtr apoComHandle, int paramId, float value, bool isUSB, bool isHook)
        {
            bool apoResult = false;
            try
            {
                if(isHook)
                    apoResult = BraveLinHookAPI.SEAPOCOMAPI_SetUserParameter(apoComHandle, paramId, value);
                else if (isUSB)
                    apoResult = BraveLinUSBAPI.SEAPOCOMAPI_SetUserParameter(apoComHandle, paramId, value);
                else
                    apoResult = DraleLioAPI.SEAPOCOMAPI_SetUserParameter(apoComHandle, paramId, value);
            }
            catch (Exception)
            {

            }
            return apoResult;
        }
        /// <summary>
        /// Returns the value itself rather than a success flag; the initial 0 is always replaced,
        /// either by the wrapper result or by NaN, so callers must test with float.IsNaN because
        /// NaN never equals itself.
        /// </summary>
        public static float GetUserParameter(IntPtr apoComHandle, int paramId, bool isUSB, bool isHook)
        {
            // NaN is returned when the native call throws, so callers can tell a failed read from a
            // real 0.0 value.
            float paramValue = 0;
            try
            {
                // Same backend order as elsewhere: hook first, then USB, then DraleLioAPI.
                if (isHook)
                paramValue = BraveLinHookAPI.SEAPOCOMAPI_GetUserParameter(apoComHandle, paramId);
                else if (isUSB)
                    paramValue = BraveLinUSBAPI.SEAPOCOMAPI_GetUserParameter(apoComHandle, paramId);
                else
                    paramValue = DraleLioAPI.SEAPOCOMAPI_GetUserParameter(apoComHandle, paramId);
            }
            catch (Exception)
            {
                paramValue = float.NaN;
            }
            return paramValue;
        }
        /// <summary>
        /// Asks the selected backend to restore its user parameters; false on native failure or a
        /// swallowed exception.
        /// </summary>
        public static bool ResetUserParameters(IntPtr apoComHandle, bool isUSB, bool isHook)
        {
            bool apoResult = false;
            try
            {
                if(isHook)
                    apoResult = BraveLinHookAPI.SEAPOCOMAPI_ResetUserParameters(apoComHandle);
                else if (isUSB)
                    apoResult = BraveLinUSBAPI.SEAPOCOMAPI_ResetUserParameters(apoComHandle);
                else
                    apoResult = DraleLioAPI.SEAPOCOMAPI_ResetUserParameters(apoComHandle);
            }
            catch (Exception)
            {

            }
            return apoResult;
        }
        /// <summary>
        /// Returns the backend's own error code directly instead of a bool, so the meaning of
        /// values other than -1 comes from the native side.
        /// </summary>
        public static int GetLastError(IntPtr apoComHandle, bool isUSB, bool isHook)
        {
            // A swallowed exception yields -1, so it cannot be read as a native "no error" code of 0.
            int apoResult = 0;
            try
            {
                // Should be called with the same flags used for the operation that failed, since
                // each backend is queried separately.
                if(isHook)
                    apoResult = BraveLinHookAPI.SEAPOCOMAPI_GetLastError(apoComHandle);
                else if (isUSB)
                    apoResult = BraveLinUSBAPI.SEAPOCOMAPI_GetLastError(apoComHandle);
                else
                    apoResult = DraleLioAPI.SEAPOCOMAPI_GetLastError(apoComHandle);
            }
            catch (Exception)
            {
                apoResult = -1;
            }
            return apoResult;
        }
    }
}
