using System;
using System.Reflection;
using System.Runtime.InteropServices;
using TrustedPlatformManager;
using TrustedPlatformManager.Stubs;

// COM interop's part: make the provider that the event interface names, on the server object.
var server = new PlatformManager();
Type provider = typeof(IPlatformManagerEvents_Event).GetCustomAttribute<ComEventInterfaceAttribute>().EventProvider;
var events = (IPlatformManagerEvents_Event)Activator.CreateInstance(provider, server);

events.OwnershipTaken += () => Console.WriteLine("OwnershipTaken reached the handler.");
server.TakeOwnership();
((IDisposable)events).Dispose();
server.TakeOwnership();
