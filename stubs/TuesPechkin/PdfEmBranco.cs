// Part of the TuesPechkin stand-in (not served): writes the PDF that a conversion gives, one blank A4
// page with the title in the document information.
using System.Collections.Generic;
using System.Text;

namespace TuesPechkin
{
    internal static class PdfEmBranco
    {
        public static byte[] Gerar(string titulo)
        {
            var objetos = new[]
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] >>",
                "<< /Title (" + (titulo ?? string.Empty).Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)") + ") >>"
            };

            var pdf = new StringBuilder("%PDF-1.4\n");
            var posicoes = new List<int>();
            for (var i = 0; i < objetos.Length; i++)
            {
                posicoes.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objetos[i]).Append("\nendobj\n");
            }

            var inicioXref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objetos.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (var posicao in posicoes)
                pdf.Append(posicao.ToString("D10")).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objetos.Length + 1).Append(" /Root 1 0 R /Info 4 0 R >>\nstartxref\n")
                .Append(inicioXref).Append("\n%%EOF\n");

            return Encoding.GetEncoding(28591).GetBytes(pdf.ToString());
        }
    }
}
