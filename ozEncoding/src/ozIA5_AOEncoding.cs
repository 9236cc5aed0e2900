/*
 * Converts between Unicode text and a string of 7-bit code values, using an IA5 table that keeps
 * most positions of the GSM table but moves several characters. The static constructor builds the
 * decode table, inverts it into the exact encode table, and then adds 'Ç' plus approximate
 * substitutes; the two methods only read these shared tables. Encoding picks an exact code, then a
 * substitute, then '?', reporting 0, 1 or 2. Decoding prefers a two-char escape pair over a single
 * code and reports 2 when any code is unknown.
 */
using System.Text;
using System.Collections;

namespace ozEncoding
{
	///<summary>
	///basic IA5 character mapping.
	///</summary>
	public sealed class ozIA5_AOEncoding :ozEncoding
	{
		/// <summary>
		/// Maps a Unicode char to a code char, or to a two-char escape string such as "\x1B\x65"
		/// for '€'.
		/// </summary>
		static Hashtable EncodeCharLossless = new Hashtable();
		/// <summary>
		/// Holds substitutes for chars with no exact code; for example, 'á' becomes 0x7F, which
		/// decodes to 'à', and sets result 1.
		/// </summary>
		static Hashtable EncodeCharTransform = new Hashtable();
		/// <summary>
		/// Maps a code (boxed char) or an escape pair (string) to a Unicode char; codes 0x00 and
		/// 0x24 have no key, so decoding them yields '?'.
		/// </summary>
		static Hashtable DecodeChar = new Hashtable(); 

