/*
 * A disposable check that reports whether it holds, with error text.
 */
using System;

namespace CyvaTec.Dog {
  interface IWatchdogCondition : IDisposable {
    bool IsValid();
    string ErrorString { get; }
  }
}
