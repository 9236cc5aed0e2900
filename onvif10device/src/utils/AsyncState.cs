/*
 * Models the state of an asynchronous operation as a closed set of five cases: Success carrying a
 * value of type T, Error carrying an Exception, and the payload-free Cancel, Processing and Idle.
 * Every instance stores an integer tag set at construction, and the Is* properties and Tag read
 * it. Callers branch on Tag or the Tags constants, then cast to the nested Success or Error class
 * to reach Item. Payload-free cases are shared static instances per closed type T, while Success
 * and Error make a new object per call. Equality and hashing compare tags first and then any
 * payload.
 */
namespace utils {
  using System;
  using Microsoft.FSharp.Core;

  /// <summary>
  /// The base type of all five cases; the marker attribute lets FSharp.Core treat it as a union, so
  /// F# code can pattern match on it.
  /// </summary>
  [Serializable]
  [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
  [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
  [CompilationMapping(SourceConstructFlags.SumType)]
  public class AsyncState<T>: IEquatable<AsyncState<T>>, global::System.Collections.IStructuralEquatable {
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal readonly int _tag;
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly AsyncState<T> _unique_Cancel = new AsyncState<T>(2);
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly AsyncState<T> _unique_Processing = new AsyncState<T>(3);
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    internal static readonly AsyncState<T> _unique_Idle = new AsyncState<T>(4);
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal AsyncState(int _tag) {
      this._tag = _tag;
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static AsyncState<T> NewSuccess(T item) {
      return new AsyncState<T>.Success(item);
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsSuccess {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get {
        return this._tag == 0;
      }
    }
    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static AsyncState<T> NewError(Exception item) {
      return new AsyncState<T>.Error(item);
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsError {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get {
        return this._tag == 1;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static AsyncState<T> Cancel {
      [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
      get {
        // Returns the shared singleton rather than allocating, which is why the constructor has no
        // public form for tags 2 to 4.
        return AsyncState<T>._unique_Cancel;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsCancel {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get {
        return this._tag == 2;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static AsyncState<T> Processing {
      [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
      get {
        return AsyncState<T>._unique_Processing;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsProcessing {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get {
        return this._tag == 3;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public static AsyncState<T> Idle {
      [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
      get {
        return AsyncState<T>._unique_Idle;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public bool IsIdle {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get {
        return this._tag == 4;
      }
    }
    [global::System.Diagnostics.DebuggerNonUserCode]
    [global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never)]
    public int Tag {
      [global::System.Diagnostics.DebuggerNonUserCode]
      get {
        return this._tag;
      }
    }
    [global::System.Runtime.CompilerServices.SpecialName]
    [global::System.Diagnostics.DebuggerNonUserCode]
    internal object __DebugDisplay() {
      return global::Microsoft.FSharp.Core.ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<AsyncState<T>, string>>(new PrintfFormat<FSharpFunc<AsyncState<T>, string>, Unit, string, string, string>(@"%+0.8A")).Invoke(this);
    }
    /// <summary>
    /// Hashes the tag and, for Success and Error, mixes in the payload's hash from the supplied
    /// comparer; payload-free cases hash to their tag alone, so Cancel, Processing and Idle get 2,
    /// 3 and 4.
    /// </summary>
    public int GetHashCode(global::System.Collections.IEqualityComparer comp) {
      if (this != null) {
        int num = 0;
        switch (this.Tag) {
          case 1: {
            AsyncState<T>.Error _error = (AsyncState<T>.Error)this;
            num = 1;
            int num2 = -1640531527;
            Exception item1 = _error.item;
            // With num set to 1 the mix term is (1 << 6) + (1 >> 2) = 64, so an Error whose
            // exception hashes to h yields -1640531527 + h + 64.
            num = num2 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<Exception>(comp, item1) + ((num << 6) + (num >> 2)));
            return num;
          }
          // These cases carry no data, so the tag alone identifies them and equal values get equal
          // hashes.
          case 2:
            num = 2;
            return num;
          case 3:
            num = 3;
            return num;
          case 4:
            num = 4;
            return num;
          default: {
            AsyncState<T>.Success _success = (AsyncState<T>.Success)this;
            num = 0;
            int num1 = -1640531527;
            T item = _success.item;
            // Here num is 0, so the shift terms add nothing and the result is -1640531527 plus the
            // hash of the item.
            num = num1 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic<T>(comp, item) + ((num << 6) + (num >> 2)));
            return num;
          }
        }
      }
      return 0;
    }
    /// <summary>
    /// Uses F#'s generic equality comparer, so this matches the comparer-based Equals for the same
    /// pair of values.
    /// </summary>
    public sealed override int GetHashCode() {
      return this.GetHashCode(global::Microsoft.FSharp.Core.LanguagePrimitives.GenericEqualityComparer);
    }
    /// <summary>
    /// Comparer-based equality used by structural comparisons: a null or non-AsyncState argument
    /// gives false, and a tag mismatch gives false before any cast is tried.
    /// </summary>
    public bool Equals(object obj, global::System.Collections.IEqualityComparer comp) {
      if (this != null) {
        AsyncState<T> that = obj as AsyncState<T>;
        if (that != null) {
          // Matching tags guarantee both sides are the same nested class, which makes the casts
          // below safe.
          if (this._tag == that._tag) {
            switch (this.Tag) {
              case 0: {
                AsyncState<T>.Success _success = (AsyncState<T>.Success)this;
                AsyncState<T>.Success _success_ = (AsyncState<T>.Success)that;
                T item = _success.item;
                T item_ = _success_.item;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<T>(comp, item, item_);
              }
              case 1: {
                AsyncState<T>.Error _error = (AsyncState<T>.Error)this;
                AsyncState<T>.Error _error_ = (AsyncState<T>.Error)that;
                return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic<Exception>(comp, _error.item, _error_.item);
              }
              // Tags 2 to 4 have no payload, so the same tag alone means equal.
              default:
                return true;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return obj == null;
      }
    }
    /// <summary>
    /// Typed equality with the same shape as the comparer overload, but payloads go through F#'s
    /// equivalence-relation generic equality instead of a supplied comparer.
    /// </summary>
    public bool Equals(AsyncState<T> obj) {
      if (this != null) {
        if (obj != null) {
          if (this._tag == obj._tag) {
            switch (this.Tag) {
              case 0: {
                AsyncState<T>.Success _success = (AsyncState<T>.Success)this;
                AsyncState<T>.Success _success_ = (AsyncState<T>.Success)obj;
                T item = _success.item;
                T item_ = _success_.item;
                // Item equality is delegated to FSharp.Core generic equality, so structural types
                // such as F# records or arrays compare by content.
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<T>(item, item_);
              }
              case 1: {
                AsyncState<T>.Error _error = (AsyncState<T>.Error)this;
                AsyncState<T>.Error _error_ = (AsyncState<T>.Error)obj;
                return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic<Exception>(_error.item, _error_.item);
              }
              default:
                return true;
            }
          }
          else {
            return false;
          }
        }
        else {
          return false;
        }
      }
      else {
        return (object)obj == null;
      }
    }
    /// <summary>
    /// Anything that is not an AsyncState&lt;T&gt;, including null, is unequal; otherwise this
    /// defers to the typed overload.
    /// </summary>
    public sealed override bool Equals(object obj) {
      AsyncState<T> _obj = obj as AsyncState<T>;
      if ((object)_obj != null) {
        return this.Equals(_obj);
      }
      else {
        return false;
      }
    }
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(AsyncState<>.SuccessDebugProxy))]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    public class Success: AsyncState<T> {
      /// <summary>
      /// Set once in the constructor and exposed read-only through Item.
      /// </summary>
      internal readonly T item;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal Success(T item)
      : base(0) {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public T Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }
    [global::System.Diagnostics.DebuggerTypeProxy(typeof(AsyncState<>.ErrorDebugProxy))]
    [global::System.Diagnostics.DebuggerDisplayAttribute("{__DebugDisplay(),nq}")]
    [Serializable]
    [global::System.Runtime.CompilerServices.SpecialName]
    public class Error: AsyncState<T> {
      /// <summary>
      /// Stores the exception given to NewError; equality and hashing of Error values go through
      /// this field.
      /// </summary>
      internal readonly Exception item;
      [global::System.Diagnostics.DebuggerNonUserCode]
      internal Error(Exception item)
      : base(1) {
        this.item = item;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public Exception Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this.item;
        }
      }
    }
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class SuccessDebugProxy {
      internal AsyncState<T>.Success _obj;
      [global::System.Diagnostics.DebuggerNonUserCode]
      public SuccessDebugProxy(AsyncState<T>.Success obj) {
        this._obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 0, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public T Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
    [global::System.Runtime.CompilerServices.SpecialName]
    internal class ErrorDebugProxy {
      internal AsyncState<T>.Error _obj;
      [global::System.Diagnostics.DebuggerNonUserCode]
      public ErrorDebugProxy(AsyncState<T>.Error obj) {
        this._obj = obj;
      }
      [CompilationMapping(SourceConstructFlags.Field, 1, 0)]
      [global::System.Diagnostics.DebuggerNonUserCode]
      public Exception Item {
        [global::System.Diagnostics.DebuggerNonUserCode]
        get {
          return this._obj.item;
        }
      }
    }
    /// <summary>
    /// Constants equal to the values returned by Tag, usable as case labels in a switch; Success is
    /// 0, Error 1, Cancel 2, Processing 3 and Idle 4.
    /// </summary>
    public static class Tags {
      public const int Success = 0;
      public const int Error = 1;
      public const int Cancel = 2;
      public const int Processing = 3;
      public const int Idle = 4;
    }
  }
}
