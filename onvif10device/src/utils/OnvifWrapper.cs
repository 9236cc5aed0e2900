/*
 * Declares interfaces for awaitables that follow the GetAwaiter, IsCompleted, OnCompleted and
 * GetResult shape that await uses. It also declares IDisposable<T>, which exposes a wrapped value,
 * and simple typed streams in which an input hands out disposable writers and an output hands out
 * disposable readers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Numerics;

namespace utils {
  public interface IAwaitable
  {
      IAwaiter GetAwaiter();
  }

  public interface IAwaitable<TResult>
  {
      IAwaiter<TResult> GetAwaiter();
  }

  public interface IAwaiter : INotifyCompletion
  {
      bool IsCompleted { get; }
      void GetResult();
  }

  public interface IAwaiter<TResult> : INotifyCompletion
  {
      bool IsCompleted { get; }
      TResult GetResult();
  }

  public interface IDisposable<T> : IDisposable
  {
      /// <summary>
      /// Callers read the wrapped value through this property and release it through the Dispose
      /// inherited from IDisposable.
      /// </summary>
      T value { get; }
  }

}

namespace utils {
    public interface IInputStream<T> {
        IStreamWriter<T> CreateWriter();
    }

    public interface IOutputStream<T> {
        IStreamReader<T> CreateReader();
    }

    public interface IStreamReader<T> : IDisposable {
        int Read(T[] buffer, int offset, int count);
    }

    public interface IStreamWriter<T> : IDisposable {
        void Write(T[] buffer, int offset, int count);
    }
}
