/*
 * Simulates an encryption run with no file access: Start returns immediately, and a background
 * task steps 100 times at 100 ms each, about ten seconds, reporting progress 0 to 99 unless
 * stopped.
 */
using System.Threading;
using System.Threading.Tasks;
using PeltaRen.Model.Encryption;
using PeltaRen.Model.Util;

namespace PeltaRen.Model.Mock
{
    class MockEncryptor : MockCryptoService
    {
        protected internal MockEncryptor()
        {
        }

        public override void Stop()
        {
            Working = false;
        }
        
        public override void Start(string source, string target)
        {
            Working = true;
            Task.Factory.StartNew(() =>
                                      {
                                          for (int i = 0; i < 100; i++)
                                          {
                                              Thread.Sleep(100);
                                              if (Working) OnProgress(new ProgressEventArgs(i));
                                          }
                                          // A stopped run ends silently with no Completed.
                                          // Otherwise Completed reports success with a fixed path
                                          // rather than target, and handlers still see Working as
                                          // true.
                                          if (Working)
                                          {
                                              OnCompleted(new CompletedEventArgs(@"D:\test.txt", true));
                                              Working = false;
                                          }
                                      });
        }
        
        protected override void InitializeFromString(string str)
        {
        }

        protected override void InitializeFromFile(string filePath)
        {
        }
    }
}
