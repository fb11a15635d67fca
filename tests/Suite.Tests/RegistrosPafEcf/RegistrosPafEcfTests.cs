/*
 * Tests PAF-ECF records and the files built from them. These are fixed-width layouts for the
 * company (U1), payment totals (A2), price table (P2), sold items (R05) and stock (E2).
 * RegistrosPafEcf merges and orders records before writing. The technical production index file is
 * signed with RSA over an MD5 of its content. A record marked with an invalid key is written with
 * question marks in place of spaces.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Types;
using Xunit;

namespace Suite.Tests.RegistrosPafEcf
{
    public class RegistrosPafEcfTests
    {
        /// <summary>
        /// The single day both files cover, used as start and end date.
        /// </summary>
        private static readonly DateTime Dia = new DateTime(2024, 3, 5);

        /// <summary>
        /// Builds an A2 payment entry marked with a valid key, so its layout is written without
        /// question marks.
        /// </summary>
        private static IRegistro A2(DateTime data, string meio, decimal valor, bool cancelado = false) =>
            RegistroA2.Criar().ComData(data).ComMeioPagamento(meio).ComTipoDocumento(TipoDeDocumento.CupomFiscalOuNotaFiscalConsumidorEletronica)
                .ComValor(valor).ComCancelamento(cancelado).SetarChaveValida(true);

        /// <summary>
        /// Builds a P2 price record for one company. Only the code and tax kind vary, with price
        /// 3.5 and rate 18.
        /// </summary>
        private static RegistroP2 P2(string codigo, Tributacao tributacao) =>
            new RegistroP2("12.345.678/0001-90", codigo, null, "22021000", "Agua mineral", "UN", "A", "T", 3.5m, tributacao, 18m, true);

        [Fact]
        public void The_record_file_lists_the_company_then_the_payment_totals_and_the_price_table()
        {
            var arquivo = new MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes.RegistrosPafEcf(Dia, Dia);
            arquivo.RegistroU1.CNPJ = "12.345.678/0001-90";
            arquivo.RegistroU1.InscricaoEstadual = "123456789";
            arquivo.RegistroU1.InscricaoMunicipal = "98765";
            arquivo.RegistroU1.RazaoSocial = "Mercado Modelo";
            ((IRegistro)arquivo.RegistroU1).SetarChaveValida(true);

            // Records are added out of order. Salvar writes U1 first, then the merged A2 total,
            // then P2 sorted by code.
            arquivo.Adicionar(new IRegistro[] { P2("200", Tributacao.Aliquota), A2(Dia, "Dinheiro", 10m), P2("100", Tributacao.SubstituicaoTributaria), A2(Dia, "Dinheiro", 5m) }.ToList());
            arquivo.Salvar();

            var linhas = arquivo.ConteudoDoArquivo;
            Assert.Equal(4, linhas.Count);
            // The CNPJ loses its punctuation. The state and municipal registrations are each
            // padded to 14 characters, and the name is padded to 50.
            Assert.Equal("U112345678000190123456789     98765         " + "Mercado Modelo".PadRight(50), linhas[0]);
            // The Dinheiro entries of 10 and 5 merge into one line: date as dd/MM/yyyy, method
            // padded to 25, document type 1, and 15.00 as 12 digits in cents.
            Assert.Equal("A2" + "05/03/2024" + "Dinheiro".PadRight(25) + "1" + "000000001500", linhas[1]);
            Assert.StartsWith("P212345678000190100", linhas[2]);
            Assert.StartsWith("P212345678000190200", linhas[3]);
            // The tail is the unit padded to 6, the A and T given to the record, T for Aliquota,
            // rate 18 as 1800, and price 3.50 as 000000000350.
            Assert.EndsWith("UN    ATT1800000000000350", linhas[3]);
        }

        [Fact]
        public void The_technical_production_index_table_is_written_and_signed_over_its_content()
        {
            // A 1024-bit pair: the private half signs the file and the public half opens the
            // signature.
            OpenRsa.GerarParDeChaves(TamanhoChave.Bits1024, out var chavePrivada, out var chavePublica, out _, out _);
            var pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var arquivo = new PafEcfArquivoTabelaIndiceTecnicoProducao(new[]
            {
                new Composicao("123", "Pao frances", new[] { new Componente("7", "Farinha de trigo", 0.25m, "KG"), new Componente("8", "Fermento", 0.01m, "KG") })
            }) { CaminhoDoArquivo = pasta, ChavePrivada = chavePrivada };

            try
            {
                arquivo.Salvar();

                // Read as ISO-8859-1, the same encoding the MD5 below is computed over.
                var texto = File.ReadAllText(arquivo.ObterCaminhoCompleto(), Encoding.GetEncoding("iso-8859-1"));
                // Everything from the EAD marker on is the signature; what precedes it is the
                // signed content.
                var ead = texto.Substring(texto.IndexOf("EAD", StringComparison.Ordinal));
                var conteudo = texto.Substring(0, texto.Length - ead.Length);
                // Codes are zero-padded to 14 digits, and quantities are written with a comma and
                // three decimals.
                Assert.Equal(new[] { "|P|00000000000123|Pao frances|", "|I|00000000000007|Farinha de trigo|KG|0,250|", "|I|00000000000008|Fermento|KG|0,010|" },
                    conteudo.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));

                // After its three-letter prefix the EAD line is hex. Decrypting it with the public
                // key gives a block whose bytes 1 to 16 are the MD5 of the content.
                var bloco = OpenRsa.DecifrarComChavePublica(Enumerable.Range(0, (ead.Length - 3) / 2).Select(i => Convert.ToByte(ead.Substring(3 + 2 * i, 2), 16)).ToArray(), chavePublica);
                using (var md5 = MD5.Create())
                    Assert.Equal(md5.ComputeHash(Encoding.GetEncoding("iso-8859-1").GetBytes(conteudo)), bloco.Skip(1).Take(16).ToArray());
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void Payment_totals_merge_by_date_method_and_document_cancelled_entries_subtract_and_empty_totals_go()
        {
            var arquivo = new MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes.RegistrosPafEcf(Dia, Dia);

            arquivo.Adicionar(new IRegistro[]
            {
                A2(Dia.AddDays(1), "Cartao", 30m), A2(Dia, "Dinheiro", 50m), A2(Dia, "Dinheiro", 20m, cancelado: true),
                A2(Dia, "Cheque", 40m), A2(Dia, "Cheque", 40m, cancelado: true)
            }.ToList());

            // Results come in date order, so the next day's Cartao follows Dinheiro.
            Assert.Equal(new[] { "Dinheiro 30", "Cartao 30" }, arquivo.RegistroA2.Select(a2 => $"{a2.MeioDePagamento} {a2.Valor:0}"));
        }

        [Fact]
        public void An_invalid_key_marks_the_record_with_question_marks_in_place_of_spaces()
        {
            var u1 = new RegistroU1 { CNPJ = "12345678000190", RazaoSocial = "Mercado Modelo" };
            u1.SetarChaveValida(false);

            // Every space, inside the name and in its padding to 50, becomes a question mark: 14
            // characters of name, then 36 question marks.
            Assert.EndsWith("Mercado?Modelo" + new string('?', 36), u1.Layout());
        }

        [Fact]
        public void A_sold_item_carries_the_rate_totalizer_and_its_cancellation()
        {
            var item = new RegistroR05("BE091010100011223344", "", "MP-4200 TH FI", 1, 123, 45, 1, "id", "7891000", "Agua", 2m, "UN", 3.5m, 0m, 0m, 7m,
                1, Tributacao.Aliquota, 18m, true, "A", "T", 2, 2);

            // TotalizadorParcial joins 01, the tax letter T and the rate 18 as 1800.
            Assert.Equal("01T1800", item.TotalizadorParcial);
            // The 7.00 total is written as 14 digits in cents, followed by the totalizer and then
            // S for the cancellation flag.
            Assert.Contains("00000000000700" + "01T1800" + "S", item.Layout());
        }

        [Fact]
        public void The_price_table_writes_a_rate_only_for_taxed_and_substitution_items()
        {
            Assert.EndsWith("UN    ATF1800000000000350", P2("1", Tributacao.SubstituicaoTributaria).Layout());
            Assert.EndsWith("UN    ATI0000000000000350", P2("1", Tributacao.Isencao).Layout());
        }

        [Fact]
        public void A_negative_stock_is_written_with_a_minus_sign_and_its_quantity()
        {
            // The quantity -1.5 is written as a minus sign and then nine digits, three of them
            // decimals.
            var estoque = new RegistroE2("12345678000190", "100", null, "22021000", "Agua", "UN", -1.5m, "id");
            estoque.SetarChaveValida(true);

            Assert.EndsWith("UN    -000001500", estoque.Layout());
        }
    }
}
