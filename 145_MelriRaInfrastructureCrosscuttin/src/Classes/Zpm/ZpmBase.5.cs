/*
 * Talks to a fiscal printer (ECF) in two ways: through native functions for memory dumps, and
 * through parameterised printer commands for everything else. Memory exports turn a requested
 * range into padded counter text or formatted dates, pass it to GerarArquivoTextoMemoria to
 * convert an on-disk binary dump into a text file, and then hand off to a base routine whose
 * string they return. Mirror exports, management reports and paper feed all clear the shared
 * parameter list, add parameters and then call ExecutarComandoNoEcf, and that order must be kept.
 * Cash withdrawals and deposits find a non-fiscal totalizer by a loosened description match and
 * print a non-fiscal receipt.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using static MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm.ZpmDeclaracoes;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Zpm
{
    using File = System.IO.File;
    public partial class ZpmBase : EcfDefault
    {
        private void LerArquivoMemoriaBinario(string nomeArquivoBinario)
        {
            // Deletes any file already at the target path, so a file left by an earlier run is
            // never taken for the new dump.
            if (File.Exists(nomeArquivoBinario))
            {
                File.Delete(nomeArquivoBinario);
            }

            try
            {
                var retorno = DLLReadLeMemorias(Porta, nomeArquivoBinario, "", false);

                // Any nonzero native return code is raised as an exception carrying that code, and
                // the catch below then removes the partial file.
                if (retorno != 0)
                {
                    throw new Exception(string.Format("Erro ao ler memórias do ECF - ({0})", retorno));
                }

                DllReadStatusData dadosStatus = new DllReadStatusData();

                // The status struct carries its own size, taken from its marshalled layout, and is
                // filled in before the first status call passes the struct by reference.
                dadosStatus.NTamanhoStatus = (uint)Marshal.SizeOf(dadosStatus);

                do
                {
                    // Polls every 100 ms and stops as soon as the reported state equals one of the
                    // four listed values; there is no attempt limit or timeout.
                    Thread.Sleep(100);

                    DLLReadStatus(ref dadosStatus);

                } while
                ((dadosStatus.NSituacaoAtual != 256) && // Status 0 - Aguardando
                 (dadosStatus.NSituacaoAtual != 512) && // Status 2 - Executando
                 (dadosStatus.NSituacaoAtual != 528) &&
                 (dadosStatus.NSituacaoAtual != 768)); // Status 3 - Transferindo
            }
            catch (Exception)
            {
                // Caso der alguma exceção ele exclui o arquivo
                if (File.Exists(nomeArquivoBinario))
                {
                    File.Delete(nomeArquivoBinario);
                }

                // Rethrows with the original stack trace after the cleanup.
                throw;
            }
        }

        protected virtual void GerarArquivoTextoMemoria(string nomeArquivoBinario, string nomeArquivoTexto, string dadoInicial, string dadoFinal, char tipoPeriodo, string numeroUsuario, string tipoLeitura)
        {
            // The binary dump must already be at this path; if it is missing, the method fails
            // before any native call is made.
            if (!File.Exists(nomeArquivoBinario))
            {
                throw new EcfArquivoNaoExisteException(nomeArquivoBinario);
            }

            try
            {
                // The range arguments are plain strings whose format depends on the caller: dates
                // for period type 'M', zero-padded counters for type 'C'.
                int retorno = DLLATO17GeraArquivo(nomeArquivoBinario, nomeArquivoTexto, dadoInicial, dadoFinal, tipoPeriodo, numeroUsuario, tipoLeitura);

                if (retorno != 0)
                {
                    throw new Exception(string.Format("Erro ao gerar arquivo - ({0})", retorno));
                }
            }
            catch (Exception)
            {
                // On failure both the binary and the text file are deleted, so the export can only
                // be retried after a new binary dump is written.
                if (File.Exists(nomeArquivoBinario))
                {
                    File.Delete(nomeArquivoBinario);
                }

                if (File.Exists(nomeArquivoTexto))
                {
                    File.Delete(nomeArquivoTexto);
                }

                throw;
            }
            finally
            {
                // Runs on success and on failure, and sets the floating-point control word through
                // the C runtime with fixed values after the native call.
                _controlfp(524319u, 16u);
            }
        }

        public override string GerarArquivoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFitaDetalhe)
        {
            var arqMemoriaFitaDetalheData = (EcfArquivoMemoriaFitaDetalheData)arquivoMemoriaFitaDetalhe;

            var nomeArquivoBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivoBinario);
            var nomeArquivoTexto = Path.Combine(CaminhoArquivos, arquivoMemoriaFitaDetalhe.NomeArquivo);

            // Dates are formatted year-month-day, and the detail-tape reading is requested with
            // period type 'M' and read type "MFD".
            var dadoInicial = arqMemoriaFitaDetalheData.DataInicial.FormatarData(FormatoData.AaMmDd);
            var dadoFinal = arqMemoriaFitaDetalheData.DataFinal.FormatarData(FormatoData.AaMmDd);

            GerarArquivoTextoMemoria(nomeArquivoBinario, nomeArquivoTexto, dadoInicial, dadoFinal, 'M', NumeroUsuario.ToString(), "MFD");

            return GerarArquivoMemoriaFitaDetalhe(arquivoMemoriaFitaDetalhe);
        }

        public override string GerarArquivoMemoriaFiscalCrz(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            var arqMemoriaFiscalCrz = (EcfArquivoMemoriaFiscalCrz)arquivoMemoriaFiscal;

            var nomeArquivoBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivoBinario);
            var nomeArquivoTexto = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivo);

            int inicio = arqMemoriaFiscalCrz.CrzInicial;
            // Counters are left-padded to four digits, so a CrzInicial of 7 becomes "0007"; a
            // larger value passes through unpadded.
            var dadoInicial = inicio.ToString().PadLeft(4, '0');
            inicio = arqMemoriaFiscalCrz.CrzFinal;
            var dadoFinal = inicio.ToString().PadLeft(4, '0');

            // The same read type "MF" is used as in the date variant below; only the period type
            // 'C' and the counter strings differ.
            GerarArquivoTextoMemoria(nomeArquivoBinario, nomeArquivoTexto, dadoInicial, dadoFinal, 'C', NumeroUsuario.ToString(), "MF");

            return GerarArquivoMemoriaFiscal(arquivoMemoriaFiscal);
        }

        public override string GerarArquivoMemoriaFiscalData(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            var arqMemoriaFiscalData = (EcfArquivoMemoriaFiscalData)arquivoMemoriaFiscal;

            var nomeArquivoBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivoBinario);
            var nomeArquivoTexto = Path.Combine(CaminhoArquivos, arquivoMemoriaFiscal.NomeArquivo);

            var dadoInicial = arqMemoriaFiscalData.DataInicial.FormatarData(FormatoData.AaMmDd);
            var dadoFinal = arqMemoriaFiscalData.DataFinal.FormatarData(FormatoData.AaMmDd);

            GerarArquivoTextoMemoria(nomeArquivoBinario, nomeArquivoTexto, dadoInicial, dadoFinal, 'M', NumeroUsuario.ToString(), "MF");

            return GerarArquivoMemoriaFiscal(arquivoMemoriaFiscal);
        }

        public override string GerarArquivoMemoriaTotalCoo(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            var arqMemoriaTotal = (EcfArquivoMemoriaTotalCoo)arquivoMemoriaTotal;

            var nomeArquivoBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivoBinario);
            var nomeArquivoTexto = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivo);

            int inicio = arqMemoriaTotal.CooInicial;
            // COO values are padded to six digits, for example 123 becomes "000123".
            var dadoInicial = inicio.ToString().PadLeft(6, '0');
            inicio = arqMemoriaTotal.CooFinal;
            var dadoFinal = inicio.ToString().PadLeft(6, '0');

            GerarArquivoTextoMemoria(nomeArquivoBinario, nomeArquivoTexto, dadoInicial, dadoFinal, 'C', NumeroUsuario.ToString(), "TDM");

            return GerarArquivoMemoriaTotal(arquivoMemoriaTotal);
        }

        public override string GerarArquivoMemoriaTotalData(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            var arqMemoriaTotal = (EcfArquivoMemoriaTotalData)arquivoMemoriaTotal;

            var nomeArquivoBinario = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivoBinario);
            var nomeArquivoTexto = Path.Combine(CaminhoArquivos, arquivoMemoriaTotal.NomeArquivo);

            // Unlike the other date exports, these dates are formatted month-day-year before being
            // sent with read type "TDM".
            var dadoInicial = arqMemoriaTotal.DataInicial.FormatarData(FormatoData.MesDiaAno);
            var dadoFinal = arqMemoriaTotal.DataFinal.FormatarData(FormatoData.MesDiaAno);

            GerarArquivoTextoMemoria(nomeArquivoBinario, nomeArquivoTexto, dadoInicial, dadoFinal, 'M', NumeroUsuario.ToString(), "TDM");

            return GerarArquivoMemoriaTotal(arquivoMemoriaTotal);
        }

        public override string GerarArquivoEspelhoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoEspelhoMemoriaFiscal)
        {
            var arqEspelho = (EcfArquivoEspelhoMemoriaFitaDetalheCoo)arquivoEspelhoMemoriaFiscal;

            LimparParametrosDoEcf();
            AdicionarParametro("COOFinal", arqEspelho.CooFinal);
            AdicionarParametro("COOInicial", arqEspelho.CooInicial);
            AdicionarParametro("Destino", "S");

            // The timeout scales with the number of COOs requested and never falls below 30. For
            // example, COOs 90 to 100 give 10, which is raised to 30.
            var diferenca = arqEspelho.CooFinal - arqEspelho.CooInicial;

            if (diferenca < 30)
            {
                diferenca = 30;
            }

            ConfigurarTimeOut(diferenca);

            // Parameters must be added before this command runs. Destination "S" is passed, and
            // the result is then read back through GerarArquivoMemoriaFita under the export's file
            // name.
            ExecutarComandoNoEcf("EmiteLeituraFitaDetalhe");

            GerarArquivoMemoriaFita(arquivoEspelhoMemoriaFiscal.NomeArquivo);

            return GerarArquivoEspelhoMemoriaFitaDetalhe(arquivoEspelhoMemoriaFiscal);
        }

        public override string GerarArquivoEspelhoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoEspelhoMemoriaFiscal)
        {
            var arqEspelho = (EcfArquivoEspelhoMemoriaFitaDetalheData)arquivoEspelhoMemoriaFiscal;

            var inicio = arqEspelho.DataInicial.Date;
            var fim = arqEspelho.DataFinal.Date;

            // Only whole days count, with ten units of timeout per day. A five-day range gives 50,
            // and a same-day range gives 0, which is raised to 30.
            var diferenca = (fim - inicio).Days * 10;

            LimparParametrosDoEcf();
            AdicionarParametro("DataFinal", arqEspelho.DataFinal);
            AdicionarParametro("DataInicial", arqEspelho.DataInicial);
            AdicionarParametro("Destino", "S");

            if (diferenca < 30)
            {
                diferenca = 30;
            }

            ConfigurarTimeOut(diferenca);

            ExecutarComandoNoEcf("EmiteLeituraFitaDetalhe");

            GerarArquivoMemoriaFita(arquivoEspelhoMemoriaFiscal.NomeArquivo);

            return GerarArquivoEspelhoMemoriaFitaDetalhe(arquivoEspelhoMemoriaFiscal);
        }

        public override void AbrirRelatorioGerencial(int id)
        {
            LimparParametrosDoEcf();
            // The report to open is chosen by its numeric code, which is sent as the only
            // parameter.
            AdicionarParametro("CodGerencial", id);

            ExecutarComandoNoEcf("AbreGerencial");
        }

        public override void FecharRelatorioGerencial()
        {
            LimparParametrosDoEcf();

            // The parameter list is cleared so that no leftover parameters from an earlier command
            // are sent with the generic document-close command.
            ExecutarComandoNoEcf("EncerraDocumento");
        }

        public override void ImprimirRelatorioGerencial(IList<string> linhas)
        {
            // Prints the lines through the same routine used for receipts, so it relies on a
            // management report having been opened first.
            ImprimirComprovante(linhas);
        }

        public override void AvancarLinhasRelatorioGerencial(int numeroLinhas)
        {
            // Each requested line is converted to 40 feed units, so 3 lines send an Avanco of 120.
            var avanco = numeroLinhas * 40;

            LimparParametrosDoEcf();
            AdicionarParametro("Avanco", avanco);

            ExecutarComandoNoEcf("AvancaPapel");
        }

        public override void EmitirSangria(decimal valor)
        {
            // Descriptions are compared after removing accents, lowercasing and stripping spaces,
            // hyphens and underscores. "Sangría" and "SAN-GRIA" therefore both match "sangria",
            // and the first match wins.
            var totalizadorSangria = TotalizadoresNaoFiscais.FirstOrDefault(e => e.Descricao.RemoveDiacritics().ToLowerInvariant().Replace(" ", "").Replace("-", "").Replace("_", "") == "sangria");

            if (totalizadorSangria != null)
            {
                EmitirSangria(totalizadorSangria.Descricao, valor);
            }
            else
            {
                throw new Exception("Não existe totalizador não fiscal 'Sangria'");
            }
        }

        private void EmitirSangria(string totalizadorDescricao, decimal valor)
        {
            // A withdrawal is a non-fiscal receipt with one item and no payment step, closed with
            // an empty list of promotional messages.
            AbrirComprovanteNaoFiscal();
            RegistrarItemComprovanteNaoFiscal(new EcfRegistrarItemComprovanteNaoFiscal { Descricao = totalizadorDescricao, Valor = valor });
            EncerrarComprovanteNaoFiscal(new List<IEcfMensagemPromocional>());
        }

        private void EmitirSuprimento(string totalizadorDescricao, decimal valor, IEcfEspeciePagamento especiePagamento)
        {
            AbrirComprovanteNaoFiscal();
            RegistrarItemComprovanteNaoFiscal(new EcfRegistrarItemComprovanteNaoFiscal { Descricao = totalizadorDescricao, Valor = valor });
            // Unlike a withdrawal, a deposit registers a payment with the given payment type
            // between the item and the closing step.
            EfetuarPagamentoComprovanteNaoFiscal(especiePagamento);
            EncerrarComprovanteNaoFiscal(new List<IEcfMensagemPromocional>());
        }

        public override void EmitirSuprimento(decimal valor)
        {
            // Uses the same description normalisation as the withdrawal lookup, here against
            // "suprimento".
            var totalizadorSuprimento = TotalizadoresNaoFiscais.FirstOrDefault(e => e.Descricao.RemoveDiacritics().ToLowerInvariant().Replace(" ", "").Replace("-", "").Replace("_", "") == "suprimento");

            if (totalizadorSuprimento != null)
            {
                // The cash payment type is matched only after removing accents and lowercasing.
                // Spaces and punctuation are not stripped here, so the description must read
                // exactly "dinheiro" apart from case and accents.
                var dinheiro = EspeciesPagamento.FirstOrDefault(e => e.Descricao.RemoveDiacritics().ToLowerInvariant() == "dinheiro");

                // The deposit amount is written onto the shared payment-type object itself before
                // that object is passed in as the payment.
                dinheiro.Valor = valor;

                EmitirSuprimento(totalizadorSuprimento.Descricao, valor, dinheiro);
            }
            else
            {
                throw new Exception("Não existe totalizador não fiscal 'Suprimento'");
            }
        }
    }
}
