/*
 * Drives a Bematech fiscal printer through the native functions in BematechDeclaracoes. Each
 * operation first turns its request object into the string arguments the library takes, then calls
 * one or more native functions, and hands every return code to TratarRetornoDoComando. Some
 * operations need a set order of calls: a non-fiscal item is registered before the receipt is
 * totalized, and a linked credit/debit receipt is opened, filled with lines and then closed. A Z
 * reduction saves the counters it leaves behind. File outputs land in CaminhoArquivos: the detail
 * tape is first downloaded to a binary file, which is then turned into a text file and renamed to
 * the requested name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    using File = System.IO.File;
    public partial class BematechDefault : EcfDefault
    {
        #region Comprovante Não Fiscal

        /// <summary>
        /// Registers one item on an open non-fiscal receipt. The matching totalizer index comes
        /// from its description. An adjustment is sent as a second command only when one is given.
        /// </summary>
        public override void RegistrarItemComprovanteNaoFiscal(IEcfRegistrarItemComprovanteNaoFiscal registrarItemComprovanteNaoFiscal)
        {
            string totalizador;
            Int32 retorno;
            string descontoBematech;
            string acrescimoBematech;

            // The base class runs first. Its shown subclass code relies on it but sends nothing to
            // the printer.
            base.RegistrarItemComprovanteNaoFiscal(registrarItemComprovanteNaoFiscal);

            totalizador = registrarItemComprovanteNaoFiscal.Valor.FormatarCampoValor(2, 12, false);
            // The index is looked up from the item description, so the description must match an
            // entry in TotalizadoresNaoFiscais.
            retorno = BematechDeclaracoes.Bematech_FI_EfetuaRecebimentoNaoFiscalMFD(EncontrarIndiceComprovanteNaoFiscal(registrarItemComprovanteNaoFiscal.Descricao), totalizador);

            TratarRetornoDoComando(retorno);

            // A zero adjustment ends the method after the single receipt command.
            if (registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo == 0)
                return;

            // totalizador is reused here. It now carries the adjustment value instead of the item
            // value.
            TratarTipoEValorDescontoAcrescimo(registrarItemComprovanteNaoFiscal.DescontoAcrescimo, registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo,
                out descontoBematech, out acrescimoBematech, out totalizador);
            retorno = BematechDeclaracoes.Bematech_FI_AcrescimoItemNaoFiscalMFD("", descontoBematech, acrescimoBematech, totalizador);

            TratarRetornoDoComando(retorno);

        }

        protected string EncontrarIndiceComprovanteNaoFiscal(string descricao)
        {
            // The comparison upper-cases both sides, so "Recebimento" and "RECEBIMENTO" pick the
            // same totalizer. When several match, the first one in list order wins.
            return TotalizadoresNaoFiscais.FirstOrDefault(t => t.Descricao.ToUpper() == descricao.ToUpper()).Indice;
        }

        /// <summary>
        /// Closes the item phase of a non-fiscal receipt in a fixed order: subtotal, then an
        /// optional adjustment on that subtotal, then the total. The order matters because the
        /// subtotal adjustment can only follow the subtotal command.
        /// </summary>
        public override void TotalizarComprovanteNaoFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            Int32 retorno;
            string descontoBematech, acrescimoBematech, totalizador;

            base.TotalizarComprovanteNaoFiscal(descontoAcrescimo);

            retorno = BematechDeclaracoes.Bematech_FI_SubTotalizaRecebimentoMFD();
            TratarRetornoDoComando(retorno);

            // A zero value skips the adjustment and goes straight to the total.
            if (descontoAcrescimo.Valor != 0)
            {
                TratarTipoEValorDescontoAcrescimo(descontoAcrescimo.Tipo, descontoAcrescimo.Valor, out descontoBematech, out acrescimoBematech, out totalizador);
                retorno = BematechDeclaracoes.Bematech_FI_AcrescimoDescontoSubtotalRecebimentoMFD(descontoBematech, acrescimoBematech, totalizador);
                TratarRetornoDoComando(retorno);
            }

            retorno = BematechDeclaracoes.Bematech_FI_TotalizaRecebimentoMFD();

            TratarRetornoDoComando(retorno);
        }
        #endregion

        #region Comprovante Crédito Débito

        public override void AbrirComprovanteCreditoDebito(IEcfComprovanteCreditoDebito comprovanteCreditoDebito)
        {
            string formaPagamentoBematech = comprovanteCreditoDebito.EspeciePagamento.Descricao.CopiarTexto(16);
            string cooBematech = comprovanteCreditoDebito.Documento.ToStringLeftZero(6);
            string valorBematech = comprovanteCreditoDebito.EspeciePagamento.Valor.FormatarCampoValor(2, 14, false);
            // The library takes the payment form, then the value, then the document number, which
            // is not the order the locals are built in.
            var retorno = BematechDeclaracoes.Bematech_FI_AbreComprovanteNaoFiscalVinculado(formaPagamentoBematech, valorBematech, cooBematech);

            TratarRetornoDoComando(retorno);
        }

        public override void FecharComprovanteCreditoDebito()
        {
            var retorno = BematechDeclaracoes.Bematech_FI_FechaComprovanteNaoFiscalVinculado();

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Sends each line as its own command, in list order. A failed line stops the loop at
        /// TratarRetornoDoComando only if that method throws.
        /// </summary>
        public override void ImprimirComprovanteCreditoDebito(IList<string> linhas)
        {
            foreach (var linha in linhas)
            {
                var retorno = BematechDeclaracoes.Bematech_FI_UsaComprovanteNaoFiscalVinculado(linha);

                TratarRetornoDoComando(retorno);
            }
        }

        public override void AvancarLinhasComprovanteCreditoDebito(int numeroLinhas)
        {
            // Each skipped line is a separate call that sends Environment.NewLine. Zero or a
            // negative count sends nothing.
            for (var linhasSaltadas = 0; linhasSaltadas < numeroLinhas; linhasSaltadas++)
            {
                var retorno = BematechDeclaracoes.Bematech_FI_UsaComprovanteNaoFiscalVinculado(Environment.NewLine);

                TratarRetornoDoComando(retorno);
            }
        }
        #endregion

        #region Récite de Leitura e Redução Z

        public override void EmitirLeituraX()
        {
            var retorno = BematechDeclaracoes.Bematech_FI_LeituraX();

            TratarRetornoDoComando(retorno);
        }


        /// <summary>
        /// Reloads the saved data of the previous reduction, runs the day closing, then stores the
        /// new counters and saves them.
        /// </summary>
        public override void EmitirReducaoZ()
        {
            int retorno;
            ProcessarDadosUltimaReducaoZ();

            // Crz is read before the closing command. The stored value is that count plus one, so
            // 41 gives 42.
            var crz = Crz;

            retorno = BematechDeclaracoes.Bematech_FI_FechamentoDoDia();

            TratarRetornoDoComando(retorno);

            DadosReducaoZ.Crz = crz + 1;
            // Coo is read after the closing, so it reflects the counter the closing left.
            DadosReducaoZ.Coo = Coo;

            SalvarDadosUltimaReducaoZ();
        }
        #endregion

        #region Leitura MFD

        public override string EmitirLeituraMemoriaFiscalData(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            // The cast needs an EcfLeituraMemoriaFiscalData. Any other implementation makes it
            // throw InvalidCastException.
            var leituraMemoriaFiscalData = (EcfLeituraMemoriaFiscalData)leituraMemoriaFiscal;

            var dataInicialBematech = leituraMemoriaFiscalData.DataInicial.FormatarData(FormatoData.DiaMesAnoAbreviado);
            var dataFinalBematech = leituraMemoriaFiscalData.DataFinal.FormatarData(FormatoData.DiaMesAnoAbreviado);
            // "c" asks for the complete reading and "s" for the simplified one.
            var simplificada = leituraMemoriaFiscalData.Completa ? "c" : "s";

            // Impressa chooses between a reading printed on the printer and a serial reading that
            // ends up as a file.
            if (leituraMemoriaFiscalData.Impressa)
                LeituraMemoriaFiscalData(dataInicialBematech, dataFinalBematech, simplificada);
            else
                LeituraMemoriaFiscalSerialData(dataInicialBematech, dataFinalBematech, simplificada, leituraMemoriaFiscalData.NomeArquivo);

            // After the device command, the base implementation builds the string this method
            // returns.
            return EmitirLeituraMemoriaFiscal(leituraMemoriaFiscal);
        }

        private void LeituraMemoriaFiscalData(string dataInicialBematech, string dataFinalBematech, string simplificada)
        {
            var retorno = BematechDeclaracoes.Bematech_FI_LeituraMemoriaFiscalDataMFD(dataInicialBematech, dataFinalBematech, simplificada);

            TratarRetornoDoComando(retorno);
        }

        private void LeituraMemoriaFiscalSerialData(string dataInicialBematech, string dataFinalBematech, string simplificada, string nomeArquivo)
        {
            var retorno = BematechDeclaracoes.Bematech_FI_LeituraMemoriaFiscalSerialDataMFD(dataInicialBematech, dataFinalBematech, simplificada);

            TratarRetornoDoComando(retorno);

            var arquivoRetorno = Path.Combine(CaminhoArquivos, "retorno.txt");
            var arquivoDestino = Path.Combine(CaminhoArquivos, nomeArquivo);

            // RenomearArquivo takes the destination first. Here retorno.txt in CaminhoArquivos is
            // renamed to the requested name.
            RenomearArquivo(arquivoDestino, arquivoRetorno);
        }


        public override string EmitirLeituraMemoriaFiscalCrz(
            IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            var leituraMemoriaFiscalCrz = (EcfLeituraMemoriaFiscalCrz)leituraMemoriaFiscal;
            var crzInicial = leituraMemoriaFiscalCrz.CrzInicial;
            // The CRZ values are padded on the left to four digits: 7 becomes "0007". They are
            // stored in variables named cooInicial and cooFinal.
            var cooInicial = crzInicial.ToString(CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 4, '0');
            var crzFinal = leituraMemoriaFiscalCrz.CrzFinal;
            var cooFinal = crzFinal.ToString(CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 4, '0');
            var simplificada = leituraMemoriaFiscalCrz.Completa ? "c" : "s";

            if (leituraMemoriaFiscalCrz.Impressa)
                LeituraMemoriaFiscalCrz(cooInicial, cooFinal, simplificada);
            else
                LeituraMemoriaFiscalSerialCrz(cooInicial, cooFinal, simplificada, leituraMemoriaFiscalCrz.NomeArquivo);

            return EmitirLeituraMemoriaFiscal(leituraMemoriaFiscal);
        }

        private void LeituraMemoriaFiscalSerialCrz(string cooInicial, string cooFinal, string simplificada, string nomeArquivo)
        {
            var retorno = BematechDeclaracoes.Bematech_FI_LeituraMemoriaFiscalSerialReducaoMFD(cooInicial, cooFinal, simplificada);

            TratarRetornoDoComando(retorno);

            var arquivoRetorno = Path.Combine(CaminhoArquivos, "retorno.txt");
            var arquivoDestino = Path.Combine(CaminhoArquivos, nomeArquivo);

            RenomearArquivo(arquivoDestino, arquivoRetorno);
        }

        private void LeituraMemoriaFiscalCrz(string cooInicial, string cooFinal, string simplificada)
        {
            var retorno = BematechDeclaracoes.Bematech_FI_LeituraMemoriaFiscalReducaoMFD(cooInicial, cooFinal, simplificada);

            TratarRetornoDoComando(retorno);
        }

        #endregion



        #region Métodos específicos

        /// <summary>
        /// Finds a text file whose name starts with the given prefix. Returns its full path, or an
        /// empty string when there is none.
        /// </summary>
        private string PegarNomeArquivo(string extensao)
        {
            // With the prefix "MFD" plus the manufacturing number, the pattern becomes that prefix
            // followed by "*.txt". When several files match, the first one returned is used.
            var file = new DirectoryInfo(CaminhoArquivos).GetFiles(extensao + "*.txt").FirstOrDefault();
            return file == null ? string.Empty : file.FullName;
        }

        /// <summary>
        /// Deletes the text files the library left from an earlier generation, of every kind
        /// (MF, MFD and TDM), so only this run's output is found afterwards.
        /// </summary>
        private void ApagarTodosOsArquivos()
        {
            // Each enum name is upper-cased to form a prefix, for example Mfd gives "MFD". The
            // pattern "MF*.txt" also matches MFD files.
            foreach (TipoGeracaoArquivoMfd tipo in System.Enum.GetValues(typeof(TipoGeracaoArquivoMfd)))
                ApagarArquivo(tipo.ToString().ToUpperInvariant());
        }

        /// <summary>
        /// The library writes its files to the folder the settings file names, so that folder is
        /// set to CaminhoArquivos before it generates one.
        /// </summary>
        private void PrepararGeracaoArquivo()
        {
            ConfigurarCaminhoArquivos();
        }

        /// <summary>
        /// What follows the kind of file in the names the library gives its files: the printer's
        /// manufacturing number.
        /// </summary>
        private string ExtensaoPorCaracterZero()
        {
            return (NumeroFabricacao ?? string.Empty).Trim();
        }

        private void ApagarArquivo(string extensao)
        {

            // Only .txt files whose names start with the prefix are deleted. Other files in
            // CaminhoArquivos stay.
            var listaArquivos = new DirectoryInfo(CaminhoArquivos).GetFiles(extensao + "*.txt");

            for (var i = 0; i < listaArquivos.Length; i++)
            {
                File.Delete(listaArquivos[i].FullName);
            }
        }


        /// <summary>
        /// Produces an MFD text file for a COO range in three steps: a full download to the binary
        /// file name, conversion of that binary into text for the range, and the base method's
        /// result.
        /// </summary>
        public override string GerarArquivoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            var arquivoMemoriaFitaDetalheBematech = (EcfArquivoMemoriaFitaDetalheCoo)arquivoMemoriaFitaDetalhe;

            var inicio = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivoBinario);
            var fim = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivo);

            // Both COO bounds are sent left-zero-padded to six digits, so 123 becomes "000123".
            var cooInicio = arquivoMemoriaFitaDetalheBematech.CooInicial.ToStringLeftZero(6);
            var cooFim = arquivoMemoriaFitaDetalheBematech.CooFinal.ToStringLeftZero(6);

            ExecutarDownloadMemoriaFitaDetalhe(inicio);

            GerarArquivoMemoriaFitaDetalheMFouMFD(fim, inicio, cooInicio, cooFim, TipoDownloadArquivoMfd.Coo, TipoGeracaoArquivoMfd.Mfd);

            return GerarArquivoMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        /// <summary>
        /// Clears old text outputs, then asks the library to write the detail tape into
        /// nomeArquivoBinario. By default the whole tape is downloaded with empty range bounds.
        /// NumeroUsuario is sent as two digits.
        /// </summary>
        public virtual void ExecutarDownloadMemoriaFitaDetalhe(string nomeArquivoBinario, string dadoInicial = "", string dadoFinal = "", TipoDownloadMfd tipoDownload = TipoDownloadMfd.Total)
        {
            var tipoDownloadBematech = tipoDownload.RetornarDescricao();

            ApagarTodosOsArquivos();

            var retorno = BematechDeclaracoes.Bematech_FI_DownloadMFD(nomeArquivoBinario, tipoDownloadBematech, dadoInicial, dadoFinal, NumeroUsuario.ToStringLeftZero(2));

            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Converts a downloaded binary into a text file and renames it to nomeArquivoRetorno.
        /// Leftover outputs are deleted first, so the file found afterwards is the one this run
        /// created.
        /// </summary>
        private void GerarArquivoMemoriaFitaDetalheMFouMFD(string nomeArquivoRetorno, string nomeArquivoBinario, string dadoInicial, string dadoFinal, TipoDownloadArquivoMfd tipoDownloadArquivoMfd, TipoGeracaoArquivoMfd tipoGeracao)
        {
            ApagarTodosOsArquivos();

            // The output folder is configured before the library call that writes into it.
            PrepararGeracaoArquivo();

            var arquivoTemporario = string.Empty;

            // The prefix is the kind of file followed by the trimmed manufacturing number. An enum
            // value outside the three cases leaves it empty.
            switch (tipoGeracao)
            {
                case TipoGeracaoArquivoMfd.Mfd:
                    arquivoTemporario = "MFD" + ExtensaoPorCaracterZero();
                    break;
                case TipoGeracaoArquivoMfd.Tdm:
                    arquivoTemporario = "TDM" + ExtensaoPorCaracterZero();
                    break;
                case TipoGeracaoArquivoMfd.Mf:
                    arquivoTemporario = "MF" + ExtensaoPorCaracterZero();
                    break;
            }

            ApagarArquivo(arquivoTemporario);

            var tipoDownloadBematech = tipoDownloadArquivoMfd.RetornarDescricao();

            // The generation kind is passed as its enum number, and the user number as two digits.
            BematechDeclaracoes.Bematech_FI_ArquivoMFD(nomeArquivoBinario, dadoInicial, dadoFinal, tipoDownloadBematech, NumeroUsuario.ToStringLeftZero(2), (Int32)tipoGeracao, "BCA2C5836F4C06429566A3D40EE6B72CE4199DAA8249DC790FA1778CC07ACE34366C9654E4DB5184D0BA26454DE86A2ABC20383903334BB29A28C9EFEB2791200BB48747EFE5F932EA1EA857B9D94383E097FCD1F0914475412C7F60B37A86946507DB59A546926D80B8B87DA22CE6F955CCB9B64160747A1A07C25B65470A79", "<CHAVE_PRIVADA>", 1);

            // PegarNomeArquivo searches for the prefix built above. When no file with that prefix
            // is found, it passes an empty string as the source to RenomearArquivo.
            RenomearArquivo(nomeArquivoRetorno, PegarNomeArquivo(arquivoTemporario));
        }
        #endregion

    }
}
