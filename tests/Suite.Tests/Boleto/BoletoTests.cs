/*
 * Checks bank slip handling, bank by bank. It covers a CNAB 240 remittance written for slips from
 * the Boleto helper and a hand-built return file read back, and the modulo 11 nosso número digit.
 * It also covers the typeable line's digits, the bar code fields, the due factor's wrap-around,
 * payer-data validation, and refusal of a list with a slip from an excluded bank. The class is
 * IDisposable so xUnit removes each test instance's remittance folder after the test.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Boleto;
using MelriRa.Infrastructure.Crosscutting.Boleto.Arquivo;
using MelriRa.Infrastructure.Crosscutting.Boleto.Banco;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.Boletos;
using Xunit;
using SlipBoleto = MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Boleto;

namespace Suite.Tests.Boleto
{
    public class BoletoTests : IDisposable
    {
        /// <summary>
        /// The GUID gives each test instance its own folder, so the tests do not share remittance
        /// files.
        /// </summary>
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), "remessa-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(_pasta))
                Directory.Delete(_pasta, true);
        }

        /// <summary>
        /// The helper builds a complete slip proxy with fixed issuer, account and dates. It leaves
        /// nosso número, amount, bank, payer CPF and CEP open, so the validation tests can break
        /// exactly one of them.
        /// </summary>
        private static IBoletoProxy Boleto(string nossoNumero, decimal valor, int banco = Bancos.Bradesco, string cpfSacado = "12345678909", string cep = "60000-000")
        {
            var enderecoEmpresa = new EnderecoBoletoProxy("Rua A", "Centro", "Fortaleza", "60010-000", null, "10", "CE", "fin@empresa.example");
            var enderecoSacado = new EnderecoBoletoProxy("Av. Beira Mar", "Meireles", "Fortaleza", cep, "Ap 1", "200", "CE", null);
            var cedente = new PessoaBoletoProxy("12.345.678/0001-90", "Empresa Ltda", enderecoEmpresa, false);
            var sacado = new PessoaBoletoProxy(cpfSacado, "José da Silva", enderecoSacado, false);
            var conta = new ContaBoletoProxy(banco, 2, 1, 1, 2, 2, 1, null, null, "1234", "5", "0012345", "6", null,
                9, "01", "123456", "7", "CONVENIO01", "0000000001", 1, "N", "Pagável em qualquer banco", 2m, 2m,
                0, 0, 0, 0, 1, 1, "Não receber após 30 dias", null, 0, 0m, false, false, TipoArquivo.CNAB240, null);

            return new BoletoProxy(cedente, sacado, conta, new DateTime(2026, 12, 1), new DateTime(2026, 12, 1),
                new DateTime(2026, 12, 31), new DateTime(2026, 12, 1), "64f1a2b3c4d5e6f708192a3b", valor, 0.5m, 2m,
                "NF-1001", 1, nossoNumero, false, false);
        }

        /// <summary>
        /// Builds a return detail line. The first seven characters are the fixed prefix, index 7 is
        /// record type "3" and indexes 8–12 are the sequence. The segment letter sits at index 13,
        /// then the content follows, and the whole line is padded to 240.
        /// </summary>
        private static string Retorno(string segmento, int registro, string conteudo) =>
            ("2370001" + "3" + registro.ToString("00000") + segmento + conteudo).PadRight(240);

        [Fact]
        public void A_remittance_file_is_written_for_the_slips_and_the_bank_s_return_is_read_back()
        {
            // GerarArquivoRemessa returns the path of the file it wrote in the folder.
            var caminho = BoletoService.GerarArquivoRemessa(new[] { Boleto("2", 150.75m), Boleto("3", 49.25m) }, _pasta, TipoArquivo.CNAB240, 1, 17);

            var linhas = File.ReadAllLines(caminho);
            // Index 7 is the CNAB 240 record type: file header 0, lot header 1, and four detail
            // lines (a P and a Q segment per slip). Then come lot trailer 5 and file trailer 9.
            Assert.Equal(new[] { "0", "1", "3", "3", "3", "3", "5", "9" }, linhas.Select(l => l.Substring(7, 1)).ToArray());
            Assert.All(linhas, l => Assert.Equal(240, l.Length));
            Assert.Equal("P", linhas[2].Substring(13, 1));
            Assert.Equal("Q", linhas[3].Substring(13, 1));
            // Nosso número is written as carteira "09", eleven zero-padded digits and the check
            // digit: "P" for number 2 and "8" for number 3.
            Assert.Equal("0900000000002P", linhas[2].Substring(37, 14));
            Assert.Equal("09000000000038", linhas[4].Substring(37, 14));
            // The payer name in segment Q is upper-cased with its accents removed, in a
            // 40-character field at offset 33.
            Assert.Equal("JOSE DA SILVA", linhas[3].Substring(33, 40).Trim());
            // The lot trailer holds 6 records (lot header, four details, trailer), 2 slips, and
            // 150.75 + 49.25 = 200.00 written in cents as 20000.
            Assert.Equal("000006" + "000002" + "00000000000020000", linhas[6].Substring(17, 29));
            // The file trailer counts all 8 lines of the file.
            Assert.Equal("000008", linhas[7].Substring(23, 6));

            // The return reuses the remittance's headers and trailers and replaces the details
            // with T/U pairs. Movement code " 06" is read as paid and " 02" as registered. Segment
            // U's last two eight-digit fields are dates, and an all-zero credit date is read as
            // DateTime.MinValue.
            var retorno = string.Join("\r\n", linhas[0], linhas[1],
                Retorno("T", 1, " 06" + new string('0', 20) + "0900000000002P".PadRight(20) + "1" + "NF-1001".PadRight(15) + "31122026" + "000000000015075" + new string(' ', 9) + "64f1a2b3c4d5e6f708192a3b "),
                Retorno("U", 2, " 06" + new string('0', 60) + "000000000015075" + "000000000014875" + new string('0', 30) + "05012027" + "06012027"),
                Retorno("T", 3, " 02" + new string('0', 20) + "09000000000038".PadRight(20) + "1" + "NF-1001".PadRight(15) + "31122026" + "000000000004925"),
                Retorno("U", 4, " 02" + new string('0', 120) + "04122026" + "00000000"),
                linhas[6], linhas[7]);
            var arquivoRetorno = new ArquivoRetornoCNAB240();
            // The reader checks each line against the Banco it is given. The content is ASCII, so
            // every character is one byte.
            arquivoRetorno.LerArquivoRetorno(new Banco(Bancos.Bradesco), new MemoryStream(Encoding.ASCII.GetBytes(retorno)));

            var pago = arquivoRetorno.ListaDetalhes[0];
            // Each T/U pair becomes one detail, so four detail lines give two entries.
            Assert.Equal(2, arquivoRetorno.ListaDetalhes.Count);
            Assert.Equal(SituacaoBoleto.Pago, pago.SegmentoT.StatusProcessamentoDoBoleto);
            Assert.Equal("0900000000002P", pago.SegmentoT.NossoNumero.Trim());
            Assert.Equal(150.75m, pago.SegmentoU.ValorPagoPeloSacado);
            Assert.Equal(new DateTime(2027, 1, 6), pago.SegmentoU.DataCredito);
            Assert.Equal("64f1a2b3c4d5e6f708192a3b", pago.SegmentoT.UsoEmpresa.Trim());
            Assert.Equal(SituacaoBoleto.Registrado, arquivoRetorno.ListaDetalhes[1].SegmentoT.StatusProcessamentoDoBoleto);
            Assert.Equal(DateTime.MinValue, arquivoRetorno.ListaDetalhes[1].SegmentoU.DataCredito);
        }

        [Fact]
        public void A_return_file_of_another_bank_is_refused()
        {
            var linha = ("341" + "0000" + "0").PadRight(240);

            // The first three characters "341" differ from the reader's bank, so the whole file is
            // refused with an exception that mentions another bank.
            var erro = Assert.Throws<Exception>(() => new ArquivoRetornoCNAB240().LerArquivoRetorno(new Banco(Bancos.Bradesco), new MemoryStream(Encoding.ASCII.GetBytes(linha))));
            Assert.Contains("outro banco", erro.Message);
        }

        [Fact]
        public void Bradesco_s_nosso_numero_carries_its_modulo_11_digit_with_P_for_remainder_one()
        {
            // Trace: the digits of carteira plus number, "19" + "00000000002", are weighted 2 to 7
            // from the right: 2×2 + 9×7 + 1×2 = 69, 69 mod 11 = 3, 11 − 3 = 8. For "09" the sum is
            // 67, remainder 1, which gives "P". For number 7 the sum is 77, remainder 0, which
            // gives "0".
            Assert.Equal("8", BancoBradesco.DigitoNossoNumero("19", "00000000002"));
            Assert.Equal("09/00000000002-P", BoletoService.ObterNossoNumeroFormatado(Boleto("2", 10m)));
            Assert.Equal("0", BancoBradesco.DigitoNossoNumero("09", "00000000007"));
        }

        [Fact]
        public void The_typeable_line_carries_a_modulo_10_digit_per_group_and_the_bar_code_s_digit()
        {
            // The 44-digit bar code is regrouped into three groups, each closed by its own modulo
            // 10 digit. Then come the bar code's general check digit alone and the due factor with
            // the amount.
            Assert.Equal("00190.50095 40144.816069 06809.350314 3 37370000000100",
                SlipBoleto.MontarLinhaDigitavel("00193373700000001000500940144816060680935031"));
        }

        [Fact]
        public void A_slip_s_bar_code_holds_bank_currency_digit_due_factor_amount_and_the_bank_s_free_field()
        {
            var boleto = new SlipBoleto
            {
                Banco = new Banco(Bancos.Bradesco),
                Cedente = new MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Cedente
                {
                    ContaBancaria = new MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.ContaBancaria { Agencia = "1234", Conta = "0012345" }
                },
                Sacado = new MelriRa.Infrastructure.Crosscutting.Boleto.Boleto.Sacado.Sacado("12345678909", "José", null, false),
                Carteira = "9",
                NossoNumero = "2",
                ValorBoleto = 150.75m,
                DataVencimento = new DateTime(2025, 2, 22)
            };

            // Valida fills CodigoBarra and LinhaDigitavel, so it must run before either is read.
            boleto.Valida();

            Assert.Equal("2379", boleto.CodigoBarra.Substring(0, 4));
            // This due date gives factor 1000 (see the wrap-around test), and 150.75 is written as
            // 15075 cents in ten digits.
            Assert.Equal("1000" + "0000015075", boleto.CodigoBarra.Substring(5, 14));
            // The free field is agency, carteira padded to "09", nosso número in eleven digits,
            // account in seven digits and a final "0".
            Assert.Equal("1234" + "09" + "00000000002" + "0012345" + "0", boleto.CodigoBarra.Substring(19));
            Assert.Equal(SlipBoleto.MontarLinhaDigitavel(boleto.CodigoBarra), boleto.LinhaDigitavel);
            // Index 4 of the bar code is its general check digit, and it appears alone as the
            // typeable line's fourth group.
            Assert.Equal(boleto.CodigoBarra[4].ToString(), boleto.LinhaDigitavel.Split(' ')[3]);
        }

        [Fact]
        public void The_due_factor_restarts_at_1000_after_reaching_9999()
        {
            Assert.Equal(1000, MelriRa.Infrastructure.Crosscutting.Boleto.Util.Utils.FatorVencimento(new DateTime(2000, 7, 3)));
            Assert.Equal(9999, MelriRa.Infrastructure.Crosscutting.Boleto.Util.Utils.FatorVencimento(new DateTime(2025, 2, 21)));
            // The day after the one that reaches 9999 starts again at 1000, so factors cycle
            // through 1000–9999.
            Assert.Equal(1000, MelriRa.Infrastructure.Crosscutting.Boleto.Util.Utils.FatorVencimento(new DateTime(2025, 2, 22)));
        }

        [Fact]
        public void A_payer_without_CPF_or_postal_code_is_an_incomplete_record()
        {
            var semCpf = Assert.Throws<Exception>(() => BoletoService.Validar(Boleto("2", 10m, cpfSacado: "")));
            // An empty CPF and a three-character CEP fail with the same message, so the message
            // does not say which field is missing.
            var semCep = Assert.Throws<Exception>(() => BoletoService.Validar(Boleto("2", 10m, cep: "600")));

            Assert.Equal("Erro ao validar boleto. Cadastro incompleto da pessoa!", semCpf.Message);
            Assert.Equal(semCpf.Message, semCep.Message);
        }

        [Fact]
        public void Slips_of_banks_that_issue_them_on_their_own_portal_are_refused_for_the_whole_list()
        {
            // One slip of an excluded bank makes the whole list fail, and the message names that
            // bank.
            var erro = Assert.Throws<Exception>(() => BoletoService.ObterArquivoPdf(new[] { Boleto("2", 10m), Boleto("1", 5m, Bancos.BcoIntermedium) }.ToList()));

            Assert.Contains("Intermedium", erro.Message);
        }
    }
}
