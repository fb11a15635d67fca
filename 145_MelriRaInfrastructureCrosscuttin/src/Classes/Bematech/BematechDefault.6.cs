/*
 * Drives a Bematech fiscal printer through the native calls in BematechDeclaracoes, producing
 * export files from its fiscal memory (MF) and detail tape (MFD) and sending report, barcode, cash
 * movement and registration commands. The file generators share one pattern: cast the generic
 * IEcfArquivoMemoria to the concrete parameter type the method expects, build paths under
 * CaminhoArquivos, and format the range as ddmmaa dates or six-digit COO numbers. They then
 * download the device memory to a binary file, convert it to the target file, and return the
 * string from the matching base-class generator. Most native calls return an Int32 code that is
 * passed straight to TratarRetornoDoComando.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Bematech
{
    /// <summary>
    /// Bematech default instance
    /// </summary>
    public partial class BematechDefault : EcfDefault
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            // The cast throws InvalidCastException if the caller passes any other
            // IEcfArquivoMemoria implementation, so each method must get its own parameter type.
            var parametros = (EcfArquivoMemoriaFitaDetalheData)arquivoMemoriaFitaDetalhe;

            string nomeArquivoBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivoBinario);
            string caminhoArquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivo);
            string dataInicial = HelperDate.FormatarData(parametros.DataInicial, FormatoData.ddmmaa);
            string dataFinal = HelperDate.FormatarData(parametros.DataFinal, FormatoData.ddmmaa);

            // The whole tape is downloaded with empty range arguments, and the date filter is
            // applied only in the conversion step below. The binary date variant instead filters
            // during the download.
            this.ExecutarDownloadMemoriaFitaDetalhe(nomeArquivoBinario, string.Empty, string.Empty, TipoDownloadMfd.Total);
            // This reads the binary file just written. It needs the download above to have
            // completed first.
            GerarArquivoMemoriaFitaDetalheMFouMFD(caminhoArquivo, nomeArquivoBinario, dataInicial, dataFinal, TipoDownloadArquivoMfd.Data, TipoGeracaoArquivoMfd.Mfd);
            return GerarArquivoMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoBinarioMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            var parametros = (EcfArquivoBinarioMemoriaFitaDetalheData)arquivoMemoriaFitaDetalhe;

            string nomeArquivoBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivoBinario);
            string dataInicial = HelperDate.FormatarData(parametros.DataInicial, FormatoData.ddmmaa);
            string dataFinal = HelperDate.FormatarData(parametros.DataFinal, FormatoData.ddmmaa);

            // Only the requested date range is downloaded. No text conversion follows, so the
            // result is the binary file itself.
            ExecutarDownloadMemoriaFitaDetalhe(nomeArquivoBinario, dataInicial, dataFinal, TipoDownloadMfd.Data);

            return GerarArquivoBinarioMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void ExecutarDownloadMemoriaFiscal(string nomeArquivoBinario)
        {
            // Writes the fiscal memory to the given binary path. Several generators below call
            // this before reading that file.
            Int32 retorno = BematechDeclaracoes.Bematech_FI_DownloadMF(nomeArquivoBinario);
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaFiscalCrz(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            var parametros = (EcfArquivoMemoriaFiscalCrz)arquivoMemoriaFiscal;

            var nomeArquivoBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivoBinario);
            var caminhoArquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivo);
            // The CRZ variant ignores any range and always spans from DateTime.MinValue to the
            // current date, formatted as ddmmaa.
            var dataInicial = HelperDate.FormatarData(DateTime.MinValue, FormatoData.ddmmaa);
            var dataFinal = HelperDate.FormatarData(DateTime.Now, FormatoData.ddmmaa);

            // The download must run before Bematech_FI_FormatoDadosMF, which reads the binary file
            // it produces.
            this.ExecutarDownloadMemoriaFiscal(nomeArquivoBinario);

            // Arguments match the date variant except for the fixed full date range computed
            // above. The parameters object is used only for the final base call.
            BematechDeclaracoes.Bematech_FI_FormatoDadosMF(nomeArquivoBinario, caminhoArquivo, "0", "C", "D", dataInicial, dataFinal);
            return GerarArquivoMemoriaFiscal(parametros);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaFiscalData(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            var parametros = (EcfArquivoMemoriaFiscalData)arquivoMemoriaFiscal;

            var nomeArquivoBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivoBinario);
            var caminhoArquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivo);
            var dataInicial = HelperDate.FormatarData(parametros.DataInicial, FormatoData.ddmmaa);
            var dataFinal = HelperDate.FormatarData(parametros.DataFinal, FormatoData.ddmmaa);

            // Same flow as the CRZ variant, but the range comes from the caller's DataInicial and
            // DataFinal.
            this.ExecutarDownloadMemoriaFiscal(nomeArquivoBinario);

            BematechDeclaracoes.Bematech_FI_FormatoDadosMF(nomeArquivoBinario, caminhoArquivo, "0", "C", "D", dataInicial, dataFinal);
            return GerarArquivoMemoriaFiscal(parametros);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaTotalCoo(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            var parametros = (EcfArquivoMemoriaTotalCoo)arquivoMemoriaTotal;

            string nomeArquivoBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivoBinario);
            string caminhoArquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivo);
            // COO counters are formatted to 6 digits. For example, 42 becomes "000042".
            string inicio = parametros.CooInicial.ToStringLeftZero(6);
            string fim = parametros.CooFinal.ToStringLeftZero(6);

            // The total-memory COO variant downloads the fiscal memory, not the detail tape, then
            // converts with the Coo download type and Tdm generation type.
            this.ExecutarDownloadMemoriaFiscal(nomeArquivoBinario);

            GerarArquivoMemoriaFitaDetalheMFouMFD(caminhoArquivo, nomeArquivoBinario, inicio, fim, TipoDownloadArquivoMfd.Coo, TipoGeracaoArquivoMfd.Tdm);
            return GerarArquivoMemoriaTotal(arquivoMemoriaTotal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaTotalData(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            var parametros = (EcfArquivoMemoriaTotalData)arquivoMemoriaTotal;

            // Uses the same conversion as the COO variant, with Data as the range type so the
            // ddmmaa dates act as the bounds.
            var tipoDownloadMemoriaFiscal = TipoDownloadArquivoMfd.Data;
            var tipoGeracaoArquivoMemoriaFiscal = TipoGeracaoArquivoMfd.Tdm;

            var nomeArquivoBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivoBinario);
            var caminhoArquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivo);
            var dataInicial = HelperDate.FormatarData(parametros.DataInicial, FormatoData.ddmmaa);
            var dataFinal = HelperDate.FormatarData(parametros.DataFinal, FormatoData.ddmmaa);

            this.ExecutarDownloadMemoriaFiscal(nomeArquivoBinario);

            GerarArquivoMemoriaFitaDetalheMFouMFD(caminhoArquivo, nomeArquivoBinario, dataInicial, dataFinal, tipoDownloadMemoriaFiscal, tipoGeracaoArquivoMemoriaFiscal);
            return GerarArquivoMemoriaTotal(arquivoMemoriaTotal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoEspelhoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoEspelhoMemoriaFiscal)
        {
            Int32 retorno;

            var parametros = (EcfArquivoEspelhoMemoriaFitaDetalheCoo)arquivoEspelhoMemoriaFiscal;
            string caminhoArquivo = Path.Combine(CaminhoArquivos, arquivoEspelhoMemoriaFiscal.NomeArquivo);
            string inicioCoo = parametros.CooInicial.ToStringLeftZero(6);
            string fimCoo = parametros.CooFinal.ToStringLeftZero(6);

            // Runs before the mirror call, which writes directly to caminhoArquivo without a
            // separate download step.
            this.PrepararGeracaoArquivo();

            // Arguments are the output path, the COO bounds, the letter "C", the user number
            // padded to two digits (for example 1 becomes "01") and two key strings.
            retorno = BematechDeclaracoes.Bematech_FI_EspelhoMFD(
                caminhoArquivo,
                inicioCoo,
                fimCoo,
                "C",
                this.NumeroUsuario.ToStringLeftZero(2),
                "CHAVE_PUBLICA_PLACEHOLDER",
                "CHAVE_PRIVADA_PLACEHOLDER");
            TratarRetornoDoComando(retorno);
            return GerarArquivoEspelhoMemoriaFitaDetalhe(arquivoEspelhoMemoriaFiscal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoEspelhoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoEspelhoMemoriaFiscal)
        {
            Int32 retorno;

            var parametros = (EcfArquivoEspelhoMemoriaFitaDetalheData)arquivoEspelhoMemoriaFiscal;
            string caminhoArquivo = Path.Combine(CaminhoArquivos, arquivoEspelhoMemoriaFiscal.NomeArquivo);
            string dataInicial = HelperDate.FormatarData(parametros.DataInicial, FormatoData.ddmmaa);
            string dataFinal = HelperDate.FormatarData(parametros.DataFinal, FormatoData.ddmmaa);

            // The date mirror differs from the COO mirror only in the ddmmaa bounds and the letter
            // "D" passed in fourth place.
            this.PrepararGeracaoArquivo();

            retorno = BematechDeclaracoes.Bematech_FI_EspelhoMFD(
                caminhoArquivo,
                dataInicial,
                dataFinal,
                "D",
                this.NumeroUsuario.ToStringLeftZero(2),
                "CHAVE_PUBLICA_PLACEHOLDER",
                "CHAVE_PRIVADA_PLACEHOLDER");
            TratarRetornoDoComando(retorno);
            return GerarArquivoEspelhoMemoriaFitaDetalhe(arquivoEspelhoMemoriaFiscal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirRelatorioGerencial(Int32 id)
        {
            Int32 retorno;

            // Looks up the report by Id. If several share an Id the first wins, and if none
            // matches the result is null.
            IEcfRelatorioGerencial relatorioGerencial = RelatoriosGerenciais.FirstOrDefault(r => r.Id == id);

            if (relatorioGerencial != null)
                retorno = BematechDeclaracoes.Bematech_FI_AbreRelatorioGerencialMFD(relatorioGerencial.Indice);
            else
                retorno = BematechDeclaracoes.Bematech_FI_AbreRelatorioGerencialMFD(null);

            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FecharRelatorioGerencial()
        {
            Int32 retorno = BematechDeclaracoes.Bematech_FI_FechaRelatorioGerencial();
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ImprimirRelatorioGerencial(IList<string> linhas)
        {
            // Null, empty and whitespace-only lines are skipped. Each remaining line is sent as
            // its own command and its code is checked before the next line goes out.
            foreach (var linha in linhas.Where(r => !string.IsNullOrWhiteSpace(r)))
            {
                Int32 retorno = BematechDeclaracoes.Bematech_FI_RelatorioGerencial(linha);
                this.TratarRetornoDoComando(retorno);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ImprimirCodigoBarras(string informacao)
        {
            Int32 retorno;
            // Sets the barcode layout before printing. This call's return value is not passed to
            // TratarRetornoDoComando, only the print call's is.
            BematechDeclaracoes.Bematech_FI_ConfiguraCodigoBarrasMFD(100, 0, 0, 0, 1);
            retorno = BematechDeclaracoes.Bematech_FI_CodigoBarrasCODE39MFD(informacao);
            this.TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AvancarLinhasRelatorioGerencial(Int32 numeroLinhas)
        {
            Int32 retorno;
            // Each line sent is a single space, so numeroLinhas of zero or less sends nothing.
            // Every space line's return code is checked.
            for (int i = 0; i < numeroLinhas; i++)
            {
                retorno = BematechDeclaracoes.Bematech_FI_RelatorioGerencial(" ");
                TratarRetornoDoComando(retorno);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EmitirSangria(decimal valor)
        {
            // The amount is formatted with 2 decimals and a field width of 14. Suprimento below
            // uses a width of 15.
            var retorno = BematechDeclaracoes.Bematech_FI_Sangria(valor.FormatarCampoValor(2, 14, false));
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EmitirSuprimento(decimal valor)
        {
            // An empty string goes as the second argument alongside the formatted amount.
            var retorno = BematechDeclaracoes.Bematech_FI_Suprimento(valor.FormatarCampoValor(2, 15, false), string.Empty);
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CadastrarAliquota(Tributacao tipo, decimal percentual)
        {
            Int32 retorno;

            // The base implementation runs before the rate is formatted or sent, so anything it
            // rejects never reaches the device.
            base.CadastrarAliquota(tipo, percentual);

            // Worked example: 7.5 formatted with 2 decimals gives "07,50", then the separators are
            // stripped to "0750", four digits. The library expects four digits with two implied
            // decimals.
            var aliquotaString = percentual.FormatarCampoValor(2, 5, false).Replace(",", "").Replace(".", "").PreencherComCaractere(Direcao.Esquerda, 4, '0');
            // ICMS maps to 0, and every other Tributacao value maps to 1.
            var tipoTributo = tipo == Tributacao.ICMS ? 0 : 1;

            // The four-digit string from the worked example above is sent with the tax-type flag.
            retorno = BematechDeclaracoes.Bematech_FI_ProgramaAliquota(aliquotaString, tipoTributo);
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CadastrarEspeciePagamento(bool permiteVinculado, string descricao)
        {
            Int32 retorno;

            // The base call runs before the length check, so a description that is too long is
            // seen by the base implementation first. A null descricao throws
            // NullReferenceException at the Length check.
            base.CadastrarEspeciePagamento(permiteVinculado, descricao);

            // A 16-character description passes and a 17-character one throws
            // EcfInformacaoInvalidaException before the device is called.
            if (descricao.Length > 16)
                throw new EcfInformacaoInvalidaException("Máx. 16 caracteres");

            // The boolean is sent to the device as the string "1" or "0".
            var vinculado = permiteVinculado ? "1" : "0";

            retorno = BematechDeclaracoes.Bematech_FI_ProgramaFormaPagamentoMFD(descricao, vinculado);
            TratarRetornoDoComando(retorno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void CadastrarTotalizadorNaoFiscal(string descricao, bool entrada = true)
        {
            Int32 retorno;

            base.CadastrarTotalizadorNaoFiscal(descricao, entrada);

            // The limit here is 18 characters, compared with 16 for payment methods. Exactly 18
            // passes.
            if (descricao.Length > 18)
                throw new EcfInformacaoInvalidaException("Máx. 18 caracteres");

            // The totalizer slot is chosen by RetornarPosicaoLivreTotalizadorNaoFiscal at call
            // time, so the caller never picks the position.
            retorno = BematechDeclaracoes.Bematech_FI_NomeiaTotalizadorNaoSujeitoIcms(this.RetornarPosicaoLivreTotalizadorNaoFiscal(), descricao);
            TratarRetornoDoComando(retorno);
        }
    }
}