		/// <summary>
		/// The build order is fixed: DecodeChar is filled first, then inverted, then extended. A
		/// repeated DecodeChar value, or a later Add of an existing key, makes Hashtable.Add throw
		/// and type initialization fail.
		/// </summary>
		static ozIA5_AOEncoding() 
		{
			// Positions differ from the GSM table: '@' is at 0x40, '¤' at 0x02, 'ß' at 0x7E, 'ñ'
			// at 0x1E, 'Ü' at 0x5D, '§' at 0x5E, 'Ñ' at 0x5F and 'ü' at 0x7D.
			DecodeChar.Add('\x40', '@');
			DecodeChar.Add('\x01', '£');
			DecodeChar.Add('\x02', '¤');
			DecodeChar.Add('\x03', '¥');
						
			DecodeChar.Add('\x04', 'è');
			DecodeChar.Add('\x05', 'é');
			DecodeChar.Add('\x06', 'ù');
			DecodeChar.Add('\x07', 'ì');

			DecodeChar.Add('\x08', 'ò');
			DecodeChar.Add('\x09', 'ç');
			DecodeChar.Add('\x0A', '\n');
			DecodeChar.Add('\x0B', 'Ø');

			DecodeChar.Add('\x0C', 'ø');
			DecodeChar.Add('\x0D', '\r');
			DecodeChar.Add('\x0E', 'Å');
			DecodeChar.Add('\x0F', 'å');

			DecodeChar.Add('\x10', 'Δ');
			DecodeChar.Add('\x11', '_');
			DecodeChar.Add('\x12', 'Φ');
			DecodeChar.Add('\x13', 'Γ');

			DecodeChar.Add('\x14', 'Λ');
			DecodeChar.Add('\x15', 'Ω');
			DecodeChar.Add('\x16', 'Π');
			DecodeChar.Add('\x17', 'Ψ');

			DecodeChar.Add('\x18', 'Σ');
			DecodeChar.Add('\x19', 'Θ');
			DecodeChar.Add('\x1A', 'Ξ');
			DecodeChar.Add('\x1B', '\xA0');

			DecodeChar.Add("\x1B\x0A", '\x0C');
			DecodeChar.Add("\x1B\x14", '^');
			DecodeChar.Add("\x1B\x28", '{');
			DecodeChar.Add("\x1B\x29", '}');
			DecodeChar.Add("\x1B\x2F", '\\');
			DecodeChar.Add("\x1B\x3C", '[');
			DecodeChar.Add("\x1B\x3D", '~');
			DecodeChar.Add("\x1B\x3E", ']');			
			DecodeChar.Add("\x1B\x40", '|');
			DecodeChar.Add("\x1B\x65", '€');

			DecodeChar.Add('\x1C', 'Æ');
			DecodeChar.Add('\x1D', 'æ');
			DecodeChar.Add('\x7E', 'ß');
			DecodeChar.Add('\x1F', 'É');

			DecodeChar.Add('\x20', ' ');
			DecodeChar.Add('\x21', '!');
			DecodeChar.Add('\x22', '"');
			DecodeChar.Add('\x23', '#');
			DecodeChar.Add('\x25', '%');
			DecodeChar.Add('\x26', '&');
			DecodeChar.Add('\x27', '\'');
			DecodeChar.Add('\x28', '(');
			DecodeChar.Add('\x29', ')');
			DecodeChar.Add('\x2A', '*');
			DecodeChar.Add('\x2B', '+');
			DecodeChar.Add('\x2C', ',');
			DecodeChar.Add('\x2D', '-');
			DecodeChar.Add('\x2E', '.');
			DecodeChar.Add('\x2F', '/');

			DecodeChar.Add('\x30', '0');
			DecodeChar.Add('\x31', '1');
			DecodeChar.Add('\x32', '2');
			DecodeChar.Add('\x33', '3');
			DecodeChar.Add('\x34', '4');
			DecodeChar.Add('\x35', '5');
			DecodeChar.Add('\x36', '6');
			DecodeChar.Add('\x37', '7');
			DecodeChar.Add('\x38', '8');
			DecodeChar.Add('\x39', '9');
			DecodeChar.Add('\x3A', ':');
			DecodeChar.Add('\x3B', ';');
			DecodeChar.Add('\x3C', '<');
			DecodeChar.Add('\x3D', '=');
			DecodeChar.Add('\x3E', '>');
			DecodeChar.Add('\x3F', '?');						

			DecodeChar.Add('\x41', 'A');
			DecodeChar.Add('\x42', 'B');
			DecodeChar.Add('\x43', 'C');
			DecodeChar.Add('\x44', 'D');
			DecodeChar.Add('\x45', 'E');
			DecodeChar.Add('\x46', 'F');
			DecodeChar.Add('\x47', 'G');
			DecodeChar.Add('\x48', 'H');
			DecodeChar.Add('\x49', 'I');
			DecodeChar.Add('\x4A', 'J');
			DecodeChar.Add('\x4B', 'K');
			DecodeChar.Add('\x4C', 'L');
			DecodeChar.Add('\x4D', 'M');
			DecodeChar.Add('\x4E', 'N');
			DecodeChar.Add('\x4F', 'O');
			DecodeChar.Add('\x50', 'P');
			DecodeChar.Add('\x51', 'Q');
			DecodeChar.Add('\x52', 'R');
			DecodeChar.Add('\x53', 'S');
			DecodeChar.Add('\x54', 'T');
			DecodeChar.Add('\x55', 'U');
			DecodeChar.Add('\x56', 'V');
			DecodeChar.Add('\x57', 'W');
			DecodeChar.Add('\x58', 'X');
			DecodeChar.Add('\x59', 'Y');
			DecodeChar.Add('\x5A', 'Z');
			DecodeChar.Add('\x5B', 'Ä');
			DecodeChar.Add('\x5C', 'Ö');
			DecodeChar.Add('\x5F', 'Ñ');
			DecodeChar.Add('\x5D', 'Ü');
			DecodeChar.Add('\x5E', '§');
			DecodeChar.Add('\x60', '¿');

			DecodeChar.Add('\x61', 'a');
			DecodeChar.Add('\x62', 'b');
			DecodeChar.Add('\x63', 'c');
			DecodeChar.Add('\x64', 'd');
			DecodeChar.Add('\x65', 'e');
			DecodeChar.Add('\x66', 'f');
			DecodeChar.Add('\x67', 'g');
			DecodeChar.Add('\x68', 'h');
			DecodeChar.Add('\x69', 'i');
			DecodeChar.Add('\x6A', 'j');
			DecodeChar.Add('\x6B', 'k');
			DecodeChar.Add('\x6C', 'l');
			DecodeChar.Add('\x6D', 'm');
			DecodeChar.Add('\x6E', 'n');
			DecodeChar.Add('\x6F', 'o');
			DecodeChar.Add('\x70', 'p');
			DecodeChar.Add('\x71', 'q');
			DecodeChar.Add('\x72', 'r');
			DecodeChar.Add('\x73', 's');
			DecodeChar.Add('\x74', 't');
			DecodeChar.Add('\x75', 'u');
			DecodeChar.Add('\x76', 'v');
			DecodeChar.Add('\x77', 'w');
			DecodeChar.Add('\x78', 'x');
			DecodeChar.Add('\x79', 'y');
			DecodeChar.Add('\x7A', 'z');
			DecodeChar.Add('\x7B', 'ä');
			DecodeChar.Add('\x7C', 'ö');
			DecodeChar.Add('\x1E', 'ñ');
			DecodeChar.Add('\x7D', 'ü');
			DecodeChar.Add('\x7F', 'à');						
			// This is the only code above 0x7F, so encoding '¡' yields the char 0xA1.
			DecodeChar.Add('\xA1', '¡');

			// Because the values are distinct, each Unicode char gets exactly one code here,
			// whatever order the Hashtable keys enumerate in.
			foreach(object o in DecodeChar.Keys) 
			{
				EncodeCharLossless.Add(DecodeChar[o], o);
			}

			// This entry is encode-only: 'Ç' reuses the code of 'ç' and counts as exact, so
			// decoding gives 'ç'.
			EncodeCharLossless.Add('Ç','\x09');

			// These substitutes are consulted only when EncodeCharLossless has no entry, so they
			// apply just to chars without an exact code.
			EncodeCharTransform.Add('Ô','\x5C');
			EncodeCharTransform.Add('Õ','\x5C');

			EncodeCharTransform.Add('Ò','\x08');
			EncodeCharTransform.Add('Ó','\x08');
			EncodeCharTransform.Add('Ù','\x06');
			EncodeCharTransform.Add('Ú','\x06');
			EncodeCharTransform.Add('Û','\x5D');
			EncodeCharTransform.Add('Ü','\x5D');

			EncodeCharTransform.Add('á','\x7F');
			EncodeCharTransform.Add('â','\x7F');
			EncodeCharTransform.Add('ã','\x7F');
			EncodeCharTransform.Add('í','\x07');
			EncodeCharTransform.Add('î','\x07');
			EncodeCharTransform.Add('ï','\x07');
			EncodeCharTransform.Add('ò','\x08');
			EncodeCharTransform.Add('ó','\x08');
			EncodeCharTransform.Add('ô','\x7C');
			EncodeCharTransform.Add('õ','\x7C');
			EncodeCharTransform.Add('ú','\x06');
			EncodeCharTransform.Add('û','\x7D');

			EncodeCharTransform.Add('ő','\x7C');
			EncodeCharTransform.Add('Ő','\x5C');
			EncodeCharTransform.Add('Ű','\x5D');
			EncodeCharTransform.Add('ű','\x7D');

			EncodeCharTransform.Add('È','\x1F');
			EncodeCharTransform.Add('Ì','\x07');
			EncodeCharTransform.Add('Í','\x07');
			EncodeCharTransform.Add('À','\x0E');
			EncodeCharTransform.Add('Á','\x0E');
		}

