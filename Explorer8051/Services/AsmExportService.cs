/*
 * Writes a listing out as assembler source. It puts an .org wherever the addresses jump, a label
 * before each labelled line, each instruction decoded again from its bytes, data lines as .db, and
 * a closing .end.
 */
using System.Text;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.Services;

namespace QuadeTia.Explorer8051.Services
{
	public class AsmExportService(IInstructionSetService instructionSetService, IOperandDecoder operandDecoder) : IAsmExportService
	{
		public string ExportAsm(IEnumerable<ListingLine> listing)
		{
			var lines = listing.ToList();
			// A label stands only where its address starts a line; any other address is written as a number.
			var labels = lines.Where(x => !string.IsNullOrEmpty(x.Label)).ToDictionary(x => x.Address, x => x.Label);

			var source = new StringBuilder();
			int? nextAddress = null;
			foreach (var line in lines)
			{
				// This is true for the first line, where nextAddress is still null, and after any
				// gap between lines.
				if (line.Address != nextAddress)
				{
					source.AppendLine("\t.org " + OperandDecoder.ToAsmNumber(line.Address, 4));
				}

				var bytes = Convert.FromHexString(line.Bytes.Replace(" ", string.Empty));
				var statement = ".db " + OperandDecoder.ToAsmNumber(bytes[0], 2);
				if (line.Mnemonic != ListingLine.DataMnemonic)
				{
					var instruction = instructionSetService.GetInstruction(bytes[0]);
					statement = (instruction.Mnemonic + " " + operandDecoder.DecodeOperands(instruction, bytes, line.Address, labels.GetValueOrDefault)).TrimEnd();
				}
				source.AppendLine((string.IsNullOrEmpty(line.Label) ? string.Empty : line.Label + ":") + "\t" + statement);
				nextAddress = line.Address + bytes.Length;
			}
			source.AppendLine("\t.end");
			return source.ToString();
		}
	}
}
