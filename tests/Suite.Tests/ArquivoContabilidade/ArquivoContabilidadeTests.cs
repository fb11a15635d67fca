/*
 * Checks accounting export records built with fluent builders. One test covers a whole export's
 * line order, widths and closing count. Others cover single-record field codes, a pipe-delimited
 * coupon item whose PIS and COFINS fields depend on the tax regime, and the field formatters of a
 * delimited layout. Single records are rendered with ObterLinha; a whole file with Salvar, whose
 * ConteudoArquivo holds the lines.
 */
using System;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscais;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Enum;
using Xunit;
using DominioFormatos = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Formatos;
using Registro2081 = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes.Registro2081;

namespace Suite.Tests.ArquivoContabilidade
{
    public class ArquivoContabilidadeTests
    {
        /// <summary>
        /// Every field is fixed except number, situation and the complementar flag. Each note
        /// carries one Registro21, so it renders as a "20" line followed by a "21" line.
        /// </summary>
        private static Registro20S NotaDeSaida(long numero, int situacao, bool complementar) =>
            Registro20S.Criar()
                .ComDiaSaida(14)
                .ComEspecie("NFE")
                .ComSerie("1")
                .ComNumeroDocumento(numero)
                .ComUfDestino("CE")
                .ComCodigoFiscalOperacoes("5102")
                .ComModelo("01")
                .ComModalidadeFrete(ModalidadeFrete.Destinatario)
                .ComSituacao(situacao)
                .ComDocumentoComplementar(complementar)
                .ComDataSaida(new DateTime(2026, 11, 14))
                .ComRegistro21(Registro21S.Criar().ComValorContabil(1234.56m));

        [Fact]
        public void An_accounting_export_is_written_header_first_and_closed_by_a_count_of_its_lines()
        {
            var arquivo = ArquivoEfph.Criar()
                .ComRegistro10(Registro10.Criar().ComCnpj("12345678000190").ComInscricaoEstadual("061234567")
                    .ComDataReferencia(new DateTime(2026, 11, 1)));
            // The two notes are added after the header, so the export holds header, 20, 21, 20, 21
            // and then the closing line.
            arquivo.AdicionarRegistros20(new[] { NotaDeSaida(101, 0, false), NotaDeSaida(102, 0, false) });

            var linhas = arquivo.Salvar().ConteudoArquivo;

            // The header starts with type "10" and the 14-digit CNPJ. Next comes the state
            // registration padded with spaces to 15 characters, then the reference date as month
            // and year only, with no day.
            Assert.StartsWith("1012345678000190061234567      112026", linhas[0]);
            Assert.Equal(new[] { "10", "20", "21", "20", "21", "90" }, linhas.Select(l => l.Substring(0, 2)).ToArray());
            // The closing "90" line counts every line of the file, header and itself included: 1 +
            // 2×2 + 1 = 6, written as six digits.
            Assert.Equal("90000006", linhas.Last().Substring(0, 8));
            // Index 3 is the second note's "20" line, whose number 102 is zero-padded to ten
            // digits.
            Assert.Contains("0000000102", linhas[3]);
            // Each record is padded to 256 characters, whatever its type.
            Assert.All(linhas, l => Assert.Equal(256, l.Length));
        }

        [Fact]
        public void The_exit_invoice_writes_the_freight_payer_and_the_document_situation_as_the_layout_codes()
        {
            var linha = NotaDeSaida(7, (int)SituacaoDocumentoFiscal.Cancelado, false).ObterLinha();
            var complementar = NotaDeSaida(7, (int)SituacaoDocumentoFiscal.Autorizado, true).ObterLinha();
            // The widths of the fields before this part of the line add up to offset 85.
            // Characters 85, 86 and 88 are then checked against the layout's codes.
            var inicioModelo = 2 + 2 + 5 + 5 + 6 + 6 + 2 + 4 + 4 + 25 + 24;

            Assert.Equal("2", linha.Substring(inicioModelo, 1));
            Assert.Equal("2", linha.Substring(inicioModelo + 1, 1));
            // For a cancelled, non-complementar note the character at offset 88 is "2". The next
            // assertion shows that an authorised complementar note writes "6" there instead.
            Assert.Equal("2", linha.Substring(inicioModelo + 3, 1));
            Assert.Equal("6", complementar.Substring(inicioModelo + 3, 1));
        }

        [Fact]
        public void The_coupon_item_fills_its_PIS_and_COFINS_only_under_a_regime_that_pays_them()
        {
            // The local Item builds the same coupon item and lets only the regime vary, so any
            // difference in the two lines comes from the regime alone.
            Pcc Item(RegimeTributacaoArquivoFortesFiscal regime) => Pcc.Criar().ComRegimeTributario(regime)
                .ComTributacao(Tributacao.SubstituicaoTributaria).ComProduto(9).ComQuantidade(2m).ComCfop(5405)
                .ComCstPis(1).ComCstCofins(1);

            var lucroReal = Item(RegimeTributacaoArquivoFortesFiscal.LucroReal).ObterLinha().Split('|');
            var normal = Item(RegimeTributacaoArquivoFortesFiscal.Normal).ObterLinha().Split('|');

            Assert.Equal("PCC", lucroReal[0]);
            Assert.Equal("F", lucroReal[6]);
            // After splitting on '|', fields 13 and 14 hold the PIS and COFINS CST as two digits
            // ("01") under LucroReal, and stay empty under Normal.
            Assert.Equal(new[] { "01", "01" }, new[] { lucroReal[13], lucroReal[14] });
            Assert.Equal(new[] { "", "" }, new[] { normal[13], normal[14] });
        }

        [Fact]
        public void A_delimited_field_loses_the_marks_and_pipes_that_would_split_it_and_is_cut_to_its_width()
        {
            // Trace: the output starts with the delimiter. "-", "(" and ")" are dropped and the
            // pipe becomes a space, giving "AB1 CD", which is cut to width 5 as "AB1 C".
            Assert.Equal("|AB1 C", DominioFormatos.FormatarAlfanumerico("AB-(1)|CD", 5));
            // DateTime.MinValue is written as an empty field: only its delimiter.
            Assert.Equal("|", DominioFormatos.FormatarData(DateTime.MinValue));
            // With entry false and own issue true, the two fields after the record type read "1"
            // and then "0".
            Assert.Equal("|2081|1|0", Registro2081.Criar().ComEntrada(false).ComEmissaoPropria(true).ObterLinha().Substring(0, 9));
        }
    }
}
