/*
 * Drives a fiscal printer by named commands: each operation clears a shared parameter set, adds
 * named parameters, sometimes sets a timeout, and then executes a command string. Because the
 * parameters persist between calls, most sequences start with LimparParametrosDoEcf, and a second
 * clear separates two commands sent in one method. Non-fiscal receipts, credit/debit vouchers, X
 * and Z readings and fiscal memory readings are all built this way. A memory reading is either
 * printed or sent to destination "S", then pulled back with repeated LeImpressao calls and
 * reflowed into 48-column lines written to a file.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

#endregion

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm
{
    public partial class ZpmBase : EcfDefault
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EncerrarComprovanteNaoFiscal(IList<IEcfMensagemPromocional> mensagem)
        {
            // The promotional message list is not used; only the parameters are cleared before the
            // document is closed.
            LimparParametrosDoEcf();

            ExecutarComandoNoEcf("EncerraDocumento");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void RegistrarItemComprovanteNaoFiscal(IEcfRegistrarItemComprovanteNaoFiscal registrarItemComprovanteNaoFiscal)
        {
            base.RegistrarItemComprovanteNaoFiscal(registrarItemComprovanteNaoFiscal);

            // The surcharge is sent with AcresceItemNaoFiscal before the item itself is issued. A
            // zero or negative ValorDescontoAcrescimo skips that step.
            if (registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo > 0)
            {
                LimparParametrosDoEcf();

                AdicionarParametro("Cancelar", false);

                // Called after the set is cleared and Cancelar is added but before the command
                // runs, so any parameters it adds go out with AcresceItemNaoFiscal.
                ObterTipoAcrescimoDesconto(registrarItemComprovanteNaoFiscal.DescontoAcrescimo, registrarItemComprovanteNaoFiscal.ValorDescontoAcrescimo);

                ExecutarComandoNoEcf("AcresceItemNaoFiscal");
            }

            // Clears the surcharge parameters so they are not sent again with EmiteItemNaoFiscal.
            LimparParametrosDoEcf();
            var codigo = ObterCodigoTotalizadorNaoFiscal(registrarItemComprovanteNaoFiscal.Descricao);

            // When no totalizer description matches, codigo is the empty string and
            // Convert.ToInt32 throws a FormatException before anything is sent.
            AdicionarParametro("CodNaoFiscal", Convert.ToInt32(codigo));

            AdicionarParametro("Valor", registrarItemComprovanteNaoFiscal.Valor, 2);

            ExecutarComandoNoEcf("EmiteItemNaoFiscal");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ObterCodigoTotalizadorNaoFiscal(string descricao)
        {
            string totalizador = string.Empty;

            // Matching uses string equality, which is exact and case-sensitive. With duplicate
            // descriptions the first in enumeration order wins, and with no match the empty string
            // is returned.
            using (var totalizadorNaoFiscal = TotalizadoresNaoFiscais.Where(t => t.Descricao == descricao).GetEnumerator())
            {
                if (totalizadorNaoFiscal.MoveNext())
                    totalizador = totalizadorNaoFiscal.Current.Indice.ToString();
            }

            return totalizador;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void TotalizarComprovanteNaoFiscal(IEcfDescontoAcrescimo descontoAcrescimo)
        {
            base.TotalizarComprovanteNaoFiscal(descontoAcrescimo);

            LimparParametrosDoEcf();

            // Cancelar is added even when the method returns early below. No command is sent in
            // that case, and the parameter stays set until the next clear.
            AdicionarParametro("Cancelar", false);

            if (descontoAcrescimo.Valor <= 0)
            {
                return;
            }

            ObterTipoAcrescimoDesconto(descontoAcrescimo.Tipo, descontoAcrescimo.Valor);

            ExecutarComandoNoEcf("AcresceSubtotal");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AbrirComprovanteCreditoDebito(IEcfComprovanteCreditoDebito comprovanteCreditoDebito)
        {
            LimparParametrosDoEcf();

            // The payment type's Indice selects the payment method, and its Valor is the amount of
            // the voucher.
            AdicionarParametro("CodMeioPagamento", Convert.ToInt32(comprovanteCreditoDebito.EspeciePagamento.Indice));

            AdicionarParametro("Valor", comprovanteCreditoDebito.EspeciePagamento.Valor, 2);

            ExecutarComandoNoEcf("AbreCreditoDebito");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void FecharComprovanteCreditoDebito()
        {
            LimparParametrosDoEcf();

            ExecutarComandoNoEcf("EncerraDocumento");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void ImprimirComprovanteCreditoDebito(IList<string> linhas)
        {
            ImprimirComprovante(linhas);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ImprimirComprovante(IList<string> linhas)
        {
            // Lines are sent in groups of four per ImprimeTexto command, each padded on the right
            // to NumeroColunas so the joined text falls into printer rows. For example, 6 lines
            // give one command with 4 lines and then one with 2, and an empty list sends nothing.
            const int numeroLinhasAdicionar = 4;

            var linhaAtual = 1;

            var linhaPronta = string.Empty;

            foreach (var linha in linhas)
            {
                if (linhaAtual == 1)
                {
                    // The set is cleared only at the first line of each group, so TextoLivre from
                    // the previous group is not carried over.
                    LimparParametrosDoEcf();
                }

                if (linhaAtual <= numeroLinhasAdicionar)
                {
                    linhaPronta += linha.PreencherComCaractere(Direcao.Direita, NumeroColunas);
                }

                if (linhaAtual == numeroLinhasAdicionar)
                {
                    AdicionarParametro("TextoLivre", linhaPronta);

                    ExecutarComandoNoEcf("ImprimeTexto");

                    // Reset to 0 because the increment below brings it back to 1 for the next
                    // line.
                    linhaAtual = 0;

                    linhaPronta = string.Empty;
                }

                linhaAtual++;
            }

            // Sends the remaining 1 to 3 lines when the count is not a multiple of four.
            if (string.IsNullOrEmpty(linhaPronta))
            {
                return;
            }

            AdicionarParametro("TextoLivre", linhaPronta);

            ExecutarComandoNoEcf("ImprimeTexto");
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void AvancarLinhasComprovanteCreditoDebito(int numeroLinhas)
        {
            // Each requested line is multiplied by 40, so 3 lines are sent as Avanco 120.
            var avanco = numeroLinhas*40;

            LimparParametrosDoEcf();

            AdicionarParametro("Avanco", avanco);

            ExecutarComandoNoEcf("AvancaPapel");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EmitirLeituraX()
        {
            LimparParametrosDoEcf();

            AdicionarParametro("Destino", "I");

            AdicionarParametro("ImprimeBitmap", true);

            // The timeout is set after the parameters and before the command that needs it.
            ConfigurarTimeOut(120);

            ExecutarComandoNoEcf("EmiteLeituraX");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void EmitirReducaoZ()
        {
            // Handles the data of the previous reduction before the new one is issued.
            ProcessarDadosUltimaReducaoZ();

            LimparParametrosDoEcf();

            ConfigurarTimeOut(360);

            // Crz is read before the command runs, and the saved counter is that value plus one,
            // so a Crz of 57 is stored as 58. Coo, by contrast, is read after the command.
            var cont = Crz;

            ExecutarComandoNoEcf("EmiteReducaoZ");

            DadosReducaoZ.Crz = cont + 1;

            DadosReducaoZ.Coo = Coo;

            SalvarDadosUltimaReducaoZ();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string EmitirLeituraMemoriaFiscalData(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            // The cast throws InvalidCastException if another IEcfLeituraMemoriaFiscal
            // implementation is passed.
            var leituraMemoriaFiscalData = (EcfLeituraMemoriaFiscalData)leituraMemoriaFiscal;

            LimparParametrosDoEcf();

            ConfigurarTimeOut(360);

            AdicionarParametro("DataFinal", leituraMemoriaFiscalData.DataFinal);

            AdicionarParametro("DataInicial", leituraMemoriaFiscalData.DataInicial);

            // Two negations cancel out: Completa true gives LeituraSimplificada false, and
            // Completa false gives LeituraSimplificada true.
            ConfigurarLeituraMemoriaFiscalData(!leituraMemoriaFiscalData.Completa);

            // Impressa chooses between printing the reading and capturing it into the file named
            // by NomeArquivo.
            if (leituraMemoriaFiscalData.Impressa)
            {
                EmitirLeituraMemoriaFiscalData();
            }
            else
            {
                EmitirLeituraMemoriaFiscalArquivo(leituraMemoriaFiscalData.NomeArquivo);
            }

            // Whichever branch ran, the returned string comes from EmitirLeituraMemoriaFiscal
            // called with the original argument.
            return EmitirLeituraMemoriaFiscal(leituraMemoriaFiscal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ConfigurarLeituraMemoriaFiscalData(bool apenasTotais)
        {
            AdicionarParametro("LeituraSimplificada", !apenasTotais);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EmitirLeituraMemoriaFiscalData()
        {
            AdicionarParametro("Destino", "I");

            ExecutarComandoNoEcf("EmiteLeituraMF");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void EmitirLeituraMemoriaFiscalArquivo(string caminho)
        {
            // Destination "S" is followed by reading the output back with LeImpressao instead of
            // printing it.
            AdicionarParametro("Destino", "S");

            ExecutarComandoNoEcf("EmiteLeituraMF");

            GerarArquivoMemoriaFita(caminho);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void GerarArquivoMemoriaFita(string caminho)
        {
            // StreamWriter overwrites an existing file. If caminho is an absolute path,
            // Path.Combine ignores CaminhoArquivos.
            using (var arquivo = new StreamWriter(Path.Combine(CaminhoArquivos, caminho)))
            {
                arquivo.Write(ObterConteudoMemoriaFita().ToString());
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal StringBuilder ObterConteudoMemoriaFita()
        {
            const int numeroColunasFita = 48;

            var dados = string.Empty;

            // Only the first pair of each result is checked. Reading stops when its key is not
            // TextoImpressao or its value is empty, and an empty result yields a default pair with
            // a null key, which also stops the loop.
            var retorno = ExecutarComandoNoEcf("LeImpressao").FirstOrDefault();

            while (retorno.Key == "TextoImpressao" && !string.IsNullOrEmpty(retorno.Value))
            {
                dados = dados + retorno.Value;

                retorno = ExecutarComandoNoEcf("LeImpressao").FirstOrDefault();
            }

            var dadosArray = dados.ToCharArray();

            var conteudoMemoriaFita = new StringBuilder();

            var linhaCorrente = string.Empty;

            var leituraAtual = 0;

            var colunaAtual = 1;

            while (leituraAtual < dadosArray.Length)
            {
                // Characters are gathered until 48 columns are filled or the data ends; the outer
                // loop then emits the line.
                while (colunaAtual <= numeroColunasFita && leituraAtual < dadosArray.Length)
                {
                    var caractere = dadosArray[leituraAtual];

                    if (caractere == '\n')
                    {
                        // A newline forces the column past the width, so the current line is
                        // emitted even when it is short. A full 48-character row followed by a
                        // newline therefore also emits an empty line.
                        colunaAtual = numeroColunasFita + 1;

                        leituraAtual++;

                        continue;
                    }

                    // The escape character (code 27) is skipped together with the two characters
                    // after it, and none of them count as columns.
                    if (caractere == 27)
                    {
                        leituraAtual += 3;

                        continue;
                    }

                    linhaCorrente = linhaCorrente + caractere;

                    colunaAtual++;

                    leituraAtual++;
                }

                // This is reached only when the data ran out mid-line; the outer condition then
                // fails, so a final line shorter than 48 characters without a trailing newline is
                // not appended.
                if (colunaAtual <= numeroColunasFita)
                    continue;

                conteudoMemoriaFita.AppendLine(linhaCorrente);

                colunaAtual = 1;

                linhaCorrente = string.Empty;
            }

            return conteudoMemoriaFita;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string EmitirLeituraMemoriaFiscalCrz(IEcfLeituraMemoriaFiscal leituraMemoriaFiscal)
        {
            var leituraMemoriaFiscalCrz = (EcfLeituraMemoriaFiscalCrz) leituraMemoriaFiscal;

            LimparParametrosDoEcf();

            ConfigurarTimeOut(360);

            // The range is given by reduction counter numbers instead of dates; the rest matches
            // the date-based reading.
            AdicionarParametro("ReducaoFinal", leituraMemoriaFiscalCrz.CrzFinal);

            AdicionarParametro("ReducaoInicial", leituraMemoriaFiscalCrz.CrzInicial);

            ConfigurarLeituraMemoriaFiscalData(!leituraMemoriaFiscalCrz.Completa);

            if (leituraMemoriaFiscalCrz.Impressa)
            {
                EmitirLeituraMemoriaFiscalData();
            }
            else
            {
                EmitirLeituraMemoriaFiscalArquivo(leituraMemoriaFiscalCrz.NomeArquivo);
            }

            return EmitirLeituraMemoriaFiscal(leituraMemoriaFiscal);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string GerarArquivoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            var arquivoMemoriaFitaDetalheCoo = (EcfArquivoMemoriaFitaDetalheCoo) arquivoMemoriaFitaDetalhe;

            var caminho = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalheCoo.NomeArquivoBinario);

            var arquivo = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalheCoo.NomeArquivo);

            var cooInicial = arquivoMemoriaFitaDetalheCoo.CooInicial;

            // The number is padded on the left with zeros to 6 characters, so 123 becomes
            // "000123".
            var cooInicialFormatada = cooInicial
                .ToString(CultureInfo.InvariantCulture)
                .PreencherComCaractere(Direcao.Esquerda, 6, '0');

            // The variable is reused to hold CooFinal, which is then formatted the same way.
            cooInicial = arquivoMemoriaFitaDetalheCoo.CooFinal;

            var cooFinalFormatada = cooInicial
                .ToString(CultureInfo.InvariantCulture)
                .PreencherComCaractere(Direcao.Esquerda, 6, '0');

            // Criterion 'C' and type "MFD" are passed with the zero-padded COO range.
            GerarArquivoMemoriaFitaDetalheCoo(caminho, arquivo, cooInicialFormatada, cooFinalFormatada, 'C', "MFD");

            return GerarArquivoMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void GerarArquivoMemoriaFitaDetalheCoo(string caminho, string arquivo, string cooInicial, string cooFinal, char tipoCriterio, string tipo)
        {
            // These steps run in a fixed order: the user number is read, the memory is read into
            // the binary file, and the text file is generated from it.
            var usuario = NumeroUsuario.ToString();

            // The same combined path is passed to both calls, so the text file is generated from
            // the binary file read here.
            LerArquivoMemoriaBinario(caminho);

            GerarArquivoTextoMemoria(caminho, arquivo, cooInicial, cooFinal, tipoCriterio, usuario, tipo);
        }
    }
}
