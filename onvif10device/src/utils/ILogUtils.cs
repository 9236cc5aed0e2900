/*
 * Declares a logging contract built on System.Diagnostics tracing: it exposes a listener
 * collection, writes events with a message, a source and a TraceEventType severity, and offers
 * Flush and Close.
 */
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.Security.Policy;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace utils {  
public interface ILogUtils
{ 
  System.Diagnostics.TraceListenerCollection listeners { get;  } 
  void WriteEvent(string evtMsg, string evtSrc, System.Diagnostics.TraceEventType evtType);
  void Flush();
  void Close();
}

}
