/*
 * Defines Trampoline, a serializable class marked for F# as an object type. It carries no methods,
 * only an acquired flag and a queue of F# functions from unit to unit.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections;
using System.Runtime.ExceptionServices;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Policy;
using System.Security.Permissions;
using Microsoft.FSharp.Core;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Control;

// -------------------------------------------------------------------------
// UserCode Accessible Primitives & Types

namespace utils
{
  #region Trampoline

    [Serializable]
    [Microsoft.FSharp.Core.CompilationMapping(SourceConstructFlags.ObjectType)]
    public class Trampoline {
        /// <summary>
        /// Both fields are internal, so only code in this assembly can read or set them.
        /// </summary>
        internal bool acquired;
        internal Queue<FSharpFunc<Unit,Unit>> queue;
    }

  #endregion Trampoline
}
