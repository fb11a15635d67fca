/*
 * Implements fiscal memory readings and memory export files for an Elgin fiscal printer by calling
 * native functions in ElginDeclaracoes. A reading formats the range bounds, picks "c" or "s" from
 * Completa, then prints it or sends it over serial and renames the resulting print file in
 * CaminhoArquivos to the requested name. A fiscal or total memory export first reads the printer
 * memories into a binary file, then converts that file with the Ato 17 generator; mirror exports
 * instead download the MFD and then format it. Every native return code is passed to
 * TratarRetornoDoComando, and the user number used by several calls is refreshed with
 * CarregarNumeroUsuario just before it is read. Each public method finishes by handing its
 * original argument to the matching EmitirLeituraMemoriaFiscal or GerarArquivo* method.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Elgin
{
    using System.Globalization;
    using System.IO;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using TipoDownloadMfd = MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech.BematechDefault.TipoDownloadMfd;
    using Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    public partial class ElginDefault : EcfDefault
    {
        /// <summary>
        /// Emiti leitura memoria fiscal formato data (LMFD).
        /// </summary>
        public override string EmitirLeituraMemoriaFiscalData(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            // A direct cast, so passing any other IEcfLeituraMemoriaFiscal implementation throws
            // InvalidCastException before anything is sent to the printer.
            var leituraMemoriaData = (EcfLeituraMemoriaFiscalData)leituraMemoriaFiscal;

            // Readings by date use the AaMmDd format, while the export methods below use ddmmaa,
            // so the two formats must not be swapped between these paths.
            var reducaoInicial = leituraMemoriaData.DataInicial.FormatarData(FormatoData.AaMmDd);
            var reducaoFinal = leituraMemoriaData.DataFinal.FormatarData(FormatoData.AaMmDd);

            string tipo;
            // Completa selects the reading type sent to the library: "c" when true, "s" when
            // false; the same mapping is repeated in the CRZ reading.
            if (leituraMemoriaData.Completa)
            {
                tipo = @"c";
            }
            else
            {
                tipo = @"s";
            }

            // When Impressa is true the reading is printed on the printer. Otherwise it is sent
            // over serial and saved under NomeArquivo in CaminhoArquivos.
            if (leituraMemoriaData.Impressa)
            {
                LeituraMemoriaFiscalData(reducaoInicial, reducaoFinal, tipo);
            }
            else
            {
                LeituraMemoriaFiscalSerialData(reducaoInicial, reducaoFinal, tipo, leituraMemoriaData.NomeArquivo);
            }

            // The printer command has already run here; the method then delegates to
            // EmitirLeituraMemoriaFiscal with the original argument and returns its result.
            return EmitirLeituraMemoriaFiscal(leituraMemoriaFiscal);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LeituraMemoriaFiscalData(string dataInicial, string dataFinal, string tipo)
        {
            // Prints the date-range reading and lets TratarRetornoDoComando handle the native
            // return code.
            var retorno = ElginDeclaracoes.Elgin_LeituraMemoriaFiscalData(dataInicial, dataFinal, tipo);
            TratarRetornoDoComando(retorno);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LeituraMemoriaFiscalSerialData(string dataInicial, string dataFinal, string tipo, string arquivo)
        {
            // The serial variant takes no file name; the output is picked up afterwards from
            // IMPRESSAO.TXT in CaminhoArquivos.
            var retorno = ElginDeclaracoes.Elgin_LeituraMemoriaFiscalSerialData(dataInicial, dataFinal, tipo);
            TratarRetornoDoComando(retorno);

            var arquivoImpressao = Path.Combine(CaminhoArquivos, @"IMPRESSAO.TXT");
            var arquivoDestino = Path.Combine(CaminhoArquivos, arquivo);
            // RenomearArquivo takes the destination first and the source second, so the print file
            // ends up under the caller's NomeArquivo.
            RenomearArquivo(arquivoDestino, arquivoImpressao);
        }

        /// <summary>
        /// Emiti leitura memoria fiscal formato CRZ/CRZ.
        /// </summary>
        public override string EmitirLeituraMemoriaFiscalCrz(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            // Same cast rule as the date reading: any type other than EcfLeituraMemoriaFiscalCrz
            // throws InvalidCastException.
            var leituraMemoriaCrz = (EcfLeituraMemoriaFiscalCrz)leituraMemoriaFiscal;

            // Reduction numbers are sent with four digits, zero-padded on the left.
            var reducaoInicial = leituraMemoriaCrz.CrzInicial.ToStringLeftZero(4);
            var reducaoFinal = leituraMemoriaCrz.CrzFinal.ToStringLeftZero(4);

            string tipo;
            if (leituraMemoriaCrz.Completa)
            {
                tipo = @"c";
            }
            else
            {
                tipo = @"s";
            }

            // Same choice as in the date reading: Impressa prints the reading, otherwise it goes
            // over serial and is saved under NomeArquivo.
            if (leituraMemoriaCrz.Impressa)
            {
                LeituraMemoriaFiscalReducao(reducaoInicial, reducaoFinal, tipo);
            }
            else
            {
                LeituraMemoriaFiscalSerialReducao(reducaoInicial, reducaoFinal, tipo, leituraMemoriaCrz.NomeArquivo);
            }

            return EmitirLeituraMemoriaFiscal(leituraMemoriaFiscal);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LeituraMemoriaFiscalReducao(string reducaoInicial, string reducaoFinal, string tipo)
        {
            // Prints the reading for the CRZ range and lets TratarRetornoDoComando handle the
            // native return code.
            var retorno = ElginDeclaracoes.Elgin_LeituraMemoriaFiscalReducao(reducaoInicial, reducaoFinal, tipo);
            TratarRetornoDoComando(retorno);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LeituraMemoriaFiscalSerialReducao(string reducaoInicial, string reducaoFinal, string tipo, string arquivo)
        {
            // Serial CRZ reading; as in the date variant, the output is taken from the print file
            // and renamed afterwards.
            var retorno = ElginDeclaracoes.Elgin_LeituraMemoriaFiscalSerialReducao(reducaoInicial, reducaoFinal, tipo);
            TratarRetornoDoComando(retorno);

            // The print file name here is written with a lowercase extension, unlike the date
            // variant; the rename looks for exactly this path.
            var arquivoImpressao = Path.Combine(CaminhoArquivos, @"IMPRESSAO.txt");
            var arquivoDestino = Path.Combine(CaminhoArquivos, arquivo);
            RenomearArquivo(arquivoDestino, arquivoImpressao);
        }

        /// <summary>
        /// Gera o arquivo de resposta da memória fiscal no formato binário COO/COO
        /// </summary>
        /// <returns>O nome do arquivo de resposta da memória fiscal</returns>
        public override string GerarArquivoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            string arquivoRespostaBinario, arquivo;
            // Both paths are placed in CaminhoArquivos: the binary dump goes to NomeArquivoBinario
            // and the converted result to NomeArquivo.
            var arquivoMemoria = (EcfArquivoMemoriaFitaDetalheCoo)arquivoMemoriaFitaDetalhe;
            arquivoRespostaBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivoBinario);
            arquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivo);
            // COO bounds are sent with six digits, zero-padded on the left, so COO 345 becomes
            // "000345".
            var parametroInicial = arquivoMemoria.CooInicial.ToStringLeftZero(6);
            var parametroFinal = arquivoMemoria.CooFinal.ToStringLeftZero(6);

            // The binary memory dump has to exist before the Ato 17 conversion, which reads it as
            // its source file.
            LerMemoriasBinario(arquivoRespostaBinario);
            // 'C' is passed for COO or CRZ ranges and 'M' for date ranges; "MFD" selects the
            // detail-tape memory. The binary file is left in place here, while the total and
            // mirror exports delete theirs.
            GerarArquivoAto17Binario(arquivoRespostaBinario, arquivo, parametroInicial, parametroFinal, 'C', @"MFD");

            return GerarArquivoMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LerMemoriasBinario(string arquivoRespostaBinario)
        {
            // Dumps the printer memories to the given file, passing NumeroFabricacao and a fixed
            // true flag, and checks the return code.
            var retorno = ElginDeclaracoes.Elgin_LeMemoriasBinario(arquivoRespostaBinario, NumeroFabricacao, true);
            TratarRetornoDoComando(retorno);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void GerarArquivoAto17Binario(string arquivoOrigem, string arquivoDestino, string parametroInicial, string parametroFinal, char tipoParametro, string tipoLeitura)
        {
            // NumeroUsuario is read right after CarregarNumeroUsuario, so this call has to come first
            // for the value to be loaded for this export.
            CarregarNumeroUsuario();
            // The user number is sent as its ToString text along with the range, the range kind
            // and the memory kind.
            var retorno = ElginDeclaracoes.Elgin_GeraArquivoATO17Binario(arquivoOrigem, arquivoDestino, parametroInicial, parametroFinal, tipoParametro, NumeroUsuario.ToString(), tipoLeitura);
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Gera o arquivo de resposta da memória fiscal no formato binário Data/Data
        /// </summary>
        /// <returns>O nome do arquivo de resposta da memória fiscal</returns>
        public override string GerarArquivoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            string arquivoRespostaBinario, arquivo;
            var arquivoMemoria = (EcfArquivoMemoriaFitaDetalheData)arquivoMemoriaFitaDetalhe;
            arquivoRespostaBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivoBinario);
            arquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivo);
            // Date-range exports format both dates as ddmmaa before passing them on.
            var dataInicial = arquivoMemoria.DataInicial.FormatarData(FormatoData.ddmmaa);
            var dataFinal = arquivoMemoria.DataFinal.FormatarData(FormatoData.ddmmaa);

            LerMemoriasBinario(arquivoRespostaBinario);
            // 'M' marks the bounds as dates; "MFD" again selects the detail-tape memory.
            GerarArquivoAto17Binario(arquivoRespostaBinario, arquivo, dataInicial, dataFinal, 'M', @"MFD");

            return GerarArquivoMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        /// <summary>
        /// Gera o arquivo de resposta da memória fiscal no formato binário CRZ/CRZ
        /// </summary>
        /// <returns>O nome do arquivo de resposta da memória fiscal</returns>
        public override string GerarArquivoMemoriaFiscalCrz(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            string arquivoRespostaBinario, arquivo;
            var arquivoMemoria = (EcfArquivoMemoriaFiscalCrz)arquivoMemoriaFiscal;
            arquivoRespostaBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivoBinario);
            arquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivo);
            // CRZ bounds use four digits, so CRZ 12 becomes "0012", while COO bounds use six.
            var reducaoInicial = arquivoMemoria.CrzInicial.ToStringLeftZero(4);
            var reducaoFinal = arquivoMemoria.CrzFinal.ToStringLeftZero(4);

            LerMemoriasBinario(arquivoRespostaBinario);
            // CRZ ranges share the 'C' range kind with COO ranges; "MF" selects the fiscal memory
            // instead of the detail tape.
            GerarArquivoAto17Binario(arquivoRespostaBinario, arquivo, reducaoInicial, reducaoFinal, 'C', @"MF");

            return GerarArquivoMemoriaFiscal(arquivoMemoriaFiscal);
        }

        /// <summary>
        /// Gera o arquivo de resposta da memória fiscal no formato binário Data/Data
        /// </summary>
        /// <returns>O nome do arquivo de resposta da memória fiscal</returns>
        public override string GerarArquivoMemoriaFiscalData(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            string arquivoRespostaBinario, arquivo;
            var arquivoMemoria = (EcfArquivoMemoriaFiscalData)arquivoMemoriaFiscal;
            arquivoRespostaBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivoBinario);
            arquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivo);
            var dataInicial = arquivoMemoria.DataInicial.FormatarData(FormatoData.ddmmaa);
            var dataFinal = arquivoMemoria.DataFinal.FormatarData(FormatoData.ddmmaa);

            LerMemoriasBinario(arquivoRespostaBinario);
            // 'M' with "MF" exports the fiscal memory for a date range.
            GerarArquivoAto17Binario(arquivoRespostaBinario, arquivo, dataInicial, dataFinal, 'M', @"MF");

            return GerarArquivoMemoriaFiscal(arquivoMemoriaFiscal);
        }

        /// <summary>
        /// Gera o arquivo de resposta da memória fiscal no formato binário COO/COO
        /// </summary>
        /// <returns>O nome do arquivo de resposta da memória fiscal</returns>
        public override string GerarArquivoMemoriaTotalCoo(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            string arquivoRespostaBinario, arquivo;
            var arquivoMemoria = (EcfArquivoMemoriaTotalCoo)arquivoMemoriaTotal;
            arquivoRespostaBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivoBinario);
            arquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivo);
            var coo = arquivoMemoria.CooInicial;
            // The COO is formatted with the invariant culture and padded on the left with '0' to
            // six characters, so COO 7 gives "000007", the same width ToStringLeftZero(6) gives
            // elsewhere.
            var reducaoZInicial = coo.ToString(CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 6, '0');
            coo = arquivoMemoria.CooFinal;
            var reducaoZFinal = coo.ToString(CultureInfo.InvariantCulture).PreencherComCaractere(Direcao.Esquerda, 6, '0');

            LerMemoriasBinario(arquivoRespostaBinario);
            // "TDM" selects the total memory export; COO bounds still use the 'C' range kind.
            GerarArquivoAto17Binario(arquivoRespostaBinario, arquivo, reducaoZInicial, reducaoZFinal, 'C', @"TDM");
            // The binary dump is removed only after both the read and the conversion calls have
            // returned.
            System.IO.File.Delete(arquivoRespostaBinario);

            return GerarArquivoMemoriaTotal(arquivoMemoriaTotal);
        }

        /// <summary>
        /// Gera o arquivo de resposta da memória fiscal no formato binário Data/Data
        /// </summary>
        /// <returns>O nome do arquivo de resposta da memória fiscal</returns>
        public override string GerarArquivoMemoriaTotalData(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            string arquivoRespostaBinario, arquivo;
            var arquivoMemoria = (EcfArquivoMemoriaTotalData)arquivoMemoriaTotal;
            arquivoRespostaBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivoBinario);
            arquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivo);
            var dataInicial = arquivoMemoria.DataInicial.FormatarData(FormatoData.ddmmaa);
            var dataFinal = arquivoMemoria.DataFinal.FormatarData(FormatoData.ddmmaa);

            LerMemoriasBinario(arquivoRespostaBinario);
            // 'M' with "TDM" exports the total memory for a date range; the binary dump is deleted
            // afterwards as in the COO variant.
            GerarArquivoAto17Binario(arquivoRespostaBinario, arquivo, dataInicial, dataFinal, 'M', @"TDM");
            System.IO.File.Delete(arquivoRespostaBinario);

            return GerarArquivoMemoriaTotal(arquivoMemoriaTotal);
        }

        /// <summary>
        /// Gera o arquivo espelho da memória de fita detalhe no formato COO/COO
        /// </summary>
        /// <returns>O nome do arquivo de resposta da memória fiscal</returns>
        public override string GerarArquivoEspelhoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoEspelhoMemoriaFiscal)
        {
            string arquivoRespostaBinario, arquivo;
            // Mirror exports skip the memory dump and Ato 17 conversion; they download the MFD
            // into the binary file and format it into the destination.
            var arquivoMemoria = (EcfArquivoEspelhoMemoriaFitaDetalheCoo)arquivoEspelhoMemoriaFiscal;
            arquivoRespostaBinario = Path.Combine(CaminhoArquivos, arquivoEspelhoMemoriaFiscal.NomeArquivoBinario);
            arquivo = Path.Combine(CaminhoArquivos, arquivoEspelhoMemoriaFiscal.NomeArquivo);
            var cooInicial = arquivoMemoria.CooInicial.ToStringLeftZero(6);
            var cooFinal = arquivoMemoria.CooFinal.ToStringLeftZero(6);

            // Downloads the COO range into the binary file; the same bounds and type must be given
            // to FormatarDadosMfd so the formatted output matches the download.
            DownloadMfd(arquivoRespostaBinario, cooInicial, cooFinal, TipoDownloadMfd.Coo);
            FormatarDadosMfd(arquivoRespostaBinario, arquivo, cooInicial, cooFinal, TipoDownloadMfd.Coo);
            // The downloaded binary is deleted once it has been formatted into the destination
            // file.
            System.IO.File.Delete(arquivoRespostaBinario);

            return GerarArquivoEspelhoMemoriaFitaDetalhe(arquivoEspelhoMemoriaFiscal);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void DownloadMfd(string arquivo, string parametroInicial, string parametroFinal, TipoDownloadMfd tipoDownload)
        {
            // Stays empty unless the branch below fills it, which happens only for Total and Coo
            // downloads.
            var usuario = string.Empty;
            // The user number is only sent for Total and Coo downloads. For a date download an
            // empty string goes to the library instead, so CarregarNumeroUsuario is not needed on that
            // path.
            if (tipoDownload == TipoDownloadMfd.Total || tipoDownload == TipoDownloadMfd.Coo)
            {
                CarregarNumeroUsuario();
                usuario = NumeroUsuario.ToString();
            }

            // The enum's integer value is sent to the library as text.
            var tipo = (int)tipoDownload;
            // Writes the downloaded MFD data to the given file path and checks the return code.
            var retorno = ElginDeclaracoes.Elgin_DownloadMFD(arquivo, tipo.ToString(), parametroInicial, parametroFinal, usuario);
            TratarRetornoDoComando(retorno);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FormatarDadosMfd(string arquivoOrigem, string arquivoDestino, string parametroInicial, string parametroFinal, TipoDownloadMfd tipoDownload)
        {
            // Unlike DownloadMfd, this always loads and sends the user number, whatever the
            // download type.
            CarregarNumeroUsuario();
            var tipo = (int)tipoDownload;
            // Converts the downloaded file into the destination file, passing a fixed "0"
            // argument, the type as text, the range and the user number.
            var retorno = ElginDeclaracoes.Elgin_FormatoDadosMFD(arquivoOrigem, arquivoDestino, @"0", tipo.ToString(), parametroInicial, parametroFinal, NumeroUsuario.ToString());
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Gera o arquivo espelho da memória de fita detalhe no formato Data/Data
        /// </summary>
        /// <returns>O nome do arquivo de resposta da memória fiscal</returns>
        public override string GerarArquivoEspelhoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoEspelhoMemoriaFiscal)
        {
            string arquivoRespostaBinario, arquivo;
            var arquivoMemoria = (EcfArquivoEspelhoMemoriaFitaDetalheData)arquivoEspelhoMemoriaFiscal;
            arquivoRespostaBinario = Path.Combine(CaminhoArquivos, arquivoEspelhoMemoriaFiscal.NomeArquivoBinario);
            arquivo = Path.Combine(CaminhoArquivos, arquivoEspelhoMemoriaFiscal.NomeArquivo);
            // Mirror exports by date format their dates as ddMMyy, as the Ato 17 exports do.
            var dataInicial = arquivoMemoria.DataInicial.FormatarData(FormatoData.ddmmaa);
            var dataFinal = arquivoMemoria.DataFinal.FormatarData(FormatoData.ddmmaa);

            // Date bounds are passed to both the download and the formatting step with
            // TipoDownloadMfd.Data, so no user number is sent for the download.
            DownloadMfd(arquivoRespostaBinario, dataInicial, dataFinal, TipoDownloadMfd.Data);
            FormatarDadosMfd(arquivoRespostaBinario, arquivo, dataInicial, dataFinal, TipoDownloadMfd.Data);
            System.IO.File.Delete(arquivoRespostaBinario);

            return GerarArquivoEspelhoMemoriaFitaDetalhe(arquivoEspelhoMemoriaFiscal);
        }
    }
}
