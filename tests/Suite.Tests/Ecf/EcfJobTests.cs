/*
 * Drives four fiscal-printer jobs that never reach a device: reloading a closing saved on disk,
 * turning a closing into its PAF-ECF sending form, laying out a promotional message, and refusing
 * a memory file request. EcfFactory takes the driver type as its generic argument, and for the
 * file job it takes a folder through CaminhoArquivos. Errors reach ErroEvent subscribers as well
 * as the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Xunit;

namespace Suite.Tests.Ecf
{
    /// <summary>
    /// The jobs of the fiscal-printer part that run without a printer: the commands reach the
    /// device through its native library, so only what the part does before and after that is
    /// exercised here.
    /// </summary>
    public class EcfJobTests
    {
        [Fact]
        public void A_closing_left_as_updated_is_saved_again_under_the_printers_own_name_and_read_back_with_its_rates()
        {
            // Each run gets its own folder, so the single-file assertion cannot be upset by other
            // files. The finally block removes the folder and everything in it even when an
            // assertion fails.
            var pasta = Path.Combine(Path.GetTempPath(), "ecf-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(pasta);
            try
            {
                var reducao = new EcfDadosReducaoZ
                {
                    DataHora = new DateTime(2024, 3, 15, 22, 10, 5),
                    DataMovimento = new DateTime(2024, 3, 15),
                    NumeroFabricacao = "BE091010100011234567",
                    MfAdicional = " ",
                    Crz = 412,
                    Coo = 8830,
                    GrandeTotal = 152340.75m,
                    VendaBruta = 1830.20m,
                    Totalizadores = new List<IEcfAliquota>
                    {
                        new EcfAliquota { Id = 0, Indice = "01", Percentual = 18m, Tipo = Tributacao.ICMS, Valor = 1500.20m },
                        new EcfAliquota { Id = 1, Indice = "F1", Percentual = 0m, Tipo = Tributacao.SubstituicaoTributaria, Valor = 330m },
                    },
                };
                reducao.ProcessarPropriedadesParaXml();
                // Before the run the file carries the Atualizado_ prefix. Afterwards the only file
                // left carries the printer's own name, built from the movement date in
                // year-month-day form, the serial and the Crz, so the prefixed copy is not kept
                // beside it.
                HelperXml.SerializeToXmlFile(reducao, Path.Combine(pasta, "Atualizado_FrameworkEcfZenrizo_DadosReducaoZ_1.xml"));

                var ecf = new EcfFactory<Bematech>();
                ecf.CaminhoArquivos = pasta;

                // AtualizarDadosReducaoZ returns what it read back. The test expects the one
                // closing, with its Crz and with both totalizers in their saved order and values.
                var atualizadas = ecf.AtualizarDadosReducaoZ().ToList();

                var lida = Assert.Single(atualizadas);
                Assert.Equal(412, lida.Crz);
                Assert.Equal(new[] { "01", "F1" }, lida.Totalizadores.Select(t => t.Indice));
                Assert.Equal(1500.20m, lida.Totalizadores[0].Valor);
                var arquivo = Assert.Single(Directory.GetFiles(pasta));
                Assert.Equal("FrameworkEcfZenrizo_DadosReducaoZ_2024-03-15BE091010100011234567_412.xml", Path.GetFileName(arquivo));
            }
            finally
            {
                Directory.Delete(pasta, true);
            }
        }

        [Fact]
        public void A_closing_goes_to_the_PAF_ECF_sending_with_the_memory_letter_after_the_serial_and_the_rate_positions_as_numbers()
        {
            var reducao = new EcfDadosReducaoZ
            {
                NumeroFabricacao = "SW031300000000012345",
                MfAdicional = " A ",
                Crz = 7,
                Cro = 2,
                Coo = 501,
                DataMovimento = new DateTime(2024, 5, 2),
                GrandeTotal = 98000m,
                VendaBruta = 640.5m,
                Totalizadores = new List<IEcfAliquota>
                {
                    new EcfAliquota { Id = 2, Indice = "03", Percentual = 12m, Tipo = Tributacao.ICMS, Valor = 640.5m },
                },
            };

            // Traced: MfAdicional " A " is trimmed to A and appended to the serial, and the text
            // index 03 becomes the number 3. The rate, the type and the totals are copied across.
            var envio = reducao.ObterEnvioPafEcfReducaoZ();

            Assert.Equal("SW031300000000012345A", envio.NumeroFabricacao);
            Assert.Equal(7, envio.Crz);
            Assert.Equal(640.5m, envio.VendaBruta);
            var totalizador = Assert.Single(envio.Totalizadores);
            Assert.Equal(3, totalizador.Indice);
            Assert.Equal(12m, totalizador.Percentual);
            Assert.Equal(Tributacao.ICMS, totalizador.Tipo);
        }

        [Fact]
        public void The_promotional_message_is_laid_on_48_column_lines_with_the_bold_markers_inside_the_line_and_no_accents()
        {
            var ecf = new BematechDefault();
            var negritoInicio = "\u001BE";
            var negritoFim = "\u001BF";

            var mensagem = ecf.FormatarMensagemPromocional(new List<IEcfMensagemPromocional>
            {
                new EcfMensagemPromocional { Texto = "OBRIGADO", Negrito = true, QuebrarLinha = true },
                new EcfMensagemPromocional { Texto = "Volte sempre à Padaria São João", QuebrarLinha = true },
            });

            // Each bold marker is two characters, ESC and a letter, so 2 + 44 + 2 keeps the bold
            // line at 48 columns. The plain line has its accents removed and is padded to 48.
            var primeiraLinha = negritoInicio + "OBRIGADO".PadRight(44) + negritoFim;
            Assert.Equal(primeiraLinha + "Volte sempre a Padaria Sao Joao".PadRight(48), mensagem);
        }

        [Fact]
        public void A_memory_file_request_with_its_range_reversed_is_refused_before_the_printer_is_asked()
        {
            // The reversed range, with initial COO 900 above final COO 120, is refused with
            // EcfInformacaoInvalidaException, and ErroEvent receives exactly that message once.
            var ecf = new EcfFactory<Sweda>();
            var erros = new List<string>();
            ecf.ErroEvent += (s, e) => erros.Add(e.Mensagem);

            var pedido = new EcfArquivoMemoriaFiscalCoo { CooInicial = 900, CooFinal = 120 };

            var excecao = Assert.Throws<EcfInformacaoInvalidaException>(() => ecf.GerarArquivoMemoriaFiscal(pedido));
            Assert.Equal(new[] { excecao.Message }, erros);
        }
    }
}
