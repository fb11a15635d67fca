/*
 * Checks how the drivers decode printer answers and how they choose a rate code, all without a
 * device. In the cases shown, TratarUltimoAviso reads a status word whose paper bits set FimPapel
 * and PoucoPapel and whose other bits make it throw. RetornarUltimoErro reads an error number and
 * sets flags. EncontrarAliquota looks a rate up in Aliquotas by taxation and percentage, returning
 * an empty string when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Xunit;

namespace Suite.Tests.Ecf
{
    /// <summary>
    /// The rules the printer jobs rest on: how each driver reads the status words its printer
    /// answers with, and which rate code a sale line is sent with.
    /// </summary>
    public class EcfRuleTests
    {
        [Fact]
        public void Bematech_paper_bits_only_raise_the_paper_flags_and_the_lowest_text_bit_gives_the_message()
        {
            var ecf = new BematechDefault();

            // 192 sets only bits 128 and 64, so both paper flags rise and nothing is thrown.
            ecf.TratarUltimoAviso(128 + 64);
            Assert.True(ecf.FimPapel);
            Assert.True(ecf.PoucoPapel);

            // 48 carries bits 32 and 16, and the message is the one for 16. FimPapel drops because
            // bit 128 is now clear, so the flags follow each word afresh.
            var erro = Assert.Throws<Exception>(() => ecf.TratarUltimoAviso(32 + 16));
            Assert.Equal("Impressora em Erro", erro.Message);
            Assert.False(ecf.FimPapel);

            erro = Assert.Throws<Exception>(() => ecf.TratarUltimoAviso(4 + 1));
            Assert.Equal("Comando Inexistente", erro.Message);
        }

        [Fact]
        public void Bematech_error_63_means_the_day_was_closed_and_66_that_a_closing_is_due_without_failing()
        {
            var ecf = new BematechDefault();

            // Neither 63 nor 66 throws; each sets one closing flag and clears the other.
            ecf.RetornarUltimoErro(63);
            Assert.True(ecf.ReducaoZEmitidaHoje);
            Assert.False(ecf.ReducaoZPendente);

            ecf.RetornarUltimoErro(66);
            Assert.False(ecf.ReducaoZEmitidaHoje);
            Assert.True(ecf.ReducaoZPendente);
        }

        [Fact]
        public void Elgin_reports_wrong_parameters_only_when_no_other_warning_bit_is_set()
        {
            var ecf = new ElginDefault();

            // Bit 1 alone gives the parameter message, but with bit 8 also set the message for 8
            // is given instead.
            Assert.Equal("Número de Parâmetro(s) Inválido(s)", Assert.Throws<Exception>(() => ecf.TratarUltimoAviso(1)).Message);
            Assert.Equal("Comando não iniciado com ESC", Assert.Throws<Exception>(() => ecf.TratarUltimoAviso(8 + 1)).Message);

            ecf.TratarUltimoAviso(128);
            Assert.True(ecf.FimPapel);

            // Error 66 returns without throwing for this driver.
            ecf.RetornarUltimoErro(66);
        }

        [Fact]
        public void Sweda_sets_the_paper_flags_before_failing_and_the_lowest_bit_gives_the_message()
        {
            var ecf = new SwedaDefault();

            // 147 is 128 + 16 + 2 + 1. FimPapel is set and stays set after the throw, PoucoPapel
            // stays clear without bit 64, and the message is the one for bit 1.
            var erro = Assert.Throws<Exception>(() => ecf.TratarUltimoAviso(128 + 16 + 2 + 1));
            Assert.Equal("Número de Parâmetros do Comando Errado", erro.Message);
            Assert.True(ecf.FimPapel);
            Assert.False(ecf.PoucoPapel);

            // For Sweda neither 63 nor 0 throws.
            ecf.RetornarUltimoErro(63);
            ecf.RetornarUltimoErro(0);
        }

        [Fact]
        public void Zpm_errors_7003_and_15011_mean_the_paper_ran_out_and_any_other_answer_clears_it()
        {
            var ecf = new ZpmDefault();

            // Only the flag changes: 15011 sets FimPapel and 0 clears it.
            ecf.RetornarUltimoErro(15011);
            Assert.True(ecf.FimPapel);

            ecf.RetornarUltimoErro(0);
            Assert.False(ecf.FimPapel);
        }

        [Fact]
        public void Sweda_sends_an_ICMS_or_ISS_rate_by_its_position_and_other_taxations_by_their_register()
        {
            var ecf = new SwedaDefault();
            ecf.Aliquotas.AddRange(new IEcfAliquota[]
            {
                new EcfAliquota { Id = 0, Indice = "T1", Percentual = 18m, Tipo = Tributacao.ICMS },
                new EcfAliquota { Id = 9, Indice = "S1", Percentual = 5m, Tipo = Tributacao.ISSQN },
                new EcfAliquota { Id = 10, Indice = "TF1", Percentual = 0m, Tipo = Tributacao.SubstituicaoTributaria },
            });

            // Sweda sends ICMS and ISSQN by Id + 1 in two digits, so Id 0 gives 01 and Id 9 gives
            // 10. Substitution is sent by its Indice TF1. ICMS at 5 finds nothing because the only
            // 5 rate is ISSQN.
            Assert.Equal("01", ecf.EncontrarAliquota(Tributacao.ICMS, 18m));
            Assert.Equal("10", ecf.EncontrarAliquota(Tributacao.ISSQN, 5m));
            Assert.Equal("TF1", ecf.EncontrarAliquota(Tributacao.SubstituicaoTributaria, 0m));
            Assert.Equal(string.Empty, ecf.EncontrarAliquota(Tributacao.ICMS, 5m));
        }

        [Fact]
        public void The_other_drivers_send_the_rate_by_the_register_the_printer_gave_it()
        {
            var ecf = new BematechDefault();
            ecf.Aliquotas.Add(new EcfAliquota { Id = 3, Indice = "04", Percentual = 7m, Tipo = Tributacao.ICMS });

            // Here Indice 04 is sent as given, whatever the Id, and the type must match as well as
            // the percentage.
            Assert.Equal("04", ecf.EncontrarAliquota(Tributacao.ICMS, 7m));
            Assert.Equal(string.Empty, ecf.EncontrarAliquota(Tributacao.ISSQN, 7m));
        }

        [Fact]
        public void A_long_promotional_text_is_cut_into_full_lines_and_the_message_ends_at_eight_lines()
        {
            var ecf = new SwedaDefault();
            var texto = new string('X', 100);

            var mensagem = ecf.FormatarMensagemPromocional(new List<IEcfMensagemPromocional>
            {
                new EcfMensagemPromocional { Texto = texto, QuebrarLinha = true },
            });
            // 100 characters fill two 48-column lines and 4 columns of a third, padded out to 144
            // = 3 × 48.
            Assert.Equal(texto.PadRight(144), mensagem);

            var muitas = Enumerable.Range(0, 10)
                .Select(i => (IEcfMensagemPromocional)new EcfMensagemPromocional { Texto = "LINHA " + i, QuebrarLinha = true })
                .ToList();
            var cortada = ecf.FormatarMensagemPromocional(muitas);
            Assert.Equal(384, cortada.Length);
            Assert.EndsWith("LINHA 7".PadRight(48), cortada);
        }
    }
}
