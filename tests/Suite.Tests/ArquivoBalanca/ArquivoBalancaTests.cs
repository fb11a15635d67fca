/*
 * Checks that scale product records built through fluent builders come out in their fixed-width
 * line layouts. The first test fills the file object held by ArquivoFactory and points it at a
 * fresh temporary folder. It saves the file, reads it back as ISO-8859-1 and checks the line
 * count, the line order and one full line; the folder is removed afterwards. The second test
 * renders a single record of another scale layout with Layout and compares the whole line.
 */
using System;
using System.IO;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Filizola;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Xunit;

namespace Suite.Tests.ArquivoBalanca
{
    public class ArquivoBalancaTests
    {
        /// <summary>
        /// Item fixes every field except code, description, price and measure, so the tests vary
        /// only those. Department 1, validity 5 days, extra-info code 12, nutrition code 3 and tare
        /// code 2 therefore show up in every line.
        /// </summary>
        private static Alnolor Item(string codigo, string descricao, decimal preco, MedidaDoProdutoBalanca medida) =>
            Alnolor.Criar().ComCodigoDepartamento(1).ComTipoMedidaDoProduto(medida).ComCodigoInterno(codigo).ComPrecoVenda(preco).ComDiasValidade(5)
                .ComDescricao(descricao).ComCodigoInformacaoExtraDoItem(12).ComCodigoImagemDoItem(0).ComCodigoInformacaoNutricional(3)
                .ComImprimirDataValidadeNaEtiqueta(ImprimirDataValidadeOuDataEmbalagemNaEtiqueta.Sim).ComImprimirDataEmbalagemNaEtiqueta(ImprimirDataValidadeOuDataEmbalagemNaEtiqueta.Nao)
                .ComCodigoDoFornecedor(0).ComLote(string.Empty).ComCodigoEan13Especial(string.Empty).ComVersaoDoPreco(0).ComCodigoTara(2).Build();

        [Fact]
        public void The_scale_item_file_lists_the_products_by_code_in_the_scale_layout()
        {
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var arquivo = new ArquivoFactory<BalancaArquivoAlnolor>();
            arquivo.Arquivo.CaminhoDoArquivo = pasta;
            // Code 456 is added before 123, but the saved file lists 123 first, so Salvar writes
            // the items ordered by code rather than in insertion order.
            arquivo.Arquivo.AdicionarAlnolorItem(Item("456", "Queijo prato", 45.9m, MedidaDoProdutoBalanca.Peso));
            arquivo.Arquivo.AdicionarAlnolorItem(Item("123", "Pao de queijo", 2.5m, MedidaDoProdutoBalanca.Unidade));

            try
            {
                arquivo.Arquivo.Salvar();

                // Salvar chooses the file name inside CaminhoDoArquivo. The file is read as
                // ISO-8859-1 so that accented descriptions would compare correctly.
                var linhas = File.ReadAllLines(Path.Combine(pasta, "Itensmgv.txt"), Encoding.GetEncoding("iso-8859-1"));
                Assert.Equal(2, linhas.Length);
                // Worked line: "01" is department 1 and "1" marks a unit item. "000123" is the
                // code padded to six digits, "000250" is 2.5 in cents and "005" is the validity
                // days. The description is padded to 50 characters, followed by the zero-padded
                // numeric fields in their fixed order, ending in tare "0002" and zero filler.
                Assert.Equal("011000123000250005" + "Pao de queijo".PadRight(50) + "000012" + "0" + "000000003" + "10" + "0000" + new string('0', 12) + new string('0', 11) + "0"
                    + "0000" + "0002" + new string('0', 34), linhas[0]);
                // A weighed item writes "0" where the unit item wrote "1", and 45.9 becomes
                // "004590".
                Assert.StartsWith("010000456004590005Queijo prato", linhas[1]);
            }
            finally
            {
                // Deleted in finally so the folder goes even when an assertion fails. The delete
                // is recursive because Salvar created the file inside it.
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void A_Filizola_record_writes_the_unit_letter_and_a_39_character_line()
        {
            var linha = Filizola.Criar().ComCodigoInterno("1234567").ComTipoMedidaDoProduto(MedidaDoProdutoBalanca.Unidade).ComDescricao("Coxinha de frango com catupiry")
                .ComPrecoVenda(6.5m).ComDiasValidade(2).Build().Layout();

            // Trace: the code "1234567" is cut to six characters, "123456", and "U" marks a unit
            // item. The description is cut to its first 22 characters, which ends with a space.
            // The last ten digits hold the price in cents (650) and the 2 validity days,
            // zero-padded, giving 39 characters in all.
            Assert.Equal("123456UCoxinha de frango com 0000650002", linha);
        }
    }
}
