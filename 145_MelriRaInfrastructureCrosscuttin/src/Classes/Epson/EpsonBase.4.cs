/*
 * Turns receipt, report, fiscal-memory and MFD export requests into text arguments for
 * EpsonDeclaracoes native calls. Most calls go through ExecutarComando. A few methods read the
 * native return code themselves and pass it to TratarRetornoDoComando. The Z report, the
 * fiscal-memory readings and the export also use state and helpers from the base class and the
 * other parts of EpsonBase, such as Crz, DadosReducaoZ and CaminhoArquivos.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    public partial class EpsonBase : EcfDefault
    {
        public override void CancelarItemComprovanteNaoFiscal(int numeroItem)
        {
            ExecutarComando(() => EpsonDeclaracoes.EPSON_NaoFiscal_Cancelar_Item(numeroItem));
        }

        public override void EfetuarPagamentoComprovanteNaoFiscal(IEcfEspeciePagamento especiePagamento)
        {
            var descricaoTexto = especiePagamento.Descricao.RemoveDiacritics().Substring(0, 20);
            // FormatarCampoValor is called with 2 and 13, and every comma is then removed, so the
            // printer receives the value without that separator.
            var valorTexto = especiePagamento.Valor.FormatarCampoValor(2, 13, false).Replace(",", "");
            ExecutarComando(() => EpsonDeclaracoes.EPSON_NaoFiscal_Efetuar_Pagamento(descricaoTexto, valorTexto));
        }

        public override void EncerrarComprovanteNaoFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            // The additional message is sent while the receipt is still open, and the close with
            // authentication follows it.
            var mensagemFormatada = FormatarMensagemPromocional(mensagem);
            ExecutarComando(() => EpsonDeclaracoes.EPSON_NaoFiscal_Enviar_Mensagem_Adicional(mensagemFormatada));
            ExecutarComando(() => EpsonDeclaracoes.EPSON_NaoFiscal_Fechar_Com_Autenticacao());
        }

        public override void RegistrarItemComprovanteNaoFiscal(IEcfRegistrarItemComprovanteNaoFiscal registrarItemComprovanteNaoFiscal)
        {
            // The base class handles the item first. The printer then gets the value, formatted
            // with 2 and 11 and stripped of commas, together with the totalizer index found by
            // description.
            base.RegistrarItemComprovanteNaoFiscal(registrarItemComprovanteNaoFiscal);
            var valorTexto = registrarItemComprovanteNaoFiscal.Valor.FormatarCampoValor(2, 11, false).Replace(",", "");
            // A description with no matching totalizer yields an empty index string, and that
            // empty string is still sent.
            var indiceTexto = ObterIndiceTotalizadorPorDescricao(registrarItemComprovanteNaoFiscal.Descricao);
            ExecutarComando(() => EpsonDeclaracoes.EPSON_NaoFiscal_Lancar_Item(valorTexto, indiceTexto));
        }

        /// <summary>
        /// Returns the Indice of the first non-fiscal totalizer whose Descricao equals the text
        /// exactly (case-sensitive). Later duplicates are ignored, and no match returns
        /// string.Empty.
        /// </summary>
        private string ObterIndiceTotalizadorPorDescricao(string descricao)
        {
            var indice = string.Empty;
            using (var totalizador = TotalizadoresNaoFiscais.Where(f => f.Descricao == descricao).GetEnumerator())
            {
                if (totalizador.MoveNext())
                {
                    indice = totalizador.Current.Indice;
                }
            }
            return indice;
        }

        public override void TotalizarComprovanteNaoFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            // A zero discount or surcharge skips both the base handling and the printer command.
            if (descontoAcrescimo.Valor != 0)
            {
                base.TotalizarComprovanteNaoFiscal(descontoAcrescimo);
                // Splits Tipo and Valor into the discount flag, the percentage flag and the value
                // text used by the subtotal command.
                TratarTipoEValorDescontoAcrescimo(descontoAcrescimo.Tipo, descontoAcrescimo.Valor, out var ehDesconto, out var ehPercentual, out var valorTexto);
                ExecutarComando(() => EpsonDeclaracoes.EPSON_NaoFiscal_SubTotal_Desconto(ehDesconto, valorTexto, ehPercentual));
            }
        }

        public override void AbrirComprovanteCreditoDebito(IEcfComprovanteCreditoDebito comprovanteCreditoDebito)
        {
            // Uses a width argument of 12 here, against 13 for non-fiscal payments, and also
            // removes commas.
            var valorTexto = comprovanteCreditoDebito.EspeciePagamento.Valor.FormatarCampoValor(2, 12, false).Replace(",", "");
            // Substring(0, 15) throws when the payment description is shorter than 15 characters.
            var descricaoTexto = comprovanteCreditoDebito.EspeciePagamento.Descricao.RemoveDiacritics().Substring(0, 15);
            var parcelasTexto = comprovanteCreditoDebito.NumeroParcelas.ToString(CultureInfo.CurrentCulture);
            ExecutarComando(() => EpsonDeclaracoes.EPSON_NaoFiscal_Abrir(valorTexto, descricaoTexto, parcelasTexto));
        }

        public override void FecharComprovanteCreditoDebito()
        {
            ExecutarComando(() => EpsonDeclaracoes.EPSON_NaoFiscal_Fechar());
        }

        public override void ImprimirComprovanteCreditoDebito(IList<string> linhas)
        {
            // Lines are joined with no separator, so any line breaks must already be inside the
            // strings. The joined text is sent in the 1000-character parts that SplitInParts
            // produces.
            var linhasTexto = linhas.Aggregate(string.Empty, (current, linha) => current + linha);
            var partesComprovante = linhasTexto.SplitInParts(1000);
            foreach (var parte in partesComprovante)
            {
                // Copying into a local gives each command lambda its own part.
                var parteTexto = parte;
                ExecutarComando(() => EpsonDeclaracoes.EPSON_NaoFiscal_Imprimir_Info_TEF(parteTexto));
            }
        }

        public override void AvancarLinhasComprovanteCreditoDebito(int numeroLinhas)
        {
            for (var i = 0; i < numeroLinhas; i++)
            {
                // Each line prints a single space, and its return code is checked before the next
                // line. A zero or negative count prints nothing.
                var retorno = EpsonDeclaracoes.EPSON_NaoFiscal_Imprimir_Linha(" ");
                TratarRetornoDoComando(retorno);
            }
        }

        public override void EmitirLeituraX()
        {
            // A true result means the jornada was just opened, so no separate X reading is sent.
            if (!VerificarEmiteLeituraX())
            {
                ExecutarComando(EpsonDeclaracoes.EPSON_RelatorioFiscal_LeituraX);
            }
        }

        /// <summary>
        /// Returns false unless the jornada data has '0' at position 64 and '1' at position 66.
        /// Otherwise it opens the jornada and returns true, unless TratarRetornoDoComando stops it.
        /// The native call must fill at least 67 characters for the indexing to work.
        /// </summary>
        private bool VerificarEmiteLeituraX()
        {
            var retorno = new StringBuilder(68);
            var intRetorno = EpsonDeclaracoes.EPSON_Obter_Dados_Jornada(retorno);
            TratarRetornoDoComando(intRetorno);
            if (retorno[64] != '0' || retorno[66] != '1')
            {
                return false;
            }
            intRetorno = EpsonDeclaracoes.EPSON_RelatorioFiscal_Abrir_Jornada();
            TratarRetornoDoComando(intRetorno);
            // Refresh the clock and raise the after-X event only on a zero return, so listeners see
            // values read after the report.
            if (intRetorno == 0)
            {
                VerificarDataHora();
                OnEmitiuLeituraXAberturaJornadaFiscalEvent(new EcfDepoisEmitirLeituraXEventArgs(NumeroFabricacao, LetraMf, Modelo, DataHora, Coo, NumeroUsuario));
            }
            return true;
        }

        public override void EmitirReducaoZ()
        {
            // Data from the previous Z report is processed first. After the command, the new
            // counter and DataMovimento are stored and saved.
            ProcessarDadosUltimaReducaoZ();
            // Crz is copied before the report command, so the saved counter is that earlier value
            // plus one: 41 before gives 42.
            var crz = Crz;
            var valorTexto = new StringBuilder(5);
            var retorno = EpsonDeclaracoes.EPSON_RelatorioFiscal_RZ("", "", 9, valorTexto);
            TratarRetornoDoComando(retorno);
            DadosReducaoZ.Crz = crz + 1;
            DadosReducaoZ.DataMovimento = DataMovimento;
            SalvarDadosUltimaReducaoZ();
        }

        public override string EmitirLeituraMemoriaFiscalData(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            // EAD is turned off before the reading is requested.
            EpsonDeclaracoes.EPSON_Config_Habilita_EAD(false);
            var reducaoZ = (EcfLeituraMemoriaFiscalData)leituraMemoriaFiscal;
            var dataFinalMfContruida = (string)reducaoZ.DataFinal.FormatarData(FormatoData.ddmmaa);
            var dataInicialMfContruida = (string)reducaoZ.DataInicial.FormatarData(FormatoData.ddmmaa);
            // Impressa selects the simplified call with no destination file. Otherwise the
            // complete call writes to CaminhoArquivos joined with NomeArquivo. Completa picks
            // style 3 instead of 1 before the helper adds its offset.
            if (reducaoZ.Impressa)
            {
                EmitirLeituraMemoriaFiscalDataSimplificada(dataInicialMfContruida, dataFinalMfContruida, !reducaoZ.Completa ? 1 : 3);
            }
            else
            {
                EmitirLeituraMemoriaFiscalDataCompleta(dataInicialMfContruida, dataFinalMfContruida, !reducaoZ.Completa ? 1 : 3, Path.Combine(CaminhoArquivos, reducaoZ.NomeArquivo));
            }
            return EmitirLeituraMemoriaFiscal(leituraMemoriaFiscal);
        }

        /// <summary>
        /// Adds 4 to the style. Date styles 1 and 3 become 5 and 7, and CRZ styles 0 and 2 become 4
        /// and 6.
        /// </summary>
        private void EmitirLeituraMemoriaFiscalDataSimplificada(string dataInicialMfContruida, string dataFinalMfContruida, int estilo)
        {
            var buffer = new StringBuilder();
            // The length, not just the capacity, is set to 1024 to match the size argument given
            // to the native call.
            buffer.Length = 1024;
            estilo += 4;
            var retorno = EpsonDeclaracoes.EPSON_RelatorioFiscal_Leitura_MF(dataInicialMfContruida, dataFinalMfContruida, estilo, buffer, string.Empty, 0, 1024);
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Adds 16 to the style, so 1 and 3 become 17 and 19, and 0 and 2 become 16 and 18. The
        /// destination path is passed through.
        /// </summary>
        private void EmitirLeituraMemoriaFiscalDataCompleta(string dataInicialMfContruida, string dataFinalMfContruida, int estilo, string caminhoArquivoDestino)
        {
            var buffer = new StringBuilder();
            buffer.Length = 1024;
            estilo += 16;
            var retorno = EpsonDeclaracoes.EPSON_RelatorioFiscal_Leitura_MF(dataInicialMfContruida, dataFinalMfContruida, estilo, buffer, caminhoArquivoDestino, 0, 1024);
            TratarRetornoDoComando(retorno);
        }

        public override string EmitirLeituraMemoriaFiscalCrz(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            var leituraMemoria = (EcfLeituraMemoriaFiscalCrz)leituraMemoriaFiscal;
            // Both counters are left-padded with zeros to four digits, so 7 becomes "0007". They
            // go into the date parameters of the same helpers.
            var reducaoUm = leituraMemoria.CrzInicial.ToStringLeftZero(4);
            var reducaoDois = leituraMemoria.CrzFinal.ToStringLeftZero(4);
            if (leituraMemoria.Impressa)
            {
                EmitirLeituraMemoriaFiscalDataSimplificada(reducaoUm, reducaoDois, !leituraMemoria.Completa ? 0 : 2);
            }
            else
            {
                // The file name is passed as given, without joining CaminhoArquivos as the date
                // version does.
                EmitirLeituraMemoriaFiscalDataCompleta(reducaoUm, reducaoDois, !leituraMemoria.Completa ? 0 : 2, leituraMemoria.NomeArquivo);
            }
            return EmitirLeituraMemoriaFiscal(leituraMemoriaFiscal);
        }

        public override string GerarArquivoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            var parametroArquivoOrigem = (EcfArquivoMemoriaFitaDetalheData)arquivoMemoriaFitaDetalhe;
            var nomeArquivoOrigem = Path.Combine(CaminhoArquivos, parametroArquivoOrigem.NomeArquivoBinario);
            var nomeArquivoDestino = Path.Combine(CaminhoArquivos, parametroArquivoOrigem.NomeArquivo);
            var inicio = (string)parametroArquivoOrigem.DataInicial.FormatarData(FormatoData.ddmmaa);
            var fim = (string)parametroArquivoOrigem.DataFinal.FormatarData(FormatoData.ddmmaa);
            EpsonDeclaracoes.EPSON_Config_Habilita_EAD(false);
            // The binary MFD is written to CaminhoArquivos under NomeArquivoBinario first, and its
            // return is checked before the data export.
            var retorno = EpsonDeclaracoes.EPSON_Obter_Arquivo_Binario_MFD(nomeArquivoOrigem);
            TratarRetornoDoComando(retorno);
            // The export is written under the destination's base name, to which the library appends
            // "_CTP.txt", and the result is then renamed to the requested destination.
            var arquivoDestinoTemporario = Path.GetFileNameWithoutExtension(nomeArquivoDestino);
            arquivoDestinoTemporario = Path.Combine(CaminhoArquivos, arquivoDestinoTemporario);
            retorno = EpsonDeclaracoes.EPSON_Obter_Dados_MF_MFD(inicio, fim, 0, 0, 2, 0, arquivoDestinoTemporario);
            TratarRetornoDoComando(retorno);
            RenomearArquivo(nomeArquivoDestino, arquivoDestinoTemporario + "_CTP.txt");
            // After the rename, the base implementation produces the returned result.
            return GerarArquivoMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }
    }
}
