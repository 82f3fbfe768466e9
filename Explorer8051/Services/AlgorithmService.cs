/*
 * Turns Intel HEX text into a disassembly listing. ReadIntelHex checks each record and fills a
 * sorted map from 16-bit address to byte. BuildListing asks the control flow analysis where
 * instructions start, cuts memory into instructions and leftover data bytes, and gathers the jump
 * and call targets. It then writes one listing line per piece, with labels and decoded operands. A
 * malformed or unsupported record throws with its line number.
 */
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.Services;

namespace QuadeTia.Explorer8051.Services
{
	public class AlgorithmService(
		IInstructionSetService instructionSetService,
		IOperandDecoder operandDecoder,
		IControlFlowAnalysisService controlFlowAnalysisService,
		IXRefService xRefService,
		ISymbolService symbolService) : IAlgorithmService
	{
		private const string SixteenBitOnlyReason = "This program is written for the 8051, which addresses at most 64KB of code memory, so it reads only 16 bit address data records.";

		public SortedDictionary<int, byte> ReadIntelHex(string intelHexText)
		{
			var memory = new SortedDictionary<int, byte>();
			// Splitting on '\n' and trimming each line also strips the '\r' of Windows line ends;
			// blank lines are skipped but still counted in line numbers.
			var lines = intelHexText.Split('\n');
			for (var index = 0; index < lines.Length; index++)
			{
				var line = lines[index].Trim();
				if (line.Length == 0)
				{
					continue;
				}

				var lineNumber = index + 1;
				var record = ReadRecord(line, lineNumber);
				// All bytes of a record, checksum included, must sum to a multiple of 256: for
				// ":01000000FF00" the sum 01+00+00+00+FF+00 is 100H.
				if (record.Sum(x => x) % 256 != 0)
				{
					throw new InvalidDataException($"Line {lineNumber}: the record's checksum is wrong.");
				}

				var address = record[1] << 8 | record[2];
				var recordType = record[3];
				// An end-of-file record stops reading, so any lines after it are ignored.
				if (recordType == 0x01)
				{
					break;
				}
				switch (recordType)
				{
					case 0x00:
						for (var i = 0; i < record[0]; i++)
						{
							// Addresses wrap past FFFFH to 0000H, and a later record overwrites an
							// earlier byte at the same address.
							memory[(address + i) & 0xFFFF] = record[4 + i];
						}
						break;
					case 0x02:
						throw new NotSupportedException($"Line {lineNumber}: Extended Segment Address records (type 02) are not supported. {SixteenBitOnlyReason}");
					case 0x04:
						throw new NotSupportedException($"Line {lineNumber}: Extended Linear Address records (type 04) are not supported. {SixteenBitOnlyReason}");
					default:
						throw new InvalidDataException($"Line {lineNumber}: record type {recordType:X2} is not supported.");
				}
			}

			if (memory.Count == 0)
			{
				throw new InvalidDataException("The file holds no data records.");
			}
			return memory;
		}

		public List<ListingLine> BuildListing(string intelHexText)
		{
			var memory = ReadIntelHex(intelHexText);
			var instructionStarts = controlFlowAnalysisService.FindInstructionStarts(memory);

			// One piece per instruction, one per byte that no instruction covers.
			var pieces = new List<(int Address, Instruction Instruction, byte[] Bytes)>();
			var nextFreeAddress = 0;
			// Where reads nextFreeAddress lazily as the keys are walked in ascending order, so
			// bytes inside an instruction already placed are skipped. For example, a three-byte
			// instruction at 0000H moves nextFreeAddress to 3, which drops keys 1 and 2.
			foreach (var address in memory.Keys.Where(x => x >= nextFreeAddress))
			{
				byte[] bytes = null;
				var instruction = instructionStarts.Contains(address)
					? instructionSetService.GetInstructionAt(memory, address, out bytes)
					: null;
				pieces.Add(instruction != null ? (address, instruction, bytes) : (address, null, [memory[address]]));
				nextFreeAddress = address + pieces[^1].Bytes.Length;
			}

			var crossReferences = xRefService.FindCrossReferences(memory, pieces.Where(x => x.Instruction != null).Select(x => x.Address));
			string labelOf(int address) => symbolService.GetLabel(address, crossReferences);

			return pieces.Select(x => new ListingLine
			{
				Address = x.Address,
				Bytes = string.Join(" ", x.Bytes.Select(b => b.ToString("X2"))),
				Label = labelOf(x.Address),
				Mnemonic = x.Instruction?.Mnemonic ?? ListingLine.DataMnemonic,
				Operands = x.Instruction == null
					? OperandDecoder.ToAsmNumber(x.Bytes[0], 2)
					: operandDecoder.DecodeOperands(x.Instruction, x.Bytes, x.Address, labelOf),
				Comment = crossReferences.TryGetValue(x.Address, out var referrers)
					? "Referenced from " + string.Join(", ", referrers.Select(a => OperandDecoder.ToAsmNumber(a, 4)))
					: null
			}).ToList();
		}

		/// <summary>
		/// A record is a colon followed by an even number of hex digits, so the line's length is
		/// odd. Its bytes are the count, two address bytes, the type, count data bytes and a
		/// checksum, which gives a length of count + 5.
		/// </summary>
		private static byte[] ReadRecord(string line, int lineNumber)
		{
			byte[] record = null;
			if (line[0] == ':' && line.Length % 2 == 1 && line.Skip(1).All(char.IsAsciiHexDigit))
			{
				record = Convert.FromHexString(line.AsSpan(1));
			}
			if (record == null || record.Length < 5 || record.Length != record[0] + 5)
			{
				throw new InvalidDataException($"Line {lineNumber} is not an Intel HEX record: {line}");
			}
			return record;
		}
	}
}
