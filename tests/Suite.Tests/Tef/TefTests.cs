/*
 * Drives whole card payments through Tef's Dial manager, whose request, answer and status files
 * point into a per-test temporary folder. GerenciadorDeTeste stands in for the manager on a
 * background thread, while the constructor's handlers play the host. Those handlers record printed
 * lines and messages and print the pending receipts on each payment. Tests then check the headers
 * and fields of the requests, and what is left pending or in the backup folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Tef.Classes;
using MelriRa.Infrastructure.Crosscutting.Tef.Events;
using MelriRa.Infrastructure.Crosscutting.Tef.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Tef.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Tef.Types;
using Xunit;
using TefPagamento = MelriRa.Infrastructure.Crosscutting.Tef.Classes.Tef;

namespace Suite.Tests.Tef
{
    /// <summary>
    /// Card payments through Tef and a manager reached by exchange files in a folder of the test,
    /// where GerenciadorDeTeste plays the manager. The host's part (printer, screen) is played by
    /// the test's handlers.
    /// </summary>
    public class TefTests : IDisposable
    {
        /// <summary>
        /// An approved CRT answer of 1050 cents whose field 028 gives two receipt lines. Fields
        /// 010, 012 and 027 are the ones the confirmation is expected to echo.
        /// </summary>
        private static readonly string[] RespostaCrtAprovada =
        {
            "003-000 = 1050", "009-000 = 0", "010-000 = REDECARD", "011-000 = 20", "012-000 = 445566",
            "027-000 = FIN01", "028-000 = 2", "029-001 = \"COMPROVANTE DEBITO\"", "029-002 = \"VALOR 10,50\""
        };

        /// <summary>
        /// Each test instance gets its own folder, which Dispose removes along with everything in
        /// it.
        /// </summary>
        private readonly string _pasta = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tef-" + Guid.NewGuid().ToString("N"))).FullName;
        private readonly TefPagamento _tef = new TefPagamento();
        private readonly ITef _dial;
        private readonly List<string> _impresso = new List<string>();
        private readonly List<string> _mensagens = new List<string>();
        private readonly List<TefPagamentoEventArgs> _pagamentos = new List<TefPagamentoEventArgs>();

        public TefTests()
        {
            _tef.SetarImpressao(TefTipo.Impressao.Estabelecimento);
            _tef.CaminhoBackup = Path.Combine(_pasta, "backup");
            _dial = _tef.TefDial;
            // Requests go to the req subfolder, and answers and status come from resp. These are
            // the paths GerenciadorDeTeste watches through the same ITef.
            _dial.ArquivoReq = Path.Combine(_pasta, "req", "intpos.001");
            _dial.ArquivoTemp = Path.Combine(_pasta, "req", "intpos.tmp");
            _dial.ArquivoResp = Path.Combine(_pasta, "resp", "intpos.001");
            _dial.ArquivoSts = Path.Combine(_pasta, "resp", "intpos.sts");
            _dial.Habilitado = true;
            _dial.AutoAtivarGerenciadorPadrao = false;

            _tef.RestaurarFocoAplicacaoEvent += (s, e) => e.Tratado = true;
            _tef.BloquearMouseTecladoEvent += (s, e) => e.Tratado = true;
            _tef.LimparTecladoMouseEvent += (s, e) => e.Tratado = true;
            _tef.WhenComandarNaoFiscalEvent.Subscribe(e => e.Resultado = 1);
            _tef.WhenComandarNaoFiscalImprimirViaEvent.Subscribe(e => { _impresso.AddRange(e.ImagemComprovante); e.Resultado = 1; });
            _tef.WhenExibirMensagemEvent.Subscribe(e => _mensagens.Add(e.Mensagem));
            // Printing the pending answers inside the payment handler is what leaves
            // RespostasPendentes and the backup folder empty in the first test.
            _tef.WhenPagamentoEvent.Subscribe(e =>
            {
                _pagamentos.Add(e);
                _tef.ImprimirTransacoesPendentes(false);
            });
        }

        public void Dispose() => Directory.Delete(_pasta, true);

        [Fact]
        public void A_card_payment_is_requested_paid_printed_and_confirmed()
        {
            using (var gerenciador = new GerenciadorDeTeste(_dial))
            {
                gerenciador.Respostas["CRT"] = RespostaCrtAprovada;
                _tef.Inicializar(TefTipo.GerenciadorPadrao.Dial);

                // The expected exchange is ATV from Inicializar, then CRT with 10.50 sent as 1050
                // and the COO in field 2, then CNF carrying the same identifier in field 1.
                Assert.True(_tef.Crt(10.50m, "01", "COO123"));

                Assert.Equal(new[] { "ATV", "CRT", "CNF" }, gerenciador.Cabecalhos);
                var crt = gerenciador.Requisicoes[1];
                Assert.Equal("1050", crt.LerInformacao(3, 0).AsString);
                Assert.Equal("COO123", crt.LerInformacao(2, 0).AsString);
                var cnf = gerenciador.Requisicoes[2];
                Assert.Equal(crt.LerInformacao(1, 0).AsString, cnf.LerInformacao(1, 0).AsString);
                Assert.Equal(new[] { "REDECARD", "445566", "FIN01" },
                    new[] { cnf.LerInformacao(10, 0).AsString, cnf.LerInformacao(12, 0).AsString, cnf.LerInformacao(27, 0).AsString });
            }

            var pagamento = _pagamentos.Single();
            Assert.Equal(10.50m, pagamento.Valor);
            Assert.Equal("01", pagamento.IndiceEspeciePagamentoEcf);
            Assert.True(pagamento.Resposta.Debito);
            Assert.Equal(new[] { "COMPROVANTE DEBITO", "VALOR 10,50" }, _impresso);
            Assert.Empty(_tef.RespostasPendentes);
            Assert.Empty(Directory.GetFiles(_tef.CaminhoBackup));
        }

        [Fact]
        public void A_refused_payment_shows_the_managers_text_and_leaves_nothing_pending()
        {
            using (var gerenciador = new GerenciadorDeTeste(_dial))
            {
                gerenciador.Respostas["CRT"] = new[] { "009-000 = 05", "030-000 = SALDO INSUFICIENTE" };
                _tef.Inicializar(TefTipo.GerenciadorPadrao.Dial);

                // Status 05 is not approved, so Crt returns false, no CNF is sent, and the text of
                // field 030 reaches the message handler.
                Assert.False(_tef.Crt(10.50m, "01", ""));

                Assert.Equal(new[] { "ATV", "CRT" }, gerenciador.Cabecalhos);
            }
            Assert.Equal(new[] { "SALDO INSUFICIENTE" }, _mensagens);
            Assert.Empty(_pagamentos);
            Assert.Empty(_tef.RespostasPendentes);
        }

        [Fact]
        public void A_manager_that_gives_no_status_is_reported_as_not_active()
        {
            // The manager is muted, so no status file ever appears. Inicializar then throws and
            // leaves neither an initialized Dial nor the request file.
            _tef.EsperaSts = 1;
            using (var gerenciador = new GerenciadorDeTeste(_dial) { Mudo = true })
            {
                var erro = Assert.Throws<TefErroException>(() => _tef.Inicializar(TefTipo.GerenciadorPadrao.Dial));

                Assert.Equal("O gerenciador padrão TEF_DIAL não está ativo!", erro.Message);
            }
            Assert.False(_dial.Inicializado);
            Assert.False(File.Exists(_dial.ArquivoReq));
        }

        [Fact]
        public void An_approved_answer_left_unconfirmed_by_a_previous_run_is_undone_at_start()
        {
            // These are two backups from an earlier run. The first is an approved CRT with fields
            // 010, 012, 027 and 003, and the second also has 899-001 = S. Only one NCN is
            // expected, built from the first file's fields, and both files are gone afterwards.
            Directory.CreateDirectory(_tef.CaminhoBackup);
            File.WriteAllLines(Path.Combine(_tef.CaminhoBackup, "TEF_DIAL_90000.bkp"), new[]
            {
                "000-000 = CRT", "001-000 = 90000", "003-000 = 2000", "009-000 = 0", "010-000 = CIELO", "012-000 = 777", "027-000 = FIN77", "999-999 = 0"
            });
            File.WriteAllLines(Path.Combine(_tef.CaminhoBackup, "TEF_DIAL_90001.bkp"), new[]
            {
                "000-000 = CRT", "001-000 = 90001", "009-000 = 0", "899-001 = S", "999-999 = 0"
            });

            using (var gerenciador = new GerenciadorDeTeste(_dial))
            {
                _tef.Inicializar(TefTipo.GerenciadorPadrao.Dial);

                Assert.Equal(new[] { "ATV", "NCN" }, gerenciador.Cabecalhos);
                var ncn = gerenciador.Requisicoes[1];
                Assert.Equal(new[] { "CIELO", "777", "FIN77", "2000" },
                    new[] { ncn.LerInformacao(10, 0).AsString, ncn.LerInformacao(12, 0).AsString, ncn.LerInformacao(27, 0).AsString, ncn.LerInformacao(3, 0).AsString });
            }
            // The message shown names the NSU taken from field 012 of the undone answer.
            Assert.Contains("NSU: 777", _mensagens.Single());
            Assert.Empty(Directory.GetFiles(_tef.CaminhoBackup));
        }
    }
}
