using System;
using System.Diagnostics;
using IsaiTool;

// Shows what Shellone writes to Trace, then the bool it returns.
Trace.Listeners.Add(new ConsoleTraceListener());
Console.WriteLine(SetIsapiTool.Shellone(args[0]));
