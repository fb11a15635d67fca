/*
 * Tests record types that the program writes to or reads from semicolon-separated text, and the
 * format each field takes. Decimals are written in Brazilian form with two places in one file, and
 * with invariant numbers and SIM/NÃO words in another. S and n flags are parsed when reading. The
 * file also covers the error for an unreadable label file, an IBPT table read from a zip beside
 * the program, and EventPublisher delivering events by type.
 */
using System;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Event;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Xunit;

namespace Suite.Tests.NetFramework
{
    public class ArquivosTests
    {
        [Fact]
        public void The_ICMS_ST_refund_file_holds_one_line_per_record_in_its_layout()
        {
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            // Each run saves into a fresh folder under the temp path, which is deleted after
            // reading so runs don't collide.
            var arquivo = new ArquivoDevolucaoIcmsStSimplesNacional { CaminhoDoArquivo = pasta };
            arquivo.AdicionarDevolucaoIcmsStSimplesNacional(DevolucaoIcmsStSimplesNacional.Criar()
                .ComCnpj("11222333000181").ComRazaoSocial("Loja").ComChaveAcesso("CHAVE").ComDataEmissao(new DateTime(2024, 3, 5))
                .ComNumero(123).ComNumeroItem(1).ComDescricaoItem("Item A").ComNcm("22021000").ComQuantidade(1234.5m)
                .ComIcmsStTotal(10m).ComIcmsStUnitario(2.5m).ComQuantidadeInventario(3m).ComDescricaoItemInventario("Inv")
                .ComValorRestituir(7.25m).ComCusto(1m).Build());

            arquivo.Salvar();

            // Salvar writes DevolucaoIcmsStSimplesNacional.csv inside CaminhoDoArquivo.
            var linhas = File.ReadAllLines(Path.Combine(pasta, "DevolucaoIcmsStSimplesNacional.csv"));
            Directory.Delete(pasta, true);
            // Decimals use Brazilian form with two places, so 1234.5 becomes 1.234,50. The date is
            // yyyy-MM-dd, and every field, including the last, ends with a semicolon.
            Assert.Equal(new[] { "11222333000181;Loja;CHAVE;2024-03-05;123;1;Item A;22021000;1.234,50;10,00;2,50;3,00;Inv;7,25;1,00;" }, linhas);
        }

        [Fact]
        public void A_divergent_product_is_written_with_words_for_its_flags()
        {
            var registro = ProdutoDivergente.Criar().ComAtivo(true).ComCodigoInterno("001").ComDescricao("Item")
                .ComQuantidadeEstoque(12.5m).ComQuantidadeFisico(10m).ComDivergente(false).Build();

            // Booleans are written SIM or NÃO, while decimals keep invariant format without
            // padding, so 12.5m gives 12.5 and 10m gives 10.
            Assert.Equal("SIM;001;Item;12.5;10;NÃO;", registro.Layout());
        }

        [Fact]
        public void A_returned_product_line_is_read_field_by_field()
        {
            // Thirty empty fields give the parser a full line; only the positions under test are
            // filled.
            var campos = Enumerable.Repeat(string.Empty, 30).ToArray();
            campos[0] = "5f1d"; campos[2] = "001"; campos[4] = "Arroz"; campos[8] = "18,00"; campos[15] = "12.5";
            // Field 18 holds S and reads as true, and field 20 holds n and reads as false.
            // Decimals parse with either a comma or a dot, as 18,00, 0,90 and 5.99 show.
            campos[16] = "3.10"; campos[17] = "5.99"; campos[18] = "S"; campos[20] = "n"; campos[24] = "0,90";

            var registro = RegistroRetornoProdutoServico.Criar(string.Join(";", campos));

            Assert.Equal("Arroz", registro.Descricao);
            Assert.Equal(18.00m, registro.PercentualIcms);
            Assert.Equal(5.99m, registro.PrecoVenda);
            Assert.True(registro.AjustarEstoque);
            Assert.False(registro.AtualizarPrecoVenda);
            Assert.Equal(0.9m, registro.PercentualIbs);
        }

        [Fact]
        public void A_label_file_that_cannot_be_read_is_reported_as_invalid()
        {
            // The path names a file that does not exist, so Read fails with the invalid-file
            // message.
            var arquivo = new XmlEtiquetaFileFactory(Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml")).Create();

            var erro = Assert.Throws<ApplicationException>(() => arquivo.Read<object>());
            Assert.Equal("Arquivo inválido!", erro.Message);
        }

        [Fact]
        public void The_IBPT_table_is_read_per_state_from_its_zip()
        {
            // IBPTZipFileFactory takes no path, and the test puts the zip at IBPT\IBPT.zip under
            // the program's base directory for it to find.
            var pasta = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "IBPT");
            Directory.CreateDirectory(pasta);
            using (var zip = new Ionic.Zip.ZipFile())
            {
                // The table is keyed by the state in the entry name, SP. Index 0 is the header
                // line, so the data row is at index 1.
                zip.AddEntry("TabelaIBPTaxSP24.1.A.csv", "codigo;ex;tabela\r\n22021000;;0;Refrigerante");
                zip.Save(Path.Combine(pasta, "IBPT.zip"));
            }

            var tabela = new IBPTZipFileFactory().Create().Read();
            Directory.Delete(pasta, true);

            Assert.Equal(new[] { "SP" }, tabela.Keys);
            Assert.Equal("22021000;;0;Refrigerante", tabela["SP"][1]);
        }

        [Fact]
        public void Events_reach_only_the_subscribers_of_their_type()
        {
            var eventos = new EventPublisher();
            string recebido = null;
            var inteiros = 0;
            // GetEvent subscribes a handler for payloads of the given type.
            eventos.GetEvent<string>(s => recebido = s);
            eventos.GetEvent<int>(i => inteiros++);

            // Publishing a string reaches only the string handler; the int counter stays 0.
            eventos.Publish("mensagem");

            Assert.Equal("mensagem", recebido);
            Assert.Equal(0, inteiros);
        }
    }
}
