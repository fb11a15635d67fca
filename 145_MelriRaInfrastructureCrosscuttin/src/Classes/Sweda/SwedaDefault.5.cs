/*
 * Drives a fiscal printer through the library calls in SwedaDeclaracoes to produce memory files
 * and to print managerial reports and cash movements. The fiscal-memory and total-memory methods
 * share one path. TratarArquivoMemoriaFiscal downloads the memory and brings the resulting .MF
 * files into CaminhoArquivos. ReproduzirMemoriaFiscalMFD then turns that download into the
 * destination file for a date or COO range, and an inherited base method finishes the output. The
 * detail-tape mirror methods instead call ECF_DownloadMFD directly and then clear the library's
 * working files from the DLL folder. The report and cash methods map straight onto library calls,
 * and every return code goes through TratarRetornoDoComando.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
    using File = System.IO.File;
    public partial class SwedaDefault : EcfDefault
    {
        /// <summary>
        /// Downloads the fiscal memory and moves the resulting .MF and .~MF files into
        /// CaminhoArquivos. Returns the .MF path and gives the .~MF path through caminhoMFTemp.
        /// Either path may not exist if the download did not produce that file, so callers check
        /// File.Exists before using it.
        /// </summary>
        /// <summary>
        /// What the library adds to a memory file's name before its extension: nothing.
        /// </summary>
        private const string SufixoArquivoMemoria = "";

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string TratarArquivoMemoriaFiscal(string nomeArquivo, out string caminhoMFTemp)
        {
            // nomeArquivo is the full path built by each caller from NomeArquivoBinario inside
            // CaminhoArquivos. The download is given that path, while the .MF files it leaves are
            // looked for in the DLL folder below.
            var retorno = SwedaDeclaracoes.ECF_DownloadMF(nomeArquivo);

            TratarRetornoDoComando(retorno);

            // Example: a nomeArquivo ending in MF01.bin gives MF01.txt here, and MF01.MF and
            // MF01.~MF as destinations below, all in CaminhoArquivos. The extension of the
            // requested name is dropped in every case.
            var caminhoArquivoErro = Path.Combine(CaminhoArquivos, Path.GetFileNameWithoutExtension(nomeArquivo) + ".txt");

            if (File.Exists(caminhoArquivoErro))
            {
                File.Delete(caminhoArquivoErro);
            }

            // The download leaves its output in the DLL folder named after the memory's serial
            // number, as the detail-tape download does; it is moved
            // next to the requested file so later steps find it in CaminhoArquivos. File.Move
            // throws if the destination already exists, so a leftover file from an earlier run
            // makes this step fail.
            var caminhoOrigem = Path.Combine(RetornarCaminhoDll(), NumeroSerieMemoriaMfd + SufixoArquivoMemoria + ".MF");

            // With SufixoArquivoMemoria empty, the source names are just the serial number
            // followed by .MF or .~MF.
            var caminhoOrigemTemp = Path.Combine(RetornarCaminhoDll(), NumeroSerieMemoriaMfd + SufixoArquivoMemoria + ".~MF");

            var nomeArquivoSemExtensao = Path.GetFileNameWithoutExtension(nomeArquivo);

            var caminhoDestino = Path.Combine(CaminhoArquivos, nomeArquivoSemExtensao + SufixoArquivoMemoria + ".MF");

            var caminhoTemp = Path.Combine(CaminhoArquivos, nomeArquivoSemExtensao + SufixoArquivoMemoria + ".~MF");

            // Each move is guarded on its own, so one file can arrive without the other. The
            // returned paths are built whether or not anything was moved.
            if (File.Exists(caminhoOrigem))
            {
                File.Move(caminhoOrigem, caminhoDestino);
            }

            if (File.Exists(caminhoOrigemTemp))
            {
                File.Move(caminhoOrigemTemp, caminhoTemp);
            }

            // The out parameter is assigned on every normal return, even when no .~MF file
            // existed.
            caminhoMFTemp = caminhoTemp;
            return caminhoDestino;
        }

        /// <summary>
        /// Gera o Arquivo de Memoria Fiscal Data
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaFiscalData(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            // The direct cast throws InvalidCastException when another IEcfArquivoMemoria
            // implementation is passed, before anything is downloaded.
            var arquivoMemoriaFiscalData = (EcfArquivoMemoriaFiscalData)arquivoMemoriaFiscal;            

            // Path.Combine returns its second argument unchanged when that argument is rooted, so
            // an absolute NomeArquivoBinario or NomeArquivo bypasses CaminhoArquivos.
            var nomeArquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscalData.NomeArquivoBinario);

            var caminhoDestino = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscalData.NomeArquivo);

            // Both ends of the range use the AaaaMmDd format and go to ReproduzirMemoriaFiscalMFD
            // as its start and end arguments.
            var data_inicial = arquivoMemoriaFiscalData.DataInicial
                .FormatarData(FormatoData.AaaaMmDd);

            var data_final = arquivoMemoriaFiscalData.DataFinal
                .FormatarData(FormatoData.AaaaMmDd);

            string caminhoMFTemp;

            var caminhoMF = TratarArquivoMemoriaFiscal(nomeArquivo, out caminhoMFTemp);

            try
            {
                ReproduzirMemoriaFiscalMFD(caminhoMF,
                    caminhoDestino,
                    data_inicial,
                    data_final,
                    FormaGravacaoArquivoMemoriaFitaBascula.Binario);
            }
            catch
            {
                //se der erro, exclui os arquivos gerados.
                if (File.Exists(caminhoMFTemp)) File.Delete(caminhoMFTemp);
                if (File.Exists(caminhoMF)) File.Delete(caminhoMF);
                if (File.Exists(nomeArquivo)) File.Delete(nomeArquivo);
                if (File.Exists(caminhoDestino)) File.Delete(caminhoDestino);
                // The bare throw passes the original exception and its stack trace to the caller
                // after the files are removed.
                throw;
            }

            // This is reached only when reproduction succeeded. Unlike the total-memory methods,
            // this path hands nomeArquivo and caminhoMF to RenomearArquivo instead of deleting
            // them, removes only the .~MF copy, and leaves the .MFD and .~FD files in the DLL
            // folder alone.
            RenomearArquivo(nomeArquivo, caminhoMF);

            if (File.Exists(caminhoMFTemp))
            {
                File.Delete(caminhoMFTemp);
            }

            // Finishing is left to the inherited GerarArquivoMemoriaFiscal with the same argument,
            // and its result is what this method returns.
            return GerarArquivoMemoriaFiscal(arquivoMemoriaFiscal);
        }

        /// <summary>
        /// Gera o Arquivo de Memoria Total Coo
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaTotalCoo(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            var arquivoMemoriaTotalCoo = (EcfArquivoMemoriaTotalCoo)arquivoMemoriaTotal;

            var nomeArquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaTotalCoo.NomeArquivoBinario);

            var caminhoDestino = Path.Combine(CaminhoArquivos, arquivoMemoriaTotalCoo.NomeArquivo);

            // COO bounds use width 7 here, one more than the detail-tape download by COO below,
            // which uses 6.
            var coo_inicial = arquivoMemoriaTotalCoo.CooInicial.ToStringLeftZero(7);

            var coo_final = arquivoMemoriaTotalCoo.CooFinal.ToStringLeftZero(7);

            string caminhoMFTemp;

            var caminhoMF = TratarArquivoMemoriaFiscal(nomeArquivo, out caminhoMFTemp);

            try
            {
                ReproduzirMemoriaFiscalMFD(caminhoMF,
                    caminhoDestino,
                    coo_inicial,
                    coo_final,
                    FormaGravacaoArquivoMemoriaFitaBascula.Binario);

                // The cleanup of the DLL folder's .MFD and .~FD files and of the intermediate
                // files in CaminhoArquivos sits inside the try. So a failing delete also runs the
                // catch, which then removes the destination file as well and rethrows.
                var nomeArquivoMfd = Path.Combine(RetornarCaminhoDll(), NumeroSerieMemoriaMfd + ".MFD");

                var nomeArquivoFrDD = Path.Combine(RetornarCaminhoDll(), NumeroSerieMemoriaMfd + ".~FD");

                if (File.Exists(nomeArquivoMfd)) File.Delete(nomeArquivoMfd);
                if (File.Exists(nomeArquivoFrDD)) File.Delete(nomeArquivoFrDD);
                if (File.Exists(nomeArquivo)) File.Delete(nomeArquivo);
                if (File.Exists(caminhoMF)) File.Delete(caminhoMF);
                if (File.Exists(caminhoMFTemp)) File.Delete(caminhoMFTemp);
            }
            catch
            {
                //se der erro, exclui os arquivos gerados.
                if (File.Exists(caminhoMFTemp)) File.Delete(caminhoMFTemp);
                if (File.Exists(caminhoMF)) File.Delete(caminhoMF);
                if (File.Exists(nomeArquivo)) File.Delete(nomeArquivo);
                if (File.Exists(caminhoDestino)) File.Delete(caminhoDestino);
                throw;
            }

            // Of this run's files, only caminhoDestino is left when GerarArquivoMemoriaTotal is
            // called.
            return GerarArquivoMemoriaTotal(arquivoMemoriaTotal);
        }

        /// <summary>
        /// Gera o Arquivo de Memoria Total Data
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaTotalData(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            var arquivoMemoriaTotalData = (EcfArquivoMemoriaTotalData)arquivoMemoriaTotal;

            var nomeArquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaTotalData.NomeArquivoBinario);

            var caminhoDestino = Path.Combine(CaminhoArquivos, arquivoMemoriaTotalData.NomeArquivo);

            // The flow matches GerarArquivoMemoriaTotalCoo; only the range passed to
            // ReproduzirMemoriaFiscalMFD differs, given here as AaaaMmDd dates.
            var data_inicial = arquivoMemoriaTotalData.DataInicial
                .FormatarData(FormatoData.AaaaMmDd);

            var data_final = arquivoMemoriaTotalData.DataFinal
                .FormatarData(FormatoData.AaaaMmDd);

            string caminhoMFTemp;

            var caminhoMF = TratarArquivoMemoriaFiscal(nomeArquivo, out caminhoMFTemp);

            try
            {
                ReproduzirMemoriaFiscalMFD(caminhoMF,
                    caminhoDestino,
                    data_inicial,
                    data_final,
                    FormaGravacaoArquivoMemoriaFitaBascula.Binario);

                // This is the same cleanup as in GerarArquivoMemoriaTotalCoo, so changes to these
                // file names must be made in both places.
                var nomeArquivoMfd = Path.Combine(RetornarCaminhoDll(), NumeroSerieMemoriaMfd + ".MFD");

                var nomeArquivoFrDD = Path.Combine(RetornarCaminhoDll(), NumeroSerieMemoriaMfd + ".~FD");

                if (File.Exists(nomeArquivoMfd)) File.Delete(nomeArquivoMfd);
                if (File.Exists(nomeArquivoFrDD)) File.Delete(nomeArquivoFrDD);
                if (File.Exists(nomeArquivo)) File.Delete(nomeArquivo);
                if (File.Exists(caminhoMF)) File.Delete(caminhoMF);
                if (File.Exists(caminhoMFTemp)) File.Delete(caminhoMFTemp);
            }
            catch
            {
                //se der erro, exclui os arquivos gerados.
                if (File.Exists(caminhoMFTemp)) File.Delete(caminhoMFTemp);
                if (File.Exists(caminhoMF)) File.Delete(caminhoMF);
                if (File.Exists(nomeArquivo)) File.Delete(nomeArquivo);
                if (File.Exists(caminhoDestino)) File.Delete(caminhoDestino);
                throw;
            }

            return GerarArquivoMemoriaTotal(arquivoMemoriaTotal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoEspelhoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoEspelhoMemoriaFiscal)
        {
            // Checks that the printer answers before starting the long download.
            VerificarEcfLigado();

            var arquivoEspelhoMemoriaFitaDetalheCoo = (EcfArquivoEspelhoMemoriaFitaDetalheCoo)arquivoEspelhoMemoriaFiscal;

            // Here NomeArquivo itself is the download target; no separate binary file or
            // reproduction step is used.
            var nomeArquivo = Path.Combine(CaminhoArquivos, arquivoEspelhoMemoriaFitaDetalheCoo.NomeArquivo);

            var coo_inicial = arquivoEspelhoMemoriaFitaDetalheCoo.CooInicial.ToStringLeftZero(6);

            var coo_final = arquivoEspelhoMemoriaFitaDetalheCoo.CooFinal.ToStringLeftZero(6);

            // The second argument is paired with the range kind: "2" with the COO bounds here, "1"
            // with dates in the date variant. NumeroUsuario is passed with width 2.
            var retorno = SwedaDeclaracoes.ECF_DownloadMFD(
                    nomeArquivo,
                    "2",
                    coo_inicial,
                    coo_final,
                    NumeroUsuario.ToStringLeftZero(2)
                );

            TratarRetornoDoComando(retorno);

            // These working files sit in the DLL folder under the memory serial number. They are
            // removed only after the return code has been handled, and a missing one is skipped.
            var nomeArquivoMfd = Path.Combine(RetornarCaminhoDll(), NumeroSerieMemoriaMfd + ".MFD");

            var nomeArquivoFrDD = Path.Combine(RetornarCaminhoDll(), NumeroSerieMemoriaMfd + ".~FD");

            if (File.Exists(nomeArquivoMfd))
            {
                File.Delete(nomeArquivoMfd);
            }

            if (File.Exists(nomeArquivoFrDD))
            {
                File.Delete(nomeArquivoFrDD);
            }

            return GerarArquivoEspelhoMemoriaFitaDetalhe(arquivoEspelhoMemoriaFiscal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoEspelhoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoEspelhoMemoriaFiscal)
        {
            // Both detail-tape variants check the printer first, whereas the fiscal and total
            // memory methods do not.
            VerificarEcfLigado();

            var arquivoEspelhoMemoriaFitaDetalheData = (EcfArquivoEspelhoMemoriaFitaDetalheData)arquivoEspelhoMemoriaFiscal;

            var nomeArquivo = Path.Combine(CaminhoArquivos, arquivoEspelhoMemoriaFitaDetalheData.NomeArquivo);

            var data_inicial = arquivoEspelhoMemoriaFitaDetalheData.DataInicial.FormatarData(FormatoData.AaaaMmDd);

            var data_final = arquivoEspelhoMemoriaFitaDetalheData.DataFinal.FormatarData(FormatoData.AaaaMmDd);

            // "1" marks a date range here, against "2" for the COO range in
            // GerarArquivoEspelhoMemoriaFitaDetalheCoo.
            var retorno = SwedaDeclaracoes.ECF_DownloadMFD(
                nomeArquivo,
                "1",
                data_inicial,
                data_final,
                NumeroUsuario.ToStringLeftZero(2)
            );

            TratarRetornoDoComando(retorno);

            var nomeArquivoMfd = Path.Combine(RetornarCaminhoDll(), NumeroSerieMemoriaMfd + ".MFD");

            var nomeArquivoFrDD = Path.Combine(RetornarCaminhoDll(), NumeroSerieMemoriaMfd + ".~FD");

            if (File.Exists(nomeArquivoMfd))
            {
                File.Delete(nomeArquivoMfd);
            }

            if (File.Exists(nomeArquivoFrDD))
            {
                File.Delete(nomeArquivoFrDD);
            }

            return GerarArquivoEspelhoMemoriaFitaDetalhe(arquivoEspelhoMemoriaFiscal);
        }

        /// <summary>
        /// Abre Relatorio Gerencial
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirRelatorioGerencial(int id)
        {
            // FirstOrDefault picks the first report with a matching Id, so duplicate Ids resolve
            // to the earliest one. No match, including an empty list, gives null.
            var relatorioGerencial = RelatoriosGerenciais.FirstOrDefault(x => x.Id == id);

            int resultado;

            if (relatorioGerencial == null)
            {
                string para_onde_ir = null;

                // With no matching report, the library is called with a null description rather
                // than the method failing here.
                resultado = SwedaDeclaracoes.ECF_AbreRelatorioGerencialMFD(para_onde_ir);
            }
            else
            {
                string para_onde_ir = relatorioGerencial.Descricao;

                resultado = SwedaDeclaracoes.ECF_AbreRelatorioGerencialMFD(para_onde_ir);
            }

            TratarRetornoDoComando(resultado);
        }

        /// <summary>
        /// Fechar Relatorio Gerencial
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FecharRelatorioGerencial()
        {
            var resultado = SwedaDeclaracoes.ECF_FechaRelatorioGerencial();

            TratarRetornoDoComando(resultado);
        }

        /// <summary>
        /// Imprimi Texto Nao Fiscal
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ImprimirRelatorioGerencial(IList<string> linhas)
        {
            // Each line is one library call, with its return code handled before the next line. An
            // empty list prints nothing, and a null list throws NullReferenceException from the
            // foreach.
            foreach (var linha in linhas)
            {
                var resultado = SwedaDeclaracoes.ECF_RelatorioGerencial(linha);

                TratarRetornoDoComando(resultado);
            }
        }

        /// <summary>
        /// Avança Linhas Relatorio Gerencial
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AvancarLinhasRelatorioGerencial(int numeroLinhas)
        {
            // Each advance sends a null line. Zero or negative numeroLinhas makes no call.
            for (int i = 0; i < numeroLinhas; i++)
            {
                var resultado = SwedaDeclaracoes.ECF_RelatorioGerencial(null);

                TratarRetornoDoComando(resultado);
            }
        }

        /// <summary>
        /// Emite Sangria
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EmitirSangria(decimal valor)
        {
            // The amount is formatted with arguments 2 and 14, whereas EmitirSuprimento uses 2 and
            // 15.
            var resultado = SwedaDeclaracoes.ECF_Sangria(valor.FormatarCampoValor(2, 14, false));

            TratarRetornoDoComando(resultado);
        }

        /// <summary>
        /// Emite Suprimento
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EmitirSuprimento(decimal valor)
        {
            // Unlike ECF_Sangria, this call also takes a second argument, passed here as an empty
            // string.
            var resultado = SwedaDeclaracoes.ECF_Suprimento(valor.FormatarCampoValor(2, 15, false), string.Empty);

            TratarRetornoDoComando(resultado);
        }
    }
}
