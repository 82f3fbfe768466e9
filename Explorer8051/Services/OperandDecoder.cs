using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;
using QuadeTia.Explorer8051.Domain.Services;

namespace QuadeTia.Explorer8051.Services
{
	public class OperandDecoder(ISFRRepository sfrRepository, ISBitRespository sBitRespository) : IOperandDecoder
	{
		/// <summary>
		/// A number in ASM51 notation: hex digits, a leading 0 before a letter, and the suffix H (#0FH, 0A5H, 0030H).
		/// </summary>
		public static string ToAsmNumber(int value, int digits)
		{
			var text = value.ToString("X" + digits);
			return (char.IsLetter(text[0]) ? "0" : "") + text + "H";
		}

		public string DecodeOperands(Instruction instruction, byte[] bytes, int address, Func<int, string> labelOf)
		{
			var operands = instruction.Operands.Split(',', StringSplitOptions.RemoveEmptyEntries);
			var texts = new string[operands.Length];
			// MOV direct,direct (85) stores the source byte before the destination byte.
			IEnumerable<int> byteOrder = instruction.HexCode == "85" ? [1, 0] : Enumerable.Range(0, operands.Length);
			var next = 1;
			foreach (var index in byteOrder)
			{
				texts[index] = operands[index] switch
				{
					"#data" => "#" + ToAsmNumber(bytes[next++], 2),
					"#data16" => "#" + ToAsmNumber(bytes[next++] << 8 | bytes[next++], 4),
					"direct" => GetDirectName(bytes[next++]),
					"bit" => GetBitName(bytes[next++]),
					"/bit" => "/" + GetBitName(bytes[next++]),
					"rel" or "addr11" or "addr16" => GetCodeAddressText(GetTargetAddress(instruction, bytes, address).Value, labelOf),
					_ => operands[index]
				};
			}
			return string.Join(",", texts);
		}

		public int? GetTargetAddress(Instruction instruction, byte[] bytes, int address)
		{
			switch (instruction.Operands.Split(',')[^1])
			{
				case "rel":
					return (address + instruction.Bytes + (sbyte)bytes[^1]) & 0xFFFF;
				case "addr11":
					// The page (top five bits) is that of the next instruction; the opcode's top three bits follow.
					return ((address + 2) & 0xF800) | ((bytes[0] & 0xE0) << 3) | bytes[1];
				case "addr16":
					return bytes[1] << 8 | bytes[2];
				default:
					return null;
			}
		}

		private static string GetCodeAddressText(int address, Func<int, string> labelOf)
		{
			return labelOf(address) ?? ToAsmNumber(address, 4);
		}

		private string GetDirectName(byte address)
		{
			return sfrRepository.GetSFRByAddress(address.ToString("X2"))?.Name ?? ToAsmNumber(address, 2);
		}

		private string GetBitName(byte address)
		{
			var name = sBitRespository.GetSbitByAddress(address.ToString("X2"))?.Name;
			if (name != null)
			{
				return name;
			}

			// Bits 00H to 7FH are the bits of the RAM bytes 20H to 2FH.
			return address < 0x80 ? $"{ToAsmNumber(0x20 + address / 8, 2)}.{address % 8}" : ToAsmNumber(address, 2);
		}
	}
}
