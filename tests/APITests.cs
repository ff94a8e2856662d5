/*
 * Checks the API wrapper end to end with xUnit facts: sessions open and close, each text setting
 * reads back what was set, and user parameters can be set, reset to zero and refused for bad ids.
 * They also check that error codes follow success and failure, and that the two flags pick the
 * native interface. Each fact opens its own session and frees it at the end. All but the last fact
 * use the standard interface, with both flags false.
 */
using System;
using Xunit;

namespace ElroNia.Tests
{
    // Every test runs API -> binding class -> stand-in native library from stubs/.
    public class APITests
    {
        [Fact]
        public void InitializeOpensSessionByEndpointNumber()
        {
            IntPtr handle = API.Initialize(1, false, false);
            Assert.NotEqual(IntPtr.Zero, handle);
            API.Free(handle, false, false);
        }

        [Fact]
        public void InitializeExOpensSessionByIdAndGuidButNotForEmptyId()
        {
            IntPtr handle = API.InitializeEx("speakers", "{3b5c1f2a-0000-0000-0000-000000000001}", true, false, false);
            Assert.NotEqual(IntPtr.Zero, handle);
            API.Free(handle, false, false);
            // An empty id must give IntPtr.Zero; no session is made here, so nothing is freed
            // after this call.
            Assert.Equal(IntPtr.Zero, API.InitializeEx("", "{3b5c1f2a-0000-0000-0000-000000000001}", true, false, false));
        }

        [Fact]
        public void FreeClosesSession()
        {
            IntPtr handle = API.Initialize(1, false, false);
            Assert.True(API.Free(handle, false, false));
            // After Free, the same handle value must be refused: a setter returns false, and so
            // does a second Free.
            Assert.False(API.SetIOConfig(handle, "Stereo", false, false));
            Assert.False(API.Free(handle, false, false));
        }

        [Fact]
        public void SetAPOTypeSucceedsOnOpenSession()
        {
            IntPtr handle = API.Initialize(1, false, false);
            Assert.True(API.SetAPOType(handle, "Render", false, false));
            API.Free(handle, false, false);
        }

        [Fact]
        public void IOConfigReadsBackWhatWasSet()
        {
            IntPtr handle = API.Initialize(1, false, false);
            string name = "";
            Assert.True(API.SetIOConfig(handle, "Stereo", false, false));
            Assert.True(API.GetIOConfig(handle, ref name, false, false));
            Assert.Equal("Stereo", name);
            API.Free(handle, false, false);
        }

        [Fact]
        public void UserProfileReadsBackWhatWasSet()
        {
            IntPtr handle = API.Initialize(1, false, false);
            string name = "";
            Assert.True(API.SetUserProfile(handle, "Night", false, false));
            Assert.True(API.GetUserProfile(handle, ref name, false, false));
            Assert.Equal("Night", name);
            API.Free(handle, false, false);
        }

        [Fact]
        public void ContentTypeReadsBackWhatWasSet()
        {
            IntPtr handle = API.Initialize(1, false, false);
            string name = "";
            Assert.True(API.SetContentType(handle, "Music", false, false));
            Assert.True(API.GetContentType(handle, ref name, false, false));
            Assert.Equal("Music", name);
            API.Free(handle, false, false);
        }

        [Fact]
        public void UserParametersSetGetResetAndRange()
        {
            IntPtr handle = API.Initialize(1, false, false);
            Assert.True(API.SetUserParameter(handle, 3, 0.75f, false, false));
            Assert.Equal(0.75f, API.GetUserParameter(handle, 3, false, false));
            Assert.True(API.ResetUserParameters(handle, false, false));
            // After the reset, parameter 3 is expected to read 0f rather than the 0.75 set above.
            Assert.Equal(0f, API.GetUserParameter(handle, 3, false, false));
            // Id -1 lies outside the accepted range, so the setter must report failure.
            Assert.False(API.SetUserParameter(handle, -1, 1f, false, false));
            API.Free(handle, false, false);
        }

        [Fact]
        public void GetLastErrorIsZeroAfterSuccessAndNonZeroAfterFailure()
        {
            IntPtr handle = API.Initialize(1, false, false);
            // The result is not asserted; this call only leaves a success behind, so the error
            // code reads 0.
            API.SetIOConfig(handle, "Stereo", false, false);
            Assert.Equal(0, API.GetLastError(handle, false, false));
            // Id 100000 is expected to fail, and GetLastError on the same handle must then report
            // a non-zero code.
            API.SetUserParameter(handle, 100000, 1f, false, false);
            Assert.NotEqual(0, API.GetLastError(handle, false, false));
            API.Free(handle, false, false);
        }

        [Fact]
        public void FlagsChooseTheInterfaceWithHookWinning()
        {
            // With both flags true, the hook interface opens the session. The handle then works
            // whenever isHook is true, whatever isUSB says, and fails under the USB-only or
            // standard flags.
            IntPtr hook = API.Initialize(1, true, true);
            Assert.True(API.SetIOConfig(hook, "Stereo", false, true));
            Assert.True(API.SetIOConfig(hook, "Stereo", true, true));
            Assert.False(API.SetIOConfig(hook, "Stereo", true, false));
            Assert.False(API.SetIOConfig(hook, "Stereo", false, false));

            // With only isUSB set, the USB interface opens the session. Adding isHook sends the
            // call to the hook interface instead, which refuses this handle.
            IntPtr usb = API.Initialize(1, true, false);
            Assert.True(API.SetIOConfig(usb, "Stereo", true, false));
            Assert.False(API.SetIOConfig(usb, "Stereo", true, true));
            Assert.False(API.SetIOConfig(usb, "Stereo", false, false));

            // Each handle is freed with the same flags it was opened with, so each Free reaches
            // the interface that owns the handle.
            Assert.True(API.Free(hook, true, true));
            Assert.True(API.Free(usb, true, false));
        }
    }
}
