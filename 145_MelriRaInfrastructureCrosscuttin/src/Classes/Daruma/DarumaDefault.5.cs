/*
 * Runs Daruma fiscal printer commands on top of EcfDefault: report and mirror file generation,
 * managerial reports, cash withdrawals and supplies, registering rates, payment types, non-fiscal
 * totalizers and report titles, opening the drawer, and reading counters. Each command calls a
 * DarumaDeclaracoes function and passes the integer it returns to TratarRetornoDoComando. That
 * method throws on a negative code, then reads the last command's error and warning status and
 * throws when the error is positive. The file methods have the device write a fixed-name file in
 * CaminhoArquivos, call RenomearArquivo with that path and the requested name, and hand off to the
 * matching base generation method.
 */
using System;
using System.IO;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Daruma
{
    public partial class DarumaDefault : EcfDefault
    {
        #region Public methods

        public override String GerarArquivoMemoriaTotalData(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            // The cast throws InvalidCastException if any other IEcfArquivoMemoria implementation
            // is passed in.
            var archiveMemoryTotalData = (EcfArquivoMemoriaTotalData) arquivoMemoriaTotal;

            // Dates are formatted day-month-year here, while the date-range mirror below uses
            // year-month-day.
            var data1 = archiveMemoryTotalData.DataInicial.FormatarData(Enum.FormatoData.DiaMesAno);
            var data2 = archiveMemoryTotalData.DataFinal.FormatarData(Enum.FormatoData.DiaMesAno);

            var returnValue = DarumaDeclaracoes.rGerarRelatorio_ECF_Daruma("TDM", "DATAM", data1, data2);

            TratarRetornoDoComando(returnValue);

            var caminhoArquivo = Path.Combine(CaminhoArquivos, "ATO_TDM_DATA.TXT");
            var nome = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivo);

            RenomearArquivo(nome, caminhoArquivo);

            return GerarArquivoMemoriaTotal(arquivoMemoriaTotal);
        }

        public override String GerarArquivoEspelhoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoEspelhoMemoriaFiscal)
        {
            var escopo = (EcfArquivoEspelhoMemoriaFitaDetalheCoo) arquivoEspelhoMemoriaFiscal;

            // PadLeft pads with spaces, not zeros, so COO 123 becomes "   123".
            var inicio = escopo.CooInicial.ToString().PadLeft(6);

            var fim = escopo.CooFinal.ToString().PadLeft(6);

            // The first argument "2" is used with COO numbers, while the date variant passes "1"
            // to the same call.
            var numeroRetorno = DarumaDeclaracoes.rGerarEspelhoMFD_ECF_Daruma("2", inicio, fim);

            TratarRetornoDoComando(numeroRetorno);

            var caminhoArquivo = Path.Combine(CaminhoArquivos, "ESPELHO_MFD.TXT");

            var nome = Path.Combine(CaminhoArquivos, arquivoEspelhoMemoriaFiscal.NomeArquivo);

            RenomearArquivo(nome, caminhoArquivo);

            return this.GerarArquivoEspelhoMemoriaFitaDetalhe(arquivoEspelhoMemoriaFiscal);
        }

        public override String GerarArquivoEspelhoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoEspelhoMemoriaFiscal)
        {
            var escopo = (EcfArquivoEspelhoMemoriaFitaDetalheData)arquivoEspelhoMemoriaFiscal;

            var dataInicio = escopo.DataInicial.FormatarData(Enum.FormatoData.AaaaMmDd);
            var dataFim = escopo.DataFinal.FormatarData(Enum.FormatoData.AaaaMmDd);

            var numeroRetorno = DarumaDeclaracoes.rGerarEspelhoMFD_ECF_Daruma("1", dataInicio, dataFim);

            TratarRetornoDoComando(numeroRetorno);

            // Both mirror methods read the same ESPELHO_MFD.TXT, so two generations running at
            // once would collide on that file.
            var caminhoArquivo = Path.Combine(CaminhoArquivos, "ESPELHO_MFD.TXT");

            var nome = Path.Combine(CaminhoArquivos, arquivoEspelhoMemoriaFiscal.NomeArquivo);

            RenomearArquivo(nome, caminhoArquivo);

            return this.GerarArquivoEspelhoMemoriaFitaDetalhe(arquivoEspelhoMemoriaFiscal);
        }

        public override void AbrirRelatorioGerencial(int id)
        {
            // If no report has this id, relatorio is null and Convert.ToInt32 receives null and
            // opens index 0. A Descricao that is not numeric throws FormatException instead.
            var relatorio = RelatoriosGerenciais.FirstOrDefault(r => r.Id == id);

            var numeroRetorno = DarumaDeclaracoes.iRGAbrirIndice_ECF_Daruma(Convert.ToInt32(relatorio?.Descricao));

            this.TratarRetornoDoComando(numeroRetorno);
        }

        public override void FecharRelatorioGerencial()
        {
            var numeroRetorno = DarumaDeclaracoes.iRGFechar_ECF_Daruma();

            this.TratarRetornoDoComando(numeroRetorno);
        }
        
        public override void ImprimirRelatorioGerencial(System.Collections.Generic.IList<String> linhas)
        {
            // Each line is sent and checked on its own, so the first failing line throws and the
            // lines after it are not printed.
            foreach (var texto in linhas)
            {
                var numeroRetorno = DarumaDeclaracoes.iRGImprimirTexto_ECF_Daruma(texto);

                this.TratarRetornoDoComando(numeroRetorno);
            }
        }

        public override void AvancarLinhasRelatorioGerencial(Int32 numeroLinhas)
        {
            // A zero or negative count prints nothing.
            for (var i = 0; i < numeroLinhas; i++)
            {
                var numeroRetorno = DarumaDeclaracoes.iRGImprimirTexto_ECF_Daruma(Environment.NewLine);

                this.TratarRetornoDoComando(numeroRetorno);
            }
        }

        public override void EmitirSangria(decimal valor)
        {
            // "n2" formats with the current culture, so separators vary: 1234.5 gives "1,234.50"
            // under en-US and "1.234,50" under pt-BR.
            var numeroRetorno = DarumaDeclaracoes.iSangria_ECF_Daruma(valor.ToString("n2"), String.Empty);

            this.TratarRetornoDoComando(numeroRetorno);
        }

        public override void EmitirSuprimento(decimal valor)
        {
            var numeroRetorno = DarumaDeclaracoes.iSuprimento_ECF_Daruma(valor.ToString("n2"), String.Empty);

            this.TratarRetornoDoComando(numeroRetorno);
        }

        public override void CadastrarAliquota(Enum.Tributacao tipo, decimal percentual)
        {
            // Base validation runs before anything is sent to the printer.
            base.CadastrarAliquota(tipo, percentual);

            // The rate is turned into a digit string with separators removed and left-padded with
            // zeros to 4 characters, for example 7.5 becomes "07,50" and then "0750".
            var parametro = percentual.FormatarCampoValor(2, 5, false).Replace(",", "").Replace(".", "").PreencherComCaractere(Enum.Direcao.Esquerda, 4, '0');

            // ISSQN rates get an "S" prefix, for example 7.5 becomes "S0750".
            if (tipo == Enum.Tributacao.Issqn) parametro = "S" + parametro;

            var retorno = DarumaDeclaracoes.confCadastrarPadrao_ECF_Daruma("ALIQUOTA", parametro);

            TratarRetornoDoComando(retorno);
        }

        public override void CadastrarEspeciePagamento(bool permiteVinculado, String descricao)
        {
            // The base call runs before the length check, so it still runs for a description that
            // is then rejected.
            base.CadastrarEspeciePagamento(permiteVinculado, descricao);

            ////Descrição máx 16 caractéres na Daruma
            if (descricao.Length > 16)
                throw new EcfInformacaoInvalidaException("Máx. 16 caracteres");

            var retorno = DarumaDeclaracoes.confCadastrarPadrao_ECF_Daruma("FPGTO", descricao);

            this.TratarRetornoDoComando(retorno);
        }

        public override void CadastrarTotalizadorNaoFiscal(String descricao, Boolean entrada = true)
        {
            base.CadastrarTotalizadorNaoFiscal(descricao, entrada);

            ////Descrição máx 18 caractéres na Daruma
            if (descricao.Length > 18)
                throw new EcfInformacaoInvalidaException("Máx. 18 caracteres");

            var retorno = DarumaDeclaracoes.confCadastrarPadrao_ECF_Daruma("TNF", descricao);

            this.TratarRetornoDoComando(retorno);
        }

        public override void CadastrarRelatorioGerencial(String descricao)
        {
            base.CadastrarRelatorioGerencial(descricao);

            ////Descrição máx 18 caractéres na Daruma
            if (descricao.Length > 18)
                throw new EcfInformacaoInvalidaException("Máx. 18 caracteres");

            var retorno = DarumaDeclaracoes.confCadastrarPadrao_ECF_Daruma("RG", descricao);

            this.TratarRetornoDoComando(retorno);
        }

        public override void AcionarGaveta()
        {
            var retorno = DarumaDeclaracoes.eAbrirGaveta_ECF_Daruma();

            this.TratarRetornoDoComando(retorno);
        }

        public override Int32 RetornarCer(Int32 sequencia)
        {
            // Index "44" returns a block in which each counter takes 4 characters at offset
            // sequencia*4, so sequencia 2 reads characters 8 to 11. A short block makes Substring
            // throw, and text that does not parse leaves 0.
            Int32.TryParse(this.RetornarInformacao("44", 80).Substring(sequencia * 4, 4), out int iCer);
            return iCer;
        }

        public override Int32 RetornarCon(Int32 sequencia)
        {
            Int32.TryParse(this.RetornarInformacao("43", 80).Substring(sequencia * 4, 4), out int iCon);
            return iCon;
        }

        #endregion

        #region Private methods

        private String RetornarInformacao(String indice, Int32 tamanho)
        {
            // The capacity sizes the buffer that the native call fills, and its status code is not
            // checked.
            var sb = new StringBuilder(tamanho);
            DarumaDeclaracoes.rRetornarInformacao_ECF_Daruma(indice, sb);

            try
            {
                return sb.ToString().RemoverCaracteresNaoImprimiveis();
            }
            catch (Exception)
            {
                // Any failure while cleaning the text gives an empty string, which makes the
                // Substring callers above throw.
                return String.Empty;
            }
        }

        public override void RetornarUltimoErro(Int32 codigoErro)
        {
            var descricao = new StringBuilder(300);
            DarumaDeclaracoes.eInterpretarErro_ECF_Daruma(codigoErro, descricao);

            // FimPapel is set before the throw below, so it stays current even when the command
            // failed. It is true for error 72 or when the printer status reports end of paper.
            this.FimPapel = codigoErro == 72 || this.ConsultaStatusImpressoraFimPapel();

            // A code of zero means no error, so only positive codes raise the interpreted
            // description.
            if (codigoErro > 0)
                throw new Exception(descricao.ToString());
        }

        public override void TratarRetornoDoComando(Int32 codigoRetorno)
        {
            if (codigoRetorno < 0)
            {
                // -6 gets a fixed message and is not passed to the interpreter.
                if (codigoRetorno == -6) throw new Exception("Ecf desligado!");

                var descricao = new StringBuilder(300);

                DarumaDeclaracoes.eInterpretarRetorno_ECF_Daruma(codigoRetorno, descricao);

                throw new Exception(descricao.ToString());
            }

            var retornoErro = 0;
            var retornoAviso = 0;

            // Only non-negative return codes reach this query of the last command's error and
            // warning codes.
            DarumaDeclaracoes.rStatusUltimoCmdInt_ECF_Daruma(ref retornoErro, ref retornoAviso);

            // The warning is handled before the error, so any warning handling runs even when the
            // error then throws.
            this.TratarUltimoAviso(retornoAviso);

            this.RetornarUltimoErro(retornoErro);
        }

        private Boolean ConsultaStatusImpressoraFimPapel()
        {
            Int32 retorno = 0;

            const Int32 fimPapel = 8;

            // Status index 8 is queried, and a result of 1 is read as end of paper.
            DarumaDeclaracoes.rConsultaStatusImpressoraInt_ECF_Daruma(fimPapel, ref retorno);

            return retorno == 1;
        }

        /// <summary>
        /// Empty, so warnings from TratarRetornoDoComando are ignored.
        /// </summary>
        public override void TratarUltimoAviso(Int32 codigoAviso)
        {
        }
        #endregion
    }
}