		/// <summary>
		/// A null instr throws, and "" returns "" with 0. Example: for "$ő", '$' has no entry, so
		/// it becomes '?' and sets 2; 'ő' maps to 0x7C, giving "?\x7C" with the result still 2.
		/// </summary>
		public override string GetEncodedString(string instr,out int encodingResult)
		{
			encodingResult=0;
			
			StringBuilder sb = new StringBuilder();
			for(int z=0; z < instr.Length; z++) 
			{
				if(EncodeCharLossless[instr[z]]!=null) 
				{
					sb.Append(EncodeCharLossless[instr[z]]);
				} 
				else if(EncodeCharTransform[instr[z]]!=null) 
				{
					// Never lowers a 2 that an earlier char has already set.
					if(encodingResult==0)
					{
						encodingResult=1;
					}
					sb.Append(EncodeCharTransform[instr[z]]);
				}
				else 
				{
					// Once set, 2 stays for the rest of the string.
					encodingResult=2;
					sb.Append('?');
				}
			}
			return sb.ToString();
		}

		/// <summary>
		/// The result is only 0 or 2. Example: for "\x1B\x40\x40", the pair gives '|', then the
		/// lone 0x40 gives '@', so the output is "|@".
		/// </summary>
		public override string GetDecodedString(string instr,out int encodingResult)
		{
			encodingResult =0;

			StringBuilder sb = new StringBuilder();
			for(int z=0; z < instr.Length; z++) 
			{
				// This guard keeps instr[z+1] in range; the final char is always decoded alone.
				if(z < instr.Length - 1)
				{
					// A matching escape pair wins over the single 0x1B entry, which otherwise
					// decodes to '\xA0' and leaves the next char to be decoded alone.
					if(DecodeChar[""+instr[z]+instr[z+1]]!=null) 
					{
						sb.Append(DecodeChar[""+instr[z]+instr[z+1]]);
						z++;
						continue;

					}				
				}

				if(DecodeChar[instr[z]]!=null) 
				{
					sb.Append(DecodeChar[instr[z]]);
				}
				else 
				{
					// An unknown code such as 0x00 or 0x24 becomes '?', which can be told from a
					// decoded 0x3F only by encodingResult 2.
					encodingResult=2;
					sb.Append('?');
				}
			}
			return sb.ToString();
		}

	}
}
