/*
 * Checks price-check terminal records in two layouts. One layout is written to a file through
 * ArquivoFactory in a temporary folder and read back as ISO-8859-1; the other is rendered directly
 * with Layout. In both, the barcode is zero-padded to 13 digits and the description is upper-cased
 * and cut or padded to 20 characters. Prices are fixed-width, with separators in one layout and
 * plain cents in the other.
 */
using System;
using System.IO;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Elgin;
using MelriRa.Infrastructure.Crosscutting.ArquivoTerminalConsulta.Sweda;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Xunit;

namespace Suite.Tests.ArquivoTerminalConsulta
{
    public class ArquivoTerminalConsultaTests
    {
        [Fact]
        public void The_price_check_terminal_file_lists_the_products_in_barcode_order()
        {
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var arquivo = new ArquivoFactory<ConsultaPrecoArquivoElgin>();
            arquivo.Arquivo.CaminhoDoArquivo = pasta;
            arquivo.Arquivo.AdicionarElginItem(Elgin.Criar().ComCodigoBarra("7891000100103").ComDescricao("Leite integral 1 litro caixa").ComPrecoVenda(4.99m).Build());
            arquivo.Arquivo.AdicionarElginItem(Elgin.Criar().ComCodigoBarra("789100").ComDescricao("Cafe").ComPrecoVenda(1234.5m).Build());
            // OrdenarLista sorts the items by barcode and must run before Salvar. That is why the
            // item added second, "789100", is written first.
            arquivo.Arquivo.OrdenarLista();

            try
            {
                arquivo.Arquivo.Salvar();

                // Worked fields: 1234.5 becomes "00001.234,50", twelve characters with a dot
                // thousands separator and a comma decimal. The 28-character description is cut to
                // "LEITE INTEGRAL 1 LIT".
                Assert.Equal(new[]
                {
                    "0000000789100|CAFE                |00001.234,50|",
                    "7891000100103|LEITE INTEGRAL 1 LIT|000000004,99|"
                }, File.ReadAllLines(Path.Combine(pasta, "CONSULTA_PRECO_ELGIN.txt"), Encoding.GetEncoding("iso-8859-1")));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void A_Sweda_line_holds_the_barcode_description_prices_ncm_and_origin_in_fixed_widths()
        {
            var linha = Sweda.Criar().ComCodigoBarra("12.345").ComDescricao("Pao de queijo").ComPrecoVenda(12.5m).ComPrecoVarejo(0).ComNcm(19012000).ComOrigem(0).Build().Layout();

            // Trace: "12.345" loses its dot and is padded to "0000000012345". 12.5 is written in
            // cents as "000000001250" and a zero price as twelve zeros, with fields joined by ';'.
            Assert.Equal("0000000012345;PAO DE QUEIJO       ;000000001250;000000000000;19012000;0", linha);
        }
    }
}
