/*
 * Converts between Unicode text and a string of GSM 7-bit default-alphabet code values, held one
 * code per char, with two-char escape sequences for the extended characters. A static constructor
 * fills a decode table keyed by code or escape pair, inverts it into the exact encode table, then
 * adds encode-only entries and approximate substitutes. After that, both methods only read these
 * shared tables. GetEncodedString tries the exact table, then the substitute table, and otherwise
 * writes '?', reporting the worst outcome as 0, 1 or 2. GetDecodedString tries a two-char escape
 * key before a single-char key and reports 2 if any code was unknown.
 */
using System.Text;
using System.Collections;

namespace ozEncoding
{
	/// <summary>
	/// Encoded text is not bit-packed: each code 0x00–0x7F is one char of the returned string, and
	/// an extended character takes two chars, 0x1B followed by its code.
	/// </summary>
	public sealed class ozGSM7bitEncoding :ozEncoding
	{
		/// <summary>
		/// Maps a Unicode char to its code, stored as a boxed char or, for extended characters, as
		/// a two-char string; a hit here leaves encodingResult unchanged.
		/// </summary>
		static Hashtable EncodeCharLossless = new Hashtable();
		/// <summary>
		/// Holds approximate codes for chars that have no exact code, such as accented letters
		/// given a similar letter's code; using one raises encodingResult to 1.
		/// </summary>
		static Hashtable EncodeCharTransform = new Hashtable();
		/// <summary>
		/// Keys are mixed: a boxed char for single codes and a two-char string for escape pairs,
		/// which Hashtable treats as different keys, so '\x1B' and "\x1B\x28" coexist. All values
		/// are distinct, which the inversion loop relies on.
		/// </summary>
		static Hashtable DecodeChar = new Hashtable(); 

		/// <summary>
		/// Runs once before first use, and the order matters: DecodeChar must be complete before it
		/// is inverted. Hashtable.Add throws on a duplicate key, so a repeated DecodeChar value or
		/// a second Add of an existing char would make type initialization fail.
		/// </summary>
		static ozGSM7bitEncoding() 
		{
			DecodeChar.Add('\x00', '@');
			DecodeChar.Add('\x01', '£');
			DecodeChar.Add('\x02', '$');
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
			// A lone 0x1B, not followed by a known escape code, decodes to a no-break space;
			// encoding '\xA0' gives 0x1B back.
			DecodeChar.Add('\x1B', '\xA0');

			// Escape pairs are string keys so that GetDecodedString can match them before the
			// single 0x1B entry; on encoding, '€' becomes the two chars 0x1B 0x65.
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
			DecodeChar.Add('\x1E', 'ß');
			DecodeChar.Add('\x1F', 'É');

			DecodeChar.Add('\x20', ' ');
			DecodeChar.Add('\x21', '!');
			DecodeChar.Add('\x22', '"');
			DecodeChar.Add('\x23', '#');
			DecodeChar.Add('\x24', '¤');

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

			DecodeChar.Add('\x40', '¡');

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
			DecodeChar.Add('\x5D', 'Ñ');
			DecodeChar.Add('\x5E', 'Ü');
			DecodeChar.Add('\x5F', '§');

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
			DecodeChar.Add('\x7D', 'ñ');
			DecodeChar.Add('\x7E', 'ü');
			DecodeChar.Add('\x7F', 'à');						

			// Inverts the table, so each Unicode value becomes a key whose value is its code char
			// or escape string; key order does not matter because the values are unique.
			foreach(object o in DecodeChar.Keys) 
			{
				EncodeCharLossless.Add(DecodeChar[o], o);
			}

			// This entry is encode-only: 'Ç' shares the code of 'ç', so decoding returns 'ç' while
			// encoding still reports 0.
			EncodeCharLossless.Add('Ç','\x09');

			// Greek capitals shaped like Latin letters take the Latin letter's code; for example,
			// Greek 'Α' encodes to 0x41 and decodes back as Latin 'A'.
			EncodeCharLossless.Add('Α','\x41');
			EncodeCharLossless.Add('Β','\x42');
			EncodeCharLossless.Add('Ε','\x45');
			EncodeCharLossless.Add('Η','\x48');
			EncodeCharLossless.Add('Ι','\x49');
			EncodeCharLossless.Add('Κ','\x4B');
			EncodeCharLossless.Add('Μ','\x4D');
			EncodeCharLossless.Add('Ν','\x4E');
			EncodeCharLossless.Add('Ο','\x4F');
			EncodeCharLossless.Add('Ρ','\x50');
			EncodeCharLossless.Add('Τ','\x54');
			EncodeCharLossless.Add('Υ','\x59');
			EncodeCharLossless.Add('Χ','\x58');
			EncodeCharLossless.Add('Ζ','\x5A');

			// This table is checked only after EncodeCharLossless misses, so an entry here takes
			// effect just for chars absent from that table.
			EncodeCharTransform.Add('Ô','\x5C');
			EncodeCharTransform.Add('Õ','\x5C');

			EncodeCharTransform.Add('Ò','\x08');
			EncodeCharTransform.Add('Ó','\x08');
			EncodeCharTransform.Add('Ù','\x06');
			EncodeCharTransform.Add('Ú','\x06');
			EncodeCharTransform.Add('Û','\x5E');
			EncodeCharTransform.Add('Ü','\x5E');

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
			EncodeCharTransform.Add('û','\x7E');

			EncodeCharTransform.Add('ő','\x7C');
			EncodeCharTransform.Add('Ő','\x5C');
			EncodeCharTransform.Add('Ű','\x5E');
			EncodeCharTransform.Add('ű','\x7E');

			EncodeCharTransform.Add('È','\x1F');
			EncodeCharTransform.Add('Ì','\x07');
			EncodeCharTransform.Add('Í','\x07');
			EncodeCharTransform.Add('À','\x0E');
			EncodeCharTransform.Add('Á','\x0E');
		}

