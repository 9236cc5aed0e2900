using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace GarmeNia.Encryption
{
	/// <summary>
	/// decrpyts a file using the file path and supplied key
	/// </summary>
	class Decryptor : CryptoService
	{
		/// <summary>
		/// Start the decryptor function
		/// </summary>
		/// <param name="source">path to be decrypted</param>
		/// <param name="target">path to be stored</param>
		public override void Start(string source, string target)
		{
			Working = true;
			Task.Factory.StartNew(() => InternalStart(source, target));
		}

		/// <summary>
		/// Internal start decryption function
		/// </summary>
		/// <param name="source">path to be decrypted</param>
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
					{
                        var keysize = rsa.KeySize / 8;
						SetCurrentSize(keysize);

						var buffer = new byte[keysize];
				        using (var readStream = File.OpenRead(source))
				        {
				        while (readStream.Read(buffer, 0, buffer.Length) != 0)
						{
							if (!Working)
								return;

							CalculateProgress(readStream.Length);
							var decrypted = rsa.Decrypt(buffer, false);
							writeStream.Write(decrypted, 0, decrypted.Length);
						}

                        readStream.Flush();
				        readStream.Close();
				        }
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
				return readPEM(str);
			}

			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(str);
				return rsa.ExportParameters(true);
			}
		}

		/// <summary>
		/// Initialize the key from a supplied file
		/// </summary>
		/// <param name="filePath">File that contains either XML or PEM format</param>
		/// <returns></returns>
		protected override RSAParameters InitializeFromFile(string filePath)
		{
			var text = File.ReadAllText(filePath);
			if(text.StartsWith("--"))
			{
				return readPEM(text);
			}

			using (var rsa = new RSACryptoServiceProvider())
			{
				rsa.FromXmlString(text);
				return rsa.ExportParameters(true);
			}
		}

		/// <summary>
		/// Read a PEM RSA key presumbly 2048bit strength. 
		/// </summary>
		/// <param name="input">string that contains the text from the file</param>
		/// <returns></returns>
		public static RSAParameters readPEM(string input)
		{
			var data = getKeyData(input);
			var ms = new MemoryStream(data);
			var reader = new BinaryReader(ms);

			reader.ReadUInt32(); // sequence
			assertEquals<int>(reader.ReadUInt16(), 0x0102);
			assertEquals<int>(reader.ReadByte(), 0);

			Func<byte[]> readNext = () => {
				assertEquals(reader.ReadByte() & 0x1f, 0x2);
				int size = reader.ReadByte();
				if( (size & 0x80) != 0)
				{
					var len = size & 0x7f;
					var bytes = reader.ReadBytes(len);
					Array.Reverse(bytes);
					Array.Resize(ref bytes, 4);
					size = BitConverter.ToInt32(bytes, 0);
				}
				reader.ignoreNulls(ref size);
				return reader.ReadBytes(size);
			};

			var p = new RSAParameters {
				Modulus = readNext(),
				Exponent = readNext(),
				D = readNext(),
				P = readNext(),
				Q = readNext(),
				DP = readNext(),
				DQ = readNext(),
				InverseQ = readNext(),
			};
			return p;
		}

		/// <summary>
		/// Assert test
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="a"></param>
		/// <param name="b"></param>
		public static void assertEquals<T>(T a, T b)
		{
			if (!System.Collections.Generic.EqualityComparer<T>.Default.Equals(a, b))
			{
				throw new Exception(String.Format("{0} != {1}", a, b));
			}
		}

		/// <summary>
		/// Get Key Bits
		/// </summary>
		/// <param name="input">input key string</param>
		/// <returns></returns>
		public static byte[] getKeyData(string input)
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
