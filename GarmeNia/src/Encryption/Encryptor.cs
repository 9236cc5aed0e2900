using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace GarmeNia.Encryption
{
	/// <summary>
	/// encrpyts a file using the file path and supplied key
	/// </summary>
	class Encryptor : CryptoService
	{
		protected internal Encryptor()
		{
			
		}

		/// <summary>
		/// Start the Encryptor function
		/// </summary>
		/// <param name="source">path to be encrypted</param>
		/// <param name="target">path to be stored</param>
		public override void Start(string source, string target)
		{
			Working = true;
			Task.Factory.StartNew(() => InternalStart(source, target));
		}

		/// <summary>
		/// Internal start
		/// </summary>
		/// <param name="source">path to be encrypted</param>
		/// <param name="target">path to be stored</param>
		protected void InternalStart(string source, string target)
		{
			var result = false;
			try
			{
				using (var rsa = new RSACryptoServiceProvider())
				{
					rsa.ImportParameters(RsaParameters);

					using (var writeStream = new FileStream(target, FileMode.Create, FileAccess.Write, FileShare.None))
					using (var readStream = File.OpenRead(source))
					{
                        var keysize = rsa.KeySize / 8 - 11;
						SetCurrentSize(keysize);

						var buffer = new byte[keysize];
						int length;
						while ((length = readStream.Read(buffer, 0, buffer.Length)) != 0)
						{
							CalculateProgress(readStream.Length);
							if (!Working)
								return;

							if(buffer.Length != length)
							{
								var smaller = new byte[length];
								Array.Copy(buffer, smaller, length);
								buffer = smaller;
							}

							var encrypted = rsa.Encrypt(buffer, false);
							writeStream.Write(encrypted, 0, encrypted.Length);
						}

						readStream.Flush();
						readStream.Close();
						writeStream.Flush();
						writeStream.Close();

						result = true;
					}
				}
			}
			catch
			{
			}
			finally
			{
				Working = false;
				OnCompleted(new CompletedEventArgs(target, result));
			}
		}

		/// <summary>
		/// Initialize the key used in RSAParameters 
		/// </summary>
		/// <param name="str">Supplied key string</param>
		/// <returns></returns>
		protected override RSAParameters InitializeFromString(string str)
		{
			if (str.StartsWith("--"))
			{
				return ReadPublic(str);
			}

			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(str);
				return rsa.ExportParameters(false);
			}
		}

		/// <summary>
		/// Initialize the key from a supplied file
		/// </summary>
		/// <param name="filePath">File that contains either XML or PEM format</param>
		protected override RSAParameters InitializeFromFile(string filePath)
		{
			var text = File.ReadAllText(filePath);
			if(text.StartsWith("--"))
			{
				return ReadPublic(text);
			}

			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(text);
				return rsa.ExportParameters(false);
			}
		}

		/// <summary>
		/// Read public PEM RSA key. 
		/// </summary>
		/// <param name="input">string that contains the text from the file</param>
		/// <returns></returns>
		protected RSAParameters ReadPublic(string input)
		{
			var data = GetKeyData(input);
			var ms = new MemoryStream(data);
			var reader = new BinaryReader(ms);
			var seq = reader.bigEndian32();
			reader.ReadBytes(seq);

			var exSize = reader.bigEndian32();
			reader.ignoreNulls(ref exSize); // strip nulls
			var exBytes = reader.ReadBytes(exSize);

			var modSize = reader.bigEndian32();
			reader.ignoreNulls(ref modSize); // strip nulls
			var modBytes = reader.ReadBytes(modSize);

			var p = new RSAParameters
			{
				Exponent = exBytes,
				Modulus = modBytes
			};

			return p;
		}

		/// <summary>
		/// Get Key data from the supplied input
		/// </summary>
		/// <param name="input"></param>
		/// <returns></returns>
		protected byte[] GetKeyData(string input)
		{
			var lines = input.Split(new[] { '\n', '\r' });
			var n = lines
				.Select(x => x.Trim())
				.Where(x => !x.StartsWith("--") && !x.Contains(":"))
				.Aggregate((x, y) => x + y);
			return Convert.FromBase64String(n);
		}

	}
}
