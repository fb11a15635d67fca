/*
 * Round-trips two rows through ExcelContext. Exportar writes them to a uniquely named .xlsx file
 * in the temp folder, and Obter<Linha> reads that file back. The test expects the codes and the
 * decimal quantities to return in the same order, including the fractional 2.5.
 */
using System;
using System.IO;
using System.Linq;
using TalriBex.Xml.Framework.Context;
using Xunit;

namespace Suite.Tests.TalriBex
{
    public class ExcelContextTests
    {
        [Fact]
        public void A_spreadsheet_written_by_Exportar_is_read_back_by_Obter()
        {
            // The GUID in the name keeps concurrent runs from sharing a file, and the finally
            // block deletes the file even when an assertion fails.
            var arquivo = Path.Combine(Path.GetTempPath(), $"talribex-{Guid.NewGuid():N}.xlsx");
            var context = new ExcelContext();
            try
            {
                context.Exportar(arquivo, new[] { new Linha { Codigo = "A1", Quantidade = 2.5m }, new Linha { Codigo = "B2", Quantidade = 4 } });

                var linhas = context.Obter<Linha>(arquivo).ToList();

                Assert.Equal(new[] { "A1", "B2" }, linhas.Select(l => l.Codigo));
                Assert.Equal(new[] { 2.5m, 4m }, linhas.Select(l => l.Quantidade));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        public class Linha
        {
            public string Codigo { get; set; }
            public decimal Quantidade { get; set; }
        }
    }
}
