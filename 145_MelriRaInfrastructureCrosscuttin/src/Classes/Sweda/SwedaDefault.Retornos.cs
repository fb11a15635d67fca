/*
 * Sends the fiscal printer's report and closing commands through the SwedaDeclaracoes native calls
 * and builds files from the printer's fiscal memory and detail tape. Most command results go to
 * TratarRetornoDoComandoEx. Fiscal memory readings are chosen by date or by reduction counter, and
 * are either printed or sent through the serial variant with a file step under CaminhoArquivos.
 * Detail-tape files first call ImpressoraDownloadMFD, which downloads the tape and moves its .MFD
 * and .~FD files into CaminhoArquivos; the reduction-range file gets its source from
 * TratarArquivoMemoriaFiscal instead. ReproduzirMemoriaFiscalMFD then writes the requested range,
 * and on a failure the callers delete the files they touched and rethrow.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    public partial class SwedaDefault
    {
        /// <summary>
        /// Issues one ECF_UsaComprovanteNaoFiscalVinculado(null) call per requested line and checks
        /// each result. A zero or negative count makes no call, and if a check raises, the
        /// remaining lines are not advanced.
        /// </summary>
        public override void AvancarLinhasComprovanteCreditoDebito(int numeroLinhas)
        {
            for (var i = 0; i < numeroLinhas; i++)
            {
                var retorno = SwedaDeclaracoes.ECF_UsaComprovanteNaoFiscalVinculado(null);
                TratarRetornoDoComandoEx(retorno);
            }
        }

        public override void EmitirLeituraX()
        {
            var retorno = SwedaDeclaracoes.ECF_LeituraX();
            TratarRetornoDoComandoEx(retorno);
        }

        public override void EmitirReducaoZ()
        {
            // The closing data and the reduction counter are read before the Z report runs,
            // because closing the day changes the printer state they come from.
            ProcessarDadosUltimaReducaoZ();
            var numeroDoDia = Crz;

            // Saving follows the closing command, so if TratarRetornoDoComandoEx raises here, the
            // stored reduction data is left as it was.
            var retorno = SwedaDeclaracoes.ECF_FechamentoDoDia();
            TratarRetornoDoComandoEx(retorno);

            // The stored reduction number is the counter read before closing plus one. For
            // example, a counter of 57 stores 58.
            DadosReducaoZ.Crz = numeroDoDia + 1;
            // DataMovimento is read after the closing has run, unlike the counter captured before
            // it.
            DadosReducaoZ.DataMovimento = DataMovimento;
            SalvarDadosUltimaReducaoZ();
        }

        /// <summary>
        /// The argument must be an EcfLeituraMemoriaFiscalData, or the cast throws
        /// InvalidCastException. Dates go to the printer in day-month-year form, and the last
        /// argument is "C" for a complete reading or "S" for a simplified one. The result comes
        /// from the shared EmitirLeituraMemoriaFiscal after the printer command has run.
        /// </summary>
        public override string EmitirLeituraMemoriaFiscalData(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            var reducaoZLeituraMemoriaFiscal = (EcfLeituraMemoriaFiscalData)leituraMemoriaFiscal;

            var dataInicio = reducaoZLeituraMemoriaFiscal.DataInicial.FormatarData(FormatoData.DiaMesAno);
            var dataFim = reducaoZLeituraMemoriaFiscal.DataFinal.FormatarData(FormatoData.DiaMesAno);
            var simplificado = reducaoZLeituraMemoriaFiscal.Completa ? "C" : "S";

            // Impressa picks a printed reading; otherwise the serial command is used and its
            // output file goes through RenomearArquivo.
            if (reducaoZLeituraMemoriaFiscal.Impressa)
                ImpressoraLeituraMemoriaFiscalData(dataInicio, dataFim, simplificado);
            else
                ImpressoraLeituraMemoriaFiscalSerialData(dataInicio, dataFim, simplificado, reducaoZLeituraMemoriaFiscal.NomeArquivo);

            return EmitirLeituraMemoriaFiscal(leituraMemoriaFiscal);
        }

        private void ImpressoraLeituraMemoriaFiscalData(string dataInicio, string dataFim, string simplificado)
        {
            var retorno = SwedaDeclaracoes.ECF_LeituraMemoriaFiscalDataMFD(dataInicio, dataFim, simplificado);
            TratarRetornoDoComandoEx(retorno);
        }

        private void ImpressoraLeituraMemoriaFiscalSerialData(string dataInicio, string dataFim, string simplificado, string arquivo)
        {
            var retorno = SwedaDeclaracoes.ECF_LeituraMemoriaFiscalSerialDataMFD(dataInicio, dataFim, simplificado);
            TratarRetornoDoComandoEx(retorno);

            // RenomearArquivo receives the file named by NomeArquivo and a fixed Retorno.txt path,
            // both under CaminhoArquivos.
            var nomeArquivoDestino = Path.Combine(CaminhoArquivos, "Retorno.txt");
            var arquivoOrigem = Path.Combine(CaminhoArquivos, arquivo);
            RenomearArquivo(arquivoOrigem, nomeArquivoDestino);
        }

        /// <summary>
        /// The argument must be an EcfLeituraMemoriaFiscalCrz. It follows the same printed or
        /// serial choice and the same "C"/"S" rule as the date reading.
        /// </summary>
        public override string EmitirLeituraMemoriaFiscalCrz(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            var reducaoZLeituraMemoriaFiscal = (EcfLeituraMemoriaFiscalCrz)leituraMemoriaFiscal;

            // The counter is written with invariant digits and padded to four places, so 7 becomes
            // "0007", while 12345 stays "12345".
            var crzInicial = reducaoZLeituraMemoriaFiscal.CrzInicial.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0');
            var crzFinal = reducaoZLeituraMemoriaFiscal.CrzFinal.ToString(CultureInfo.InvariantCulture).PadLeft(4, '0');
            var simplificado = reducaoZLeituraMemoriaFiscal.Completa ? "C" : "S";

            if (reducaoZLeituraMemoriaFiscal.Impressa)
                ImpressoraLeituraMemoriaFiscalReducao(crzInicial, crzFinal, simplificado);
            else
                ImpressoraLeituraMemoriaFiscalSerialReducao(crzInicial, crzFinal, simplificado, reducaoZLeituraMemoriaFiscal.NomeArquivo);

            return EmitirLeituraMemoriaFiscal(leituraMemoriaFiscal);
        }

        /// <summary>
        /// Receives the padded reduction counters from EmitirLeituraMemoriaFiscalCrz as its range.
        /// </summary>
        private void ImpressoraLeituraMemoriaFiscalReducao(string cooInicio, string cooFinal, string simplificado)
        {
            var retorno = SwedaDeclaracoes.ECF_LeituraMemoriaFiscalReducaoMFD(cooInicio, cooFinal, simplificado);
            TratarRetornoDoComandoEx(retorno);
        }

        private void ImpressoraLeituraMemoriaFiscalSerialReducao(string cooInicio, string cooFinal, string simplificado, string arquivo)
        {
            var retorno = SwedaDeclaracoes.ECF_LeituraMemoriaFiscalSerialReducaoMFD(cooInicio, cooFinal, simplificado);
            TratarRetornoDoComandoEx(retorno);

            var nomeArquivoDestino = Path.Combine(CaminhoArquivos, "Retorno.txt");
            var arquivoOrigem = Path.Combine(CaminhoArquivos, arquivo);
            RenomearArquivo(arquivoOrigem, nomeArquivoDestino);
        }

        #region Arquivo Memoria Fita Detalhe

        /// <summary>
        /// Asks the library for its folder into a 512-character buffer. If that call throws,
        /// CaminhoArquivos is used instead. No return code is checked for this call.
        /// </summary>
        private string RetornarCaminhoDll()
        {
            var getPath = new StringBuilder(512);

            try
            {
                SwedaDeclaracoes.ECF_RetornaPath(getPath);
            }
            catch (Exception)
            {
                getPath.Append(CaminhoArquivos);
            }

            // Backslashes are replaced with the system's folder separator before the result is
            // combined into file names.
            return getPath.ToString().Replace("\\", Path.DirectorySeparatorChar.ToString());
        }

        /// <summary>
        /// The argument must be an EcfArquivoMemoriaFitaDetalheCoo. The tape is downloaded into
        /// local .MFD and .~FD files, and then ReproduzirMemoriaFiscalMFD writes the COO range in
        /// binary form to the final file. Only the .~FD file is removed on success; the result
        /// comes from the shared GerarArquivoMemoriaFitaDetalhe.
        /// </summary>
        public override string GerarArquivoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            string arquivoErro;

            var arquivoMemoriaFitaDetalheCoo = (EcfArquivoMemoriaFitaDetalheCoo)arquivoMemoriaFitaDetalhe;

            var arquivoMinuta = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivoBinario);
            var arquivoFinal = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivo);
            // COO values are padded to seven digits. For example, 123 becomes "0000123". A value
            // already longer than seven digits is left as it is.
            var cooInicial = arquivoMemoriaFitaDetalheCoo.CooInicial.ToStringLeftZero(7);
            var cooFinal = arquivoMemoriaFitaDetalheCoo.CooFinal.ToStringLeftZero(7);

            var destino = ImpressoraDownloadMFD(arquivoMinuta, arquivoFinal, out arquivoErro);

            try
            {
                ReproduzirMemoriaFiscalMFD(destino, arquivoFinal, cooInicial, cooFinal, FormaGravacaoArquivoMemoriaFitaBascula.Binario);
            }
            catch (Exception)
            {
                // On failure, the .~FD file, the local .MFD file, the draft path and the final
                // file are each deleted if present before the exception is rethrown.
                if (System.IO.File.Exists(arquivoErro))
                    ExcluirArquivo(arquivoErro);
                if (System.IO.File.Exists(destino))
                    ExcluirArquivo(destino);
                if (System.IO.File.Exists(arquivoMinuta))
                    ExcluirArquivo(arquivoMinuta);
                if (System.IO.File.Exists(arquivoFinal))
                    ExcluirArquivo(arquivoFinal);
                throw;
            }

            if (System.IO.File.Exists(arquivoErro))
                ExcluirArquivo(arquivoErro);

            return GerarArquivoMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        /// <summary>
        /// Checks that the printer is on, then requests the download with "0", the optional dates
        /// (empty by default) and the user number padded to two digits. The out value is the local
        /// .~FD path and the return value is the local .MFD path, whether or not those files were
        /// moved.
        /// </summary>
        private string ImpressoraDownloadMFD(string nomeArquivoMinuta, string nomeArquivoDownload, out string nomeArquivoErro, string dataInicial = "", string dataFinal = "")
        {
            VerificarEcfLigado();

            var retorno = SwedaDeclaracoes.ECF_DownloadMFD(nomeArquivoDownload, "0", dataInicial, dataFinal, NumeroUsuario.ToStringLeftZero(2));
            TratarRetornoDoComandoEx(retorno);

            // Any file already at the download path is deleted right after the download command.
            if (System.IO.File.Exists(nomeArquivoDownload))
                ExcluirArquivo(nomeArquivoDownload);

            // The library writes the tape files named after NumeroSerieMemoriaMfd in its own
            // folder, so RetornarCaminhoDll is asked for that folder for each of the two names.
            var nomeBinario = Path.Combine(RetornarCaminhoDll(), string.Concat(NumeroSerieMemoriaMfd, ".MFD"));
            var nomeTemporario = Path.Combine(RetornarCaminhoDll(), string.Concat(NumeroSerieMemoriaMfd, ".~FD"));

            // Local copies take the draft file's base name. For example, a draft "fita.bin" yields
            // "fita.MFD" and "fita.~FD" under CaminhoArquivos.
            var nomeBase = Path.GetFileNameWithoutExtension(nomeArquivoMinuta);
            var nomeArquivoMFDLocal = Path.Combine(CaminhoArquivos, string.Concat(nomeBase, ".MFD"));
            var nomeArquivoTemporarioLocal = Path.Combine(CaminhoArquivos, string.Concat(nomeBase, ".~FD"));

            if (System.IO.File.Exists(nomeBinario))
                RenomearArquivo(nomeBinario, nomeArquivoMFDLocal);

            if (System.IO.File.Exists(nomeTemporario))
                RenomearArquivo(nomeTemporario, nomeArquivoTemporarioLocal);

            nomeArquivoErro = nomeArquivoTemporarioLocal;

            return nomeArquivoMFDLocal;
        }

        /// <summary>
        /// The recording mode is passed as its integer value in text. If a check raises, the source
        /// tape file and the destination are deleted when present, and the exception is rethrown to
        /// the caller, which does its own deletion as well.
        /// </summary>
        private void ReproduzirMemoriaFiscalMFD(string nomeArquivoMemoriaFita, string nomeArquivoDestino, string parametroInicial, string parametroFinal, FormaGravacaoArquivoMemoriaFitaBascula formaGravacao)
        {
            try
            {
                var retorno = SwedaDeclaracoes.ECF_ReproduzirMemoriaFiscalMFD(((int)formaGravacao).ToString(), parametroInicial, parametroFinal, nomeArquivoDestino, nomeArquivoMemoriaFita);

                TratarRetornoDoComandoEx(retorno);
                TratarRetornoDoComandoEx(retorno);
            }
            catch (Exception)
            {
                if (System.IO.File.Exists(nomeArquivoMemoriaFita))
                    ExcluirArquivo(nomeArquivoMemoriaFita);
                if (System.IO.File.Exists(nomeArquivoDestino))
                    ExcluirArquivo(nomeArquivoDestino);
                throw;
            }
        }

        /// <summary>
        /// Same flow as the COO variant, but the range is the initial and final dates in
        /// day-month-year form, and the argument must be an EcfArquivoMemoriaFitaDetalheData.
        /// </summary>
        public override string GerarArquivoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            string arquivoErro;

            var arquivoMemoriaFitaDetalheData = (EcfArquivoMemoriaFitaDetalheData)arquivoMemoriaFitaDetalhe;

            var arquivoMinuta = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivoBinario);
            var arquivoFinal = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivo);

            var dataInicialFormatada = arquivoMemoriaFitaDetalheData.DataInicial.FormatarData(FormatoData.DiaMesAno);
            var dataFinalFormatada = arquivoMemoriaFitaDetalheData.DataFinal.FormatarData(FormatoData.DiaMesAno);

            var destino = ImpressoraDownloadMFD(arquivoMinuta, arquivoFinal, out arquivoErro);

            try
            {
                ReproduzirMemoriaFiscalMFD(destino, arquivoFinal, dataInicialFormatada, dataFinalFormatada, FormaGravacaoArquivoMemoriaFitaBascula.Binario);
            }
            catch (Exception)
            {
                if (System.IO.File.Exists(arquivoErro))
                    ExcluirArquivo(arquivoErro);
                if (System.IO.File.Exists(destino))
                    ExcluirArquivo(destino);
                if (System.IO.File.Exists(arquivoMinuta))
                    ExcluirArquivo(arquivoMinuta);
                if (System.IO.File.Exists(arquivoFinal))
                    ExcluirArquivo(arquivoFinal);
                throw;
            }

            if (System.IO.File.Exists(arquivoErro))
                ExcluirArquivo(arquivoErro);

            return GerarArquivoMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        /// <summary>
        /// Only downloads the tape for the date range and does not call ReproduzirMemoriaFiscalMFD.
        /// The download and draft paths are the same here, and the returned local .MFD path is not
        /// used. There is no cleanup on failure; only the .~FD file is removed after success.
        /// </summary>
        public override string GerarArquivoBinarioMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            var arquivoMemoriaFitaDetalheBinarioData = (EcfArquivoBinarioMemoriaFitaDetalheData)arquivoMemoriaFitaDetalhe;
            var arquivoMinuta = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivoBinario);
            var arquivoDownload = arquivoMinuta;
            var dataInicioFormatada = arquivoMemoriaFitaDetalheBinarioData.DataInicial.FormatarData(FormatoData.DiaMesAno);
            var dataFimFormatada = arquivoMemoriaFitaDetalheBinarioData.DataFinal.FormatarData(FormatoData.DiaMesAno);

            string arquivoErro;

            ImpressoraDownloadMFD(arquivoMinuta, arquivoDownload, out arquivoErro, dataInicioFormatada, dataFimFormatada);

            if (System.IO.File.Exists(arquivoErro))
                ExcluirArquivo(arquivoErro);

            return GerarArquivoBinarioMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        /// <summary>
        /// The argument must be an EcfArquivoMemoriaFiscalCrz. The source file and .~FD path come
        /// from TratarArquivoMemoriaFiscal, and the reduction range is written in binary form to
        /// the final file.
        /// </summary>
        public override string GerarArquivoMemoriaFiscalCrz(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            var arquivoMemoriaFiscalCrz = (EcfArquivoMemoriaFiscalCrz)arquivoMemoriaFiscal;

            var arquivoMinuta = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscalCrz.NomeArquivoBinario);
            var arquivoFinal = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscalCrz.NomeArquivo);
            // Reduction counters are padded to four digits, the same as the printed reading.
            var crzInicial = arquivoMemoriaFiscalCrz.CrzInicial.ToStringLeftZero(4);
            var crzFinal = arquivoMemoriaFiscalCrz.CrzFinal.ToStringLeftZero(4);

            string arquivoErro, retornoDownload;

            retornoDownload = TratarArquivoMemoriaFiscal(arquivoMinuta, out arquivoErro);

            try
            {
                ReproduzirMemoriaFiscalMFD(retornoDownload, arquivoFinal, crzInicial, crzFinal, FormaGravacaoArquivoMemoriaFitaBascula.Binario);
            }
            catch (Exception)
            {
                if (System.IO.File.Exists(arquivoErro))
                    ExcluirArquivo(arquivoErro);
                if (System.IO.File.Exists(retornoDownload))
                    ExcluirArquivo(retornoDownload);
                if (System.IO.File.Exists(arquivoMinuta))
                    ExcluirArquivo(arquivoMinuta);
                if (System.IO.File.Exists(arquivoFinal))
                    ExcluirArquivo(arquivoFinal);
                throw;
            }

            // After a successful write, RenomearArquivo receives the draft path and the path
            // returned by TratarArquivoMemoriaFiscal, and then the .~FD file is removed.
            RenomearArquivo(arquivoMinuta, retornoDownload);

            if (System.IO.File.Exists(arquivoErro))
                ExcluirArquivo(arquivoErro);

            // The result comes from the shared GerarArquivoMemoriaFiscal.
            return GerarArquivoMemoriaFiscal(arquivoMemoriaFiscal);
        }

        #endregion
    }
}
