/*
 * Drives a Daruma fiscal printer through the DarumaDeclaracoes calls: totalling non-fiscal
 * receipts, credit/debit receipts, X and Z readings, fiscal memory readings, and exporting MFD, MF
 * and TDM files. Most methods follow one pattern. They turn the request's numbers and dates into
 * fixed-width strings, make the library call, and pass its return code to TratarRetornoDoComando.
 * File exports then hand RenomearArquivo the caller's file name and a fixed name under
 * CaminhoArquivos, and finish with the matching base method. Each request interface is cast to one
 * concrete type, so a different implementation fails the cast with InvalidCastException.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Types;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Daruma
{
    public partial class DarumaDefault : EcfDefault
    {
        #region Comprovante Não Fiscal

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TotalizarComprovanteNaoFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            // The base override runs first, before any printer call is made. The discount or
            // surcharge is only read after it.
            base.TotalizarComprovanteNaoFiscal(descontoAcrescimo);

            string tipo;
            string valor;

            // VerificarDescontoAcrescimo turns the request's type and value into the two strings
            // the totalling command takes. A null descontoAcrescimo fails here with
            // NullReferenceException.
            VerificarDescontoAcrescimo(descontoAcrescimo.Tipo, descontoAcrescimo.Valor, out tipo, out valor);

            var retorno = DarumaDeclaracoes.iCNFTotalizarComprovante_ECF_Daruma(tipo, valor);

            TratarRetornoDoComando(retorno);
        }

        #endregion

        #region Comprovante Crédito Débito

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirComprovanteCreditoDebito(IEcfComprovanteCreditoDebito comprovanteCreditoDebito)
        {
            // CopiarTexto is called with 20 on the payment type's description before it is sent as
            // the payment form.
            var formaPagamento = comprovanteCreditoDebito.EspeciePagamento.Descricao.CopiarTexto(20);
            var parcelas = comprovanteCreditoDebito.NumeroParcelas.ToString(CultureInfo.InvariantCulture);
            // The document number is padded on the left with zeros to 6 characters. For example,
            // 123 becomes "000123".
            var coo = comprovanteCreditoDebito.Documento.ToString(CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 6, '0');
            var valor = comprovanteCreditoDebito.EspeciePagamento.Valor.FormatarCampoValor(2, 12, false);

            // The simplified open gets the payment form, the instalment count, the COO and the
            // value, all as strings.
            var retorno = DarumaDeclaracoes.iCCDAbrirSimplificado_ECF_Daruma(formaPagamento, parcelas, coo, valor);

            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FecharComprovanteCreditoDebito()
        {
            var retorno = DarumaDeclaracoes.iCCDFechar_ECF_Daruma();
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Each line is its own library call, and its return is handled before the next line is
        /// sent. An empty list sends nothing, and a null list throws when the foreach starts.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ImprimirComprovanteCreditoDebito(IList<string> linhas)
        {
            foreach (var linha in linhas)
            {
                var retorno = DarumaDeclaracoes.iCCDImprimirTexto_ECF_Daruma(linha);
                TratarRetornoDoComando(retorno);
            }
        }

        /// <summary>
        /// Lines are advanced by printing empty text once per line. A count of zero or less sends
        /// no command.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AvancarLinhasComprovanteCreditoDebito(int numeroLinhas)
        {
            for (var i = 0; i < numeroLinhas; i++)
            {
                var retorno = DarumaDeclaracoes.iCCDImprimirTexto_ECF_Daruma(string.Empty);
                TratarRetornoDoComando(retorno);
            }
        }

        #endregion

        #region Leituras

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EmitirLeituraX()
        {
            var retorno = DarumaDeclaracoes.iLeituraX_ECF_Daruma();
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EmitirReducaoZ()
        {
            // The printer's closing data is read before the Z report is issued.
            ProcessarDadosUltimaReducaoZ();

            // Crz is read after ProcessarDadosUltimaReducaoZ and before the Z command runs. This
            // keeps contador at the value from before the reduction.
            var contador = Crz;

            // Both arguments to the Z command are passed as empty strings.
            var retorno = DarumaDeclaracoes.iReducaoZ_ECF_Daruma(string.Empty, string.Empty);
            TratarRetornoDoComando(retorno);

            // Crz is set to the counter read before the report plus one, for example 41 becomes
            // 42. Coo is read after the report, so it comes from the printer's state once the Z
            // has run.
            DadosReducaoZ.Crz = contador + 1;
            DadosReducaoZ.Coo = Coo;

            // The data is saved only after Crz and Coo have both been set, so the stored record
            // reflects the finished reduction.
            SalvarDadosUltimaReducaoZ();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string EmitirLeituraMemoriaFiscalData(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            // The request must be an EcfLeituraMemoriaFiscalData. Both dates go through
            // FormatarData with the Iso8601Utc format.
            var dadosLeituraMemoriaFiscal = (EcfLeituraMemoriaFiscalData)leituraMemoriaFiscal;
            var inicio = dadosLeituraMemoriaFiscal.DataInicial.FormatarData(FormatoData.Iso8601Utc);
            var final = dadosLeituraMemoriaFiscal.DataFinal.FormatarData(FormatoData.Iso8601Utc);

            // The complete/simplified setting is written before the read, so the read that follows
            // uses it.
            AlterarLeituraMemoriaFiscalCompleta(dadosLeituraMemoriaFiscal.Completa);

            // Impressa chooses the output. True prints the reading. False sends it over serial and
            // renames the output to NomeArquivo.
            if (dadosLeituraMemoriaFiscal.Impressa)
                LerMemoriaFiscal(inicio, final);
            else
                LerMemoriaFiscalSerial(inicio, final, dadosLeituraMemoriaFiscal.NomeArquivo);

            // The printer work is done by this point, and the result comes from the base
            // EmitirLeituraMemoriaFiscal.
            return EmitirLeituraMemoriaFiscal(leituraMemoriaFiscal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AlterarLeituraMemoriaFiscalCompleta(bool completa)
        {
            // The setting's key is the DescricaoAttribute text of
            // ChavesXml.LeituraMemoriaFiscalCompleta, and the value is "1" for complete or "0"
            // otherwise. The return of this call is not passed to TratarRetornoDoComando.
            DarumaDeclaracoes.regAlterarValor_Daruma(HelperEnum.RetornarDescricaoPeloValor<DescricaoAttribute>(ChavesXml.LeituraMemoriaFiscalCompleta), completa ? "1" : "0");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LerMemoriaFiscal(string inicio, string final)
        {
            var retorno = DarumaDeclaracoes.iMFLer_ECF_Daruma(inicio, final);
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LerMemoriaFiscalSerial(string inicio, string final, string nomeArquivo)
        {
            var retorno = DarumaDeclaracoes.iMFLerSerial_ECF_Daruma(inicio, final);
            TratarRetornoDoComando(retorno);

            // The serial read's output is taken from a file named retorno.txt in CaminhoArquivos.
            var arquivoRetorno = Path.Combine(CaminhoArquivos, "retorno.txt");
            var arquivoFormatado = Path.Combine(CaminhoArquivos, nomeArquivo);

            // The caller's file name goes first and the fixed name second, the same order the
            // export methods below use.
            RenomearArquivo(arquivoFormatado, arquivoRetorno);
        }

        #endregion

        #region Leituras CRZ

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string EmitirLeituraMemoriaFiscalCrz(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            // CRZ bounds are padded on the left with zeros to 4 characters. For example, 7 becomes
            // "0007". The flow after this matches the date-based reading.
            var dadosLeituraMemoriaFiscal = (EcfLeituraMemoriaFiscalCrz)leituraMemoriaFiscal;
            var inicio = dadosLeituraMemoriaFiscal.CrzInicial.ToString(CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 4, '0');
            var final = dadosLeituraMemoriaFiscal.CrzFinal.ToString(CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 4, '0');

            AlterarLeituraMemoriaFiscalCompleta(dadosLeituraMemoriaFiscal.Completa);

            if (dadosLeituraMemoriaFiscal.Impressa)
                LerMemoriaFiscal(inicio, final);
            else
                LerMemoriaFiscalSerial(inicio, final, dadosLeituraMemoriaFiscal.NomeArquivo);

            return EmitirLeituraMemoriaFiscal(leituraMemoriaFiscal);
        }

        #endregion

        #region Arquivo de Memória Fita Detalhe

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            var dadosArquivoMemoriaFitaDetalhe = (EcfArquivoMemoriaFitaDetalheCoo)arquivoMemoriaFitaDetalhe;

            // COO bounds are padded to 6 digits with ToStringLeftZero, so COO 42 becomes "000042".
            var inicio = dadosArquivoMemoriaFitaDetalhe.CooInicial.ToStringLeftZero(6);
            var final = dadosArquivoMemoriaFitaDetalhe.CooFinal.ToStringLeftZero(6);

            // The binary download comes first and writes NomeArquivoBinario. The text report is
            // requested only after the download's return is handled.
            var retorno = DarumaDeclaracoes.rEfetuarDownloadMFD_ECF_Daruma("COO", inicio, final, dadosArquivoMemoriaFitaDetalhe.NomeArquivoBinario);
            TratarRetornoDoComando(retorno);

            // The report comes from the "MFD" source over the same "COO" range used for the
            // download.
            retorno = DarumaDeclaracoes.rGerarRelatorio_ECF_Daruma("MFD", "COO", inicio, final);
            TratarRetornoDoComando(retorno);

            // ATO_MFD_COO.TXT is the fixed name matched to a COO-range MFD report. The date
            // variant uses ATO_MFD_DATA.TXT.
            var arquivoOriginal = Path.Combine(CaminhoArquivos, "ATO_MFD_COO.TXT");
            var arquivoFormatado = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivo);
            RenomearArquivo(arquivoFormatado, arquivoOriginal);

            return GerarArquivoMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            var dadosArquivoMemoriaFitaDetalhe = (EcfArquivoMemoriaFitaDetalheData)arquivoMemoriaFitaDetalhe;

            var inicio = dadosArquivoMemoriaFitaDetalhe.DataInicial.FormatarData(FormatoData.Iso8601Utc);
            var final = dadosArquivoMemoriaFitaDetalhe.DataFinal.FormatarData(FormatoData.Iso8601Utc);

            // "DATAM" selects a date range, with both dates formatted by FormatarData as
            // Iso8601Utc.
            var retorno = DarumaDeclaracoes.rEfetuarDownloadMFD_ECF_Daruma("DATAM", inicio, final, dadosArquivoMemoriaFitaDetalhe.NomeArquivoBinario);
            TratarRetornoDoComando(retorno);

            retorno = DarumaDeclaracoes.rGerarRelatorio_ECF_Daruma("MFD", "DATAM", inicio, final);
            TratarRetornoDoComando(retorno);

            // The fixed name for the date-range MFD report is ATO_MFD_DATA.TXT.
            var arquivoOriginal = Path.Combine(CaminhoArquivos, "ATO_MFD_DATA.TXT");
            var arquivoFormatado = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivo);
            RenomearArquivo(arquivoFormatado, arquivoOriginal);

            return GerarArquivoMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoBinarioMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            var dadosArquivoMemoriaFitaDetalhe = (EcfArquivoBinarioMemoriaFitaDetalheData)arquivoMemoriaFitaDetalhe;

            var inicio = dadosArquivoMemoriaFitaDetalhe.DataInicial.FormatarData(FormatoData.Iso8601Utc);
            var final = dadosArquivoMemoriaFitaDetalhe.DataFinal.FormatarData(FormatoData.Iso8601Utc);

            // Only the binary download is made here. No text report is requested and nothing is
            // renamed before the base method runs.
            var retorno = DarumaDeclaracoes.rEfetuarDownloadMFD_ECF_Daruma("DATAM", inicio, final, dadosArquivoMemoriaFitaDetalhe.NomeArquivoBinario);
            TratarRetornoDoComando(retorno);

            return GerarArquivoBinarioMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        #endregion

        #region Arquivo de Memória Fiscal

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaFiscalCrz(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            var dadosMemoriaFiscal = (EcfArquivoMemoriaFiscalCrz)arquivoMemoriaFiscal;
            // CRZ bounds are padded to 4 digits, the same width as in the CRZ reading.
            var inicio = dadosMemoriaFiscal.CrzInicial.ToStringLeftZero(4);
            var final = dadosMemoriaFiscal.CrzFinal.ToStringLeftZero(4);

            // The MF download takes only the binary file name. The CRZ range is applied only in
            // the report step that follows.
            var retorno = DarumaDeclaracoes.rEfetuarDownloadMF_ECF_Daruma(dadosMemoriaFiscal.NomeArquivoBinario);
            TratarRetornoDoComando(retorno);

            // The report comes from the "MF" source over the "CRZ" range. Its output is then taken
            // from ATO_MF_CRZ.TXT.
            retorno = DarumaDeclaracoes.rGerarRelatorio_ECF_Daruma("MF", "CRZ", inicio, final);
            TratarRetornoDoComando(retorno);

            var arquivoOriginal = Path.Combine(CaminhoArquivos, "ATO_MF_CRZ.TXT");
            var arquivoFormatado = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivo);
            RenomearArquivo(arquivoFormatado, arquivoOriginal);

            return GerarArquivoMemoriaFiscal(arquivoMemoriaFiscal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaFiscalData(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            // retorno is declared once and reused for the download and then the report.
            int retorno;
            var dadosMemoriaFiscalData = (EcfArquivoMemoriaFiscalData)arquivoMemoriaFiscal;
            var inicio = dadosMemoriaFiscalData.DataInicial.FormatarData(FormatoData.Iso8601Utc);
            var final = dadosMemoriaFiscalData.DataFinal.FormatarData(FormatoData.Iso8601Utc);

            // The download takes no range here either. The date range is given only to the report
            // call.
            retorno = DarumaDeclaracoes.rEfetuarDownloadMF_ECF_Daruma(dadosMemoriaFiscalData.NomeArquivoBinario);
            TratarRetornoDoComando(retorno);

            // The report comes from the "MF" source over the "DATAM" range. Its output is then
            // taken from ATO_MF_DATA.TXT.
            retorno = DarumaDeclaracoes.rGerarRelatorio_ECF_Daruma("MF", "DATAM", inicio, final);
            TratarRetornoDoComando(retorno);

            var arquivoOriginal = Path.Combine(CaminhoArquivos, "ATO_MF_DATA.TXT");
            var arquivoFormatado = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivo);
            RenomearArquivo(arquivoFormatado, arquivoOriginal);

            return GerarArquivoMemoriaFiscal(arquivoMemoriaFiscal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaTotalCoo(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            var dadosMemoriaTotalCoo = (EcfArquivoMemoriaTotalCoo)arquivoMemoriaTotal;
            // COO bounds are padded to 6 digits.
            var inicio = dadosMemoriaTotalCoo.CooInicial.ToStringLeftZero(6);
            var final = dadosMemoriaTotalCoo.CooFinal.ToStringLeftZero(6);

            // The "TDM" report is requested directly, with no download step before it, unlike the
            // MFD and MF exports.
            var retorno = DarumaDeclaracoes.rGerarRelatorio_ECF_Daruma("TDM", "COO", inicio, final);
            TratarRetornoDoComando(retorno);

            // The fixed name for the COO-range TDM report is ATO_TDM_COO.TXT. It is renamed to the
            // caller's NomeArquivo before the base GerarArquivoMemoriaTotal runs.
            var arquivoOriginal = Path.Combine(CaminhoArquivos, "ATO_TDM_COO.TXT");
            var arquivoFormatado = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivo);
            RenomearArquivo(arquivoFormatado, arquivoOriginal);

            return GerarArquivoMemoriaTotal(arquivoMemoriaTotal);
        }

        #endregion
    }
}