		/// <summary>
		/// A null instr throws at instr.Length, and empty input returns "" with 0. Example: for
		/// "Á€Ж", 'Á' takes its substitute 0x0E and sets 1, '€' gives 0x1B 0x65, and 'Ж' has no
		/// entry, so it becomes '?' and sets 2, giving "\x0E\x1B\x65?".
		/// </summary>
		public override string GetEncodedString(string instr,out int encodingResult)
		{
			encodingResult=0;
			
			StringBuilder sb = new StringBuilder();
			for(int z=0; z < instr.Length; z++) 
			{
				// The indexer returns null for a missing key; Append(object) writes the stored
				// char or two-char string as is.
				if(EncodeCharLossless[instr[z]]!=null) 
				{
					sb.Append(EncodeCharLossless[instr[z]]);
				} 
				else if(EncodeCharTransform[instr[z]]!=null) 
				{
					// Raises the result only from 0, so a 2 set by an earlier unmappable char is
					// never lowered to 1.
					if(encodingResult==0)
					{
						encodingResult=1;
					}
					sb.Append(EncodeCharTransform[instr[z]]);
				}
				else 
				{
					// Once set, 2 stays, because later exact or substitute chars do not touch it.
					encodingResult=2;
					sb.Append('?');
				}
			}
			return sb.ToString();
		}


		/// <summary>
		/// The result is 0 or 2, never 1. Example: for "\x1B\x65A\x80", the pair gives '€', 'A'
		/// stays 'A', and 0x80 has no key, so it becomes '?' and sets 2, giving "€A?".
		/// </summary>
		public override string GetDecodedString(string instr,out int encodingResult)
		{
			encodingResult =0;

			StringBuilder sb = new StringBuilder();
			for(int z=0; z < instr.Length; z++) 
			{
				// This guard keeps instr[z+1] in range; the last char is always looked up alone,
				// so a trailing 0x1B decodes to '\xA0'.
				if(z < instr.Length - 1)
				{
					// Without this pair-first lookup, "\x1B\x28" would decode to '\xA0' then '('
					// instead of '{'. Any two chars are tried, but only pairs starting with 0x1B
					// are keys.
					if(DecodeChar[""+instr[z]+instr[z+1]]!=null) 
					{
						sb.Append(DecodeChar[""+instr[z]+instr[z+1]]);
						// Together with the loop's own increment, this skips both chars of the
						// pair.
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
					// A '?' here cannot be told from code 0x3F, which also decodes to '?'; only
					// encodingResult 2 tells the two apart.
					encodingResult=2;
					sb.Append('?');
				}
			}
			return sb.ToString();
		}

	}
}
