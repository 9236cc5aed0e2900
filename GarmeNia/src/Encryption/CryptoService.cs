using System;
using System.Security.Cryptography;

namespace GarmeNia.Encryption
{
	/// <summary>
	/// Base class for crypto service
	/// </summary>
	public abstract class CryptoService : ICryptoService
	{
		public event EventHandler<ProgressEventArgs> Progress;
		public event EventHandler<CompletedEventArgs> Completed;

		protected RSAParameters RsaParameters;
		protected double ProcessedBytes;
		protected int CurrentPercent;

		/// <summary>
		/// Bytes to process at a time
		/// </summary>
		/// <remarks>
		/// for encryption 1024bit key -> 128 - 11 (key) = 117
		/// for encryption 2048bit key -> 256 - 11 (key) = 245
		/// for decryption 1024bit key -> 128
		/// for decyrption 2048bit key -> 256
		/// </remarks>
		public int Keysize;

		/// <summary>
		/// Is system working or free
		/// </summary>
		public bool Working { get; protected set; }

		/// <summary>
		/// Starts encryption or decryption
		/// </summary>
		/// <param name="sourcePath">source path</param>
		/// <param name="targetPath">target path</param>
		public abstract void Start(string sourcePath, string targetPath);

		/// <summary>
		/// Abstract method
		/// </summary>
		/// <param name="str">XML str or PEM str</param>
		/// <returns></returns>
		protected abstract RSAParameters InitializeFromString(string str);

		/// <summary>
		/// Infers Keys that are used in encryption or decryption from supplied path
		/// </summary>
		/// <param name="filePath">File path to the infering key, may be either XML or PEM format</param>
		protected abstract RSAParameters InitializeFromFile(string filePath);

		/// <summary>
		/// Set buffer size to the supplied buffer size
		/// </summary>
		/// <param name="bufferSize">current business of buffer size</param>
		protected void SetCurrentSize(int bufferSize)
		{
			Keysize = bufferSize;
		}

		/// <summary>
		/// Creates a CyrptoService System from a supplied file path
		/// </summary>
		/// <param name="type">Deaclares the type of the system. Either decrpytion or encrpytion</param>
		/// <param name="path">path the the key file. Ensure the file and key is the correct type</param>
		/// <returns></returns>
		public static ICryptoService FromFile(WorkType type, string path)
		{
			var cryptoService = CreateCryptoService(type);
			cryptoService.RsaParameters = cryptoService.InitializeFromFile(path);
			return cryptoService;
		}

		/// <summary>
		/// Creates a CyrptoService System from a supplied string
		/// </summary>
		/// <param name="type">Deaclares the type of the system. Either decrpytion or encrpytion</param>
		/// <param name="str">string content of the file</param>
		/// <returns>CryptoService</returns>
		public static ICryptoService FromString(WorkType type, string str)
		{
			var cryptoService = CreateCryptoService(type);
			cryptoService.RsaParameters = cryptoService.InitializeFromString(str);
			return cryptoService;
		}

		/// <summary>
		/// Generate public and private keys to be used for encryption or decryption
		/// </summary>
		/// <returns>Encryption </returns>
		public static EncryptionKeyPair GenerateKeyPair()
		{
			using (var rsa = new RSACryptoServiceProvider(2048))
			{
				var priv = rsa.ToXmlString(true);
				var pub = rsa.ToXmlString(false);
				return new EncryptionKeyPair(pub, priv);
			}
		}

		/// <summary>
		/// Stop the Encryptor or Decryptor program from running
		/// </summary>
		public void Stop()
		{
			Working = false;
		}

		/// <summary>
		/// Creates a CyrptoService according from a supplied type
		/// </summary>
		/// <param name="type">determines either encryptor or decryptor</param>
		/// <returns>CryptoService</returns>
		private static CryptoService CreateCryptoService(WorkType type)
		{
			if (type == WorkType.Encryption)
				return new Encryptor();
			return new Decryptor();
		}

		/// <summary>
		/// Calculates and fires the progress event
		/// </summary>
		/// <param name="length">total length of a file</param>
		protected void CalculateProgress(long length)
		{
			ProcessedBytes += Keysize;
			var percent = CurrentPercent;
			CurrentPercent = (int) ((ProcessedBytes/length)*100);
			
			if (CurrentPercent > percent)
			{
				OnProgress(new ProgressEventArgs(CurrentPercent));
			}
		}

		protected virtual void OnProgress(ProgressEventArgs e)
		{
			var handler = Progress;
			if (handler != null) handler(this, e);
		}
		protected virtual void OnCompleted(CompletedEventArgs e)
		{
			var handler = Completed;
			if (handler != null) handler(this, e);
		}
	}

	/// <summary>
	/// Completed Event Arguments
	/// </summary>
	public class CompletedEventArgs : EventArgs
	{
		public string FilePath { get; private set; }
		public bool Result { get; private set; }

		public CompletedEventArgs(string filePath, bool result)
		{
			Result = result;
			FilePath = filePath;
		}
	}
}
