/*
 * Writes two inventory files to disk and reads them back in ISO-8859-1. The P7 inventory book uses
 * an ArquivoP7 wrapping an InventarioModeloP7 with header data, items and a footer total. The
 * accounting file uses an ArquivoAlterdataContabil wrapping items under a year header. Each test
 * builds its content through ArquivoFactory, calls Salvar on a folder that does not exist yet,
 * checks fixed-width fields, and deletes the folder in finally. A theory checks which code opens a
 * P7 item line.
 */
using System;
using System.IO;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Inventario;
using MelriRa.Infrastructure.Crosscutting.Inventario.AlterdataContabil;
using MelriRa.Infrastructure.Crosscutting.Inventario.ModeloP7;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Xunit;

namespace Suite.Tests.Inventario
{
    public class InventarioTests
    {
        private static readonly DateTime Data = new DateTime(2023, 12, 31);

        /// <summary>
        /// The total 5184.9 equals 1234.5 times 4.2 and matches the footer total set in the first
        /// test.
        /// </summary>
        private static ItensInventarioModeloP7 ItemP7(ClassificacaoFiscal classificacao) =>
            ItensInventarioModeloP7.Criar.ComCodigo("123").ComBarras("7891234567895").ComNcm("10063021").ComDescricao("Arroz tipo 1")
                .ComQuantidade(1234.5m).ComPrecoInventario(4.2m).ComUnidadeMedida("KG").ComTotal(5184.9m).ComClassificacaoFiscal(classificacao).Build();

        /// <summary>
        /// Lines are read as Latin-1 so the accented header compares equal.
        /// </summary>
        private static string[] LerLinhas(InventarioDefault arquivo) =>
            File.ReadAllLines(Path.Combine(arquivo.CaminhoDoArquivo, arquivo.Nome), Encoding.GetEncoding("iso-8859-1"));

        [Fact]
        public void The_P7_inventory_book_is_written_with_header_items_and_total()
        {
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var arquivo = new ArquivoFactory<ArquivoP7>();
            arquivo.Arquivo.CaminhoDoArquivo = pasta;
            arquivo.Arquivo.DataInventario = Data;
            var inventario = new ArquivoFactory<InventarioModeloP7>();
            inventario.Arquivo.DataInventario = Data;
            inventario.Arquivo.RazaoSocial = "Mercado Modelo";
            inventario.Arquivo.Cnpj = "12.345.678/0001-90";
            inventario.Arquivo.NumeroLivro = 2;
            inventario.Arquivo.NumeroFolha = 15;
            inventario.Arquivo.AdicionarItem(ItemP7(ClassificacaoFiscal.Codigo));
            inventario.Arquivo.Rodape = new InventarioModeloP7Rodape { Total = 5184.9m };
            arquivo.Arquivo.InventarioModeloAlterdataContabil = inventario.Arquivo;

            try
            {
                // Salvar must create the folder itself, since the test only composes its path.
                arquivo.Arquivo.Salvar();

                var linhas = LerLinhas(arquivo.Arquivo);
                // The file name comes from the inventory date written as yyyyMMdd.
                Assert.Equal("INVENTARIO_20231231.txt", arquivo.Arquivo.Nome);
                Assert.Equal("REGISTRO DE INVENTÁRIO", linhas[0].Trim());
                Assert.Contains("Livro.: 2", linhas[1]);
                Assert.Contains("Estoque existente em 31/12/2023", linhas[2]);
                // With ClassificacaoFiscal.Codigo the line opens with the internal code
                // zero-padded to ten digits, then spaces up to the description.
                Assert.Contains(linhas, l => l.StartsWith("0000000123     Arroz tipo 1"));
                // The total line is 23 characters once trimmed and ends in the Brazilian number
                // format 5.184,90.
                Assert.Contains(linhas, l => l.Trim().StartsWith("Total.:") && l.Trim().Length == 23 && l.EndsWith("5.184,90"));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void The_accounting_inventory_file_holds_the_year_header_and_an_item_line_per_product()
        {
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var arquivo = new ArquivoFactory<ArquivoAlterdataContabil>();
            arquivo.Arquivo.CaminhoDoArquivo = pasta;
            arquivo.Arquivo.DataInventario = Data;
            var inventario = new ArquivoFactory<InventarioModeloAlterdataContabil>();
            inventario.Arquivo.AnoInventario = Data;
            inventario.Arquivo.CodigoClienteNoSistemaDoContador = 7;
            inventario.Arquivo.AdicionarItem(ItensInventarioModeloAlterdataContabilDefault.Criar.ComCodigo("123").ComDescricao("Arroz tipo 1")
                .ComQuantidade(1234.5m).ComPrecoInventario(4.2m).ComUnidadeMedida("KG").ComAliquota(18m).Build());
            arquivo.Arquivo.InventarioModeloAlterdataContabil = inventario.Arquivo;

            try
            {
                arquivo.Arquivo.Salvar();

                var linhas = LerLinhas(arquivo.Arquivo);
                // The header holds record 100, client code 7, and the year's first and last days
                // as 01012023 and 31122023, followed by the year.
                Assert.Equal(new[] { "100  7010120233112" + "2023" }, new[] { linhas[0] });
                // Exactly one item line follows the header.
                Assert.Equal(2, linhas.Length);
                Assert.StartsWith("2  123" + new string(' ', 20) + "KG 1", linhas[1]);
                // Price 4.2 appears as 000000000420 and rate 18 as 1800, both with two implied
                // decimals.
                Assert.Contains("Arroz tipo 1".PadRight(35) + "0000123450" + "00" + "000000000420" + "1800" + "1", linhas[1]);
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        [Theory]
        [InlineData(ClassificacaoFiscal.Barras, "7891234567895  Arroz")]
        [InlineData(ClassificacaoFiscal.Ncm, "10063021       Arroz")]
        public void The_item_line_opens_with_the_code_its_classification_chooses(ClassificacaoFiscal classificacao, string inicio)
        {
            // Barcode and NCM take the same 15-character field as the internal code, padded with
            // spaces before the description.
            Assert.StartsWith(inicio, ItemP7(classificacao).Layout());
        }
    }
}
