/*
 * Every call gets the same two flags, because a handle works only with the interface that opened
 * it, as the flag tests show. The process exits with 1 if no session opens, and with 0 otherwise.
 */
using System;
using ElroNia;

// Opens a session on the interface named by the first argument (standard, usb or hook),
// sets and reads back its settings, and prints each result.
string name = args.Length > 0 ? args[0] : "standard";
// Any other argument, or no argument, leaves both flags false and selects the standard interface.
bool isUSB = name == "usb", isHook = name == "hook";

// The session is opened on endpoint 0, and IntPtr.Zero means that no session was opened.
IntPtr handle = API.Initialize(0, isUSB, isHook);
Console.WriteLine($"Initialize({name}): {(handle == IntPtr.Zero ? "failed" : "ok")}");
if (handle == IntPtr.Zero)
    return 1;

// All three getters reuse this one string through ref, so each line prints what the getter just
// before it wrote.
string text = "";
Console.WriteLine($"SetIOConfig(\"Stereo\"): {API.SetIOConfig(handle, "Stereo", isUSB, isHook)}");
Console.WriteLine($"GetIOConfig: {API.GetIOConfig(handle, ref text, isUSB, isHook)} \"{text}\"");
Console.WriteLine($"SetUserProfile(\"Night\"): {API.SetUserProfile(handle, "Night", isUSB, isHook)}");
Console.WriteLine($"GetUserProfile: {API.GetUserProfile(handle, ref text, isUSB, isHook)} \"{text}\"");
Console.WriteLine($"SetContentType(\"Music\"): {API.SetContentType(handle, "Music", isUSB, isHook)}");
Console.WriteLine($"GetContentType: {API.GetContentType(handle, ref text, isUSB, isHook)} \"{text}\"");
Console.WriteLine($"SetUserParameter(3, 0.75): {API.SetUserParameter(handle, 3, 0.75f, isUSB, isHook)}");
Console.WriteLine($"GetUserParameter(3): {API.GetUserParameter(handle, 3, isUSB, isHook)}");
Console.WriteLine($"SetAPOType(\"Render\"): {API.SetAPOType(handle, "Render", isUSB, isHook)}");
// Reading parameter 3 again after the reset shows the value the reset left, not the 0.75 set
// above.
Console.WriteLine($"ResetUserParameters: {API.ResetUserParameters(handle, isUSB, isHook)}");
Console.WriteLine($"GetUserParameter(3): {API.GetUserParameter(handle, 3, isUSB, isHook)}");
// The tests expect id -1 to be refused, so GetLastError below reports the code of that failure
// rather than 0.
Console.WriteLine($"SetUserParameter(-1, 1): {API.SetUserParameter(handle, -1, 1f, isUSB, isHook)}");
Console.WriteLine($"GetLastError: {API.GetLastError(handle, isUSB, isHook)}");
Console.WriteLine($"Free: {API.Free(handle, isUSB, isHook)}");
return 0;
