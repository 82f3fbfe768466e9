/*
 * Renders a listing as an HTML page: the title as page title and heading, a background image from
 * a local path, and one table row per listing line.
 */
using System.Net;
using System.Text;
using QuadeTia.Explorer8051.Domain.BOs.Entities;
using QuadeTia.Explorer8051.Domain.DataAccess;
using QuadeTia.Explorer8051.Domain.Services;

namespace QuadeTia.Explorer8051.Services
{
	public class ReportingService(IResourcePathRepository resourcePathRepository) : IReportingService
	{
		public string BuildHtmlReport(IEnumerable<ListingLine> listing, string title)
		{
			// The local path becomes a file URI so that the page can load it as a CSS url.
			var backgroundImageUrl = new Uri(resourcePathRepository.GetCircuitBackgroundImagePath()).AbsoluteUri;
			var html = new StringBuilder();
			html.AppendLine("<!DOCTYPE html>");
			html.AppendLine("<html>");
			html.AppendLine($"<head><meta charset=\"utf-8\"><title>{WebUtility.HtmlEncode(title)}</title>");
			// Doubled braces are literal CSS braces inside the interpolated string.
			html.AppendLine($"<style>body {{ background-image: url('{backgroundImageUrl}'); font-family: Consolas, monospace; }} th, td {{ padding: 0 8px; text-align: left; }}</style></head>");
			html.AppendLine($"<body><h1>{WebUtility.HtmlEncode(title)}</h1>");
			html.AppendLine("<table>");
			html.AppendLine("<tr><th>Address</th><th>Bytes</th><th>Label</th><th>Mnemonic</th><th>Operands</th><th>Comment</th></tr>");
			foreach (var line in listing)
			{
				string[] cells = [line.Address.ToString("X4"), line.Bytes, line.Label, line.Mnemonic, line.Operands, line.Comment];
				// Every cell is HTML-encoded; a null label or comment encodes to null and leaves
				// its cell empty.
				html.AppendLine("<tr>" + string.Concat(cells.Select(x => "<td>" + WebUtility.HtmlEncode(x) + "</td>")) + "</tr>");
			}
			html.AppendLine("</table>");
			html.AppendLine("</body>");
			html.AppendLine("</html>");
			return html.ToString();
		}
	}
}
