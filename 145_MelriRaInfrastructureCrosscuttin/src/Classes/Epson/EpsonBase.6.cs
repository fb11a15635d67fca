/*
 * Adds to the Epson fiscal printer driver the commands that register payment kinds and management
 * reports, open the cash drawer, read counters and parse the last Z reduction, each carried out
 * through EpsonDeclaracoes calls. After most commands TratarRetornoDoComando queries the printer
 * status, sets TampaAberta, FimPapel, PoucoPapel and Ligado, and turns set status flags or a
 * nonzero hex error code into exceptions. ExecutarComando retries an action that returns 1 before
 * handing off to that check. ObterDadosUltimaReducaoZ fills a recovered reduction record from
 * fixed offsets in a device buffer plus values the instance already holds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    public partial class EpsonBase : EcfDefault
    {
        public override void CadastrarEspeciePagamento(bool permiteVinculado, string descricao)
        {
            // Takes the text from index 0 with length 15 before both the base registration and the
            // length check.
            descricao = descricao.CopiarTexto(/* index*/ 0, 15, true);

            // Here the base registration runs before the length check, whereas
            // CadastrarRelatorioGerencial checks first.
            base.CadastrarEspeciePagamento(permiteVinculado, descricao);

            if (descricao.Length > 15)
                throw new EcfInformacaoInvalidaException("Máx. 15 caracteres");

            // The returned code goes to TratarRetornoDoComando, which raises if the printer status
            // then reports a problem.
            var direct = EpsonDeclaracoes.EPSON_Config_Forma_PagamentoEX(permiteVinculado, descricao);
            TratarRetornoDoComando(direct);
        }

        public override void CadastrarRelatorioGerencial(string descricao)
        {
            descricao = descricao.CopiarTexto(/* index */ 0, 15, true);

            if (descricao.Length > 15)
                throw new EcfInformacaoInvalidaException("Máx. 15 caracteres");

            base.CadastrarRelatorioGerencial(descricao);

            var direct = EpsonDeclaracoes.EPSON_Config_Relatorio_Gerencial(descricao);
            TratarRetornoDoComando(direct);
        }

        /// <summary>
        /// Abre a gaveta de dinheiro
        /// </summary>
        public override void AcionarGaveta()
        {
            var retorno = EpsonDeclaracoes.EPSON_Impressora_Abrir_Gaveta();
            TratarRetornoDoComando(retorno);
        }

        /// <summary>
        /// Refreshes the management reports first, then returns the counter of the matching
        /// report, or 0 if none matches.
        /// </summary>
        public override int RetornarCer(int sequencia)
        {
            CarregarRelatoriosGerenciais();

            return RelatoriosGerenciais.FirstOrDefault(_ => _.Id == sequencia)?.Contador ?? 0;
        }

        /// <summary>
        /// Refreshes the non-fiscal totalizers first, then returns the counter of the matching
        /// totalizer, or 0 if none matches.
        /// </summary>
        public override int RetornarCon(int sequencia)
        {
            CarregarTotalizadoresNaoFiscais();

            return TotalizadoresNaoFiscais.FirstOrDefault(_ => _.Id == sequencia)?.Contador ?? 0;
        }

        /// <summary>
        /// Obtém um trecho dos contadores da impressora
        /// </summary>
        /// <param name="inicio"></param>
        /// <param name="tamanho"></param>
        /// <returns></returns>
        private string ObterContador(int inicio, int tamanho = 6)
        {
            // The call fills this buffer, and ObterContador slices it by start position and
            // length.
            var contador = new StringBuilder(85); // 85 bytes de tamanho
            EpsonDeclaracoes.EPSON_Obter_Contadores(contador);
            try
            {
                // If slicing throws, for example when the text is shorter than inicio plus tamanho
                // and CopiarTexto rejects that, the caller gets an empty string.
                return contador.ToString().CopiarTexto(inicio, tamanho);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same status query as TratarRetornoDoComando, but failures are swallowed and only the
        /// status flags are updated, so printer errors never raise here; codigoRetorno is not read.
        /// </summary>
        protected void TratarRetornoDoComandoSemLancarExcecao(int codigoRetorno)
        {
            var status = new StringBuilder(17);
            var fiscalStatus = new StringBuilder(17);
            var printerStatus = new StringBuilder(5);
            var mensagemErro = new StringBuilder(101);

            try
            {
                EpsonDeclaracoes.EPSON_Obter_Estado_ImpressoraEX(status, fiscalStatus, printerStatus, mensagemErro);
            }
            catch { }

            // If the query threw, status stays empty and AtualizarEstadoImpressora returns without
            // touching the flags.
            this.AtualizarEstadoImpressora(status.ToString().Trim());
        }

        /// <summary>
        /// Status positions: 0 is '0' when powered on, 2 is the lid, 14 is paper out and 15 is low
        /// paper, so a non-empty string needs at least 16 characters.
        /// </summary>
        private void AtualizarEstadoImpressora(string retorno)
        {
            if (string.IsNullOrEmpty(retorno))
                return;

            TampaAberta = retorno[2] == '1';
            FimPapel = retorno[14] == '1';
            PoucoPapel = retorno[15] == '1';
            Ligado = retorno[0] == '0';
        }

        public override void TratarRetornoDoComando(int codigoRetorno)
        {
            StringBuilder status = new StringBuilder(17);
            StringBuilder fiscalStatus = new StringBuilder(17);
            StringBuilder printerStatus = new StringBuilder(5);
            StringBuilder mensagemErro = new StringBuilder(101);
            int retornoComando;
            try
            {
                retornoComando = EpsonDeclaracoes.EPSON_Obter_Estado_ImpressoraEX(status, fiscalStatus, printerStatus, mensagemErro);
            }
            catch 
            {
                // An exception from the query is treated like a nonzero result, so both end in the
                // communication error below.
                retornoComando = 1;
            }

            if (retornoComando != 0)
                throw new Exception("Erro de comunicação.");

            // Status flags are checked before the hex error code, so a power-off or open lid is
            // reported ahead of the printer's own message.
            TratarRetornoImpressora(status.ToString().Trim());
            ValidarErroImpressora(printerStatus.ToString().Trim(), mensagemErro.ToString().Trim());
        }
        public void ExecutarComando(Func<int> acao)
        {
            // At most five calls: after the fifth failure the counter is 6 and the loop breaks. A
            // result other than 0 or 1 ends the loop after one call, one sleep and one log line.
            int contadorTentativas = 1;
            int retornoTentativa = 1;

            while (retornoTentativa == 1)
            {
                if (contadorTentativas > 5)
                    break;

                retornoTentativa = acao();

                if (retornoTentativa == 0)
                    break;

                // Each failed try waits 100 ms and logs the method, the try number and the result
                // before retrying.
                Thread.Sleep(100);
                LoggerFactory.CreateLog().LogInfo(string.Format("ExecutarComandoNoEcf - {0} - Tentativa #{1} - Retorno: {2}", acao.Method, contadorTentativas, retornoTentativa));

                contadorTentativas++;
            }

            // The final result is passed on, but TratarRetornoDoComando decides from a fresh
            // status query.
            TratarRetornoDoComando(retornoTentativa);
        }

        private void TratarRetornoImpressora(string retorno)
        {
            if (string.IsNullOrEmpty(retorno))
                return;

            TampaAberta = retorno[2] == '1';
            FimPapel = retorno[14] == '1';
            PoucoPapel = retorno[15] == '1';
            Ligado = retorno[0] == '0';

            // Exceptions follow a fixed order: off, print error, lid, paper end; low paper only
            // sets PoucoPapel.
            if (retorno[0] == '1')
                throw new Exception("Ecf desligado!");

            if (retorno[1] == '1')
                throw new Exception("Erro de impressão!");

            if (TampaAberta)
                throw new Exception("Tampa aberta!");

            if (FimPapel)
                throw new Exception("Fim de papel!");
        }

        private static void ValidarErroImpressora(string codigo, string mensagem)
        {
            // The code is read as hex, so "0000" passes and "0102" (258) raises with the printer's
            // message.
            if (int.Parse(codigo, NumberStyles.HexNumber) > 0)
                throw new Exception(mensagem);
        }

        protected override IEcfDadosReducaoZ ObterDadosUltimaReducaoZ(IEcfDadosReducaoZ dadosReducaoZXml)
        {
            // If the read fails, this empty record is returned with no fields set.
            var dadosReducaoZ = new EcfDadosRecuperadosReducaoZ();
            // Capacity covers the last field read, which ends at offset 1163 plus 4.
            var buffer = new StringBuilder(1168); // 1168 bytes de tamanho

            try
            {
                EpsonDeclaracoes.EPSON_Obter_Dados_Ultima_RZ(buffer);
            }
            catch
            {
                return dadosReducaoZ;
            }

            dadosReducaoZ.GrandeTotal = GrandeTotal;
            dadosReducaoZ.NumeroFabricacao = NumeroFabricacao ?? string.Empty;
            dadosReducaoZ.Marca = Marca.ToString();
            dadosReducaoZ.VersaoSB = VersaoSoftwareBasico;
            dadosReducaoZ.MfAdicional = LetraMf ?? string.Empty;
            dadosReducaoZ.Modelo = Modelo;

            string dados1 = buffer.ToString();

            // The movement date sits at the buffer's end as DDMMYYYY from 1159; a zero day or
            // month makes the DateTime constructor throw.
            dadosReducaoZ.DataMovimento = new DateTime(dados1.CopiarTexto(1163, 4).ToInt(), // ano
                                                       dados1.CopiarTexto(1161, 2).ToInt(), // mes
                                                       dados1.CopiarTexto(1159, 2).ToInt()); // dia
            // The timestamp sits at the start as DDMMYYYY at 0 to 7 and HHMMSS at 8 to 13.
            dadosReducaoZ.DataHora = new DateTime(dados1.CopiarTexto(4, 4).ToInt(), // ano
                                              dados1.CopiarTexto(2, 2).ToInt(), // mes
                                              dados1.CopiarTexto(0, 2).ToInt(), // dia
                                              dados1.CopiarTexto(8, 2).ToInt(), // hora
                                              dados1.CopiarTexto(10, 2).ToInt(), // minuto
                                              dados1.CopiarTexto(12, 2).ToInt()); // segundo
            dadosReducaoZ.Crz = dados1.CopiarTexto(26, 6).ToInt();
            dadosReducaoZ.NumeroInicioEpromReducao = dados1.CopiarTexto(32, 6).ToInt();
            dadosReducaoZ.OrdemPagamento = dados1.CopiarTexto(20, 6).ToInt();
            // Joins 16 integer digits at 86 with 2 decimal digits at 102, e.g. "0000000000001234"
            // and "56" give "0000000000001234,56".
            dadosReducaoZ.VendaBruta = (dados1.CopiarTexto(86, 16) + "," + dados1.CopiarTexto(102, 2)).ToDecimal(2, 0);

            try
            {
                var sbTotJornada = new StringBuilder(602);
                // Uses the instance's Crz, not the value just parsed; on success VendaBruta is
                // replaced by 12 integer and 2 decimal digits from offsets 16 and 28, and on
                // failure the buffer value stays.
                EpsonDeclaracoes.EPSON_Obter_Total_JornadaEX("T", this.Crz.ToString(), sbTotJornada);
                var TotJornada = sbTotJornada.ToString();

                dadosReducaoZ.VendaBruta = (TotJornada.CopiarTexto(16, 12) + "," + TotJornada.CopiarTexto(28, 2)).ToDecimal(2, 0);
            }
            catch { }

            // Totalizer values start at offset 383, 17 characters each; skipped rates take no
            // slot, so the first two qualifying rates read 383 to 399 and 400 to 416.
            int baseOfInitialParse = 383;

            dadosReducaoZ.Totalizadores = new List<IEcfAliquota>(Aliquotas);

            foreach (var aliquota in dadosReducaoZ.Totalizadores)
            {
                switch (aliquota.Tipo)
                {
                    case Tributacao.Cancelamento:
                    case Tributacao.Desconto:
                    case Tributacao.Nao_Incidencia:
                        continue;
                }

                switch (aliquota.Tipo)
                {
                    case Tributacao.Acrescimo:
                    case Tributacao.Arredondamento:
                    case Tributacao.ISSQN_ou_Valor_Fixo:
                        continue;
                }

                // Rates without an index are skipped and do not advance the offset.
                if (string.IsNullOrEmpty(aliquota.Indice))
                    continue;

                aliquota.Valor = this.ConverterValor(dados1.CopiarTexto(baseOfInitialParse, 17));
                baseOfInitialParse += 17;
            }

            // These lists are copied from the instance's current collections, not parsed from the
            // buffer.
            dadosReducaoZ.RelatoriosGerenciais = new List<IEcfRelatorioGerencial>(RelatoriosGerenciais);
            dadosReducaoZ.TotalizadoresNaoFiscais = new List<IEcfComprovanteNaoFiscal>(TotalizadoresNaoFiscais);
            dadosReducaoZ.EspeciesPagamento = new List<IEcfEspeciePagamento>(this.EspeciesPagamento);

            return dadosReducaoZ;
        }

        /// <summary>
        /// The first 15 characters become the integer part and the last 2 the decimals, e.g.
        /// "00000000000012345" becomes "000000000000123,45".
        /// </summary>
        private decimal ConverterValor(string valor)
            => (valor.CopiarTexto(0, 15) + "," + valor.CopiarTexto(15, 2)).ToDecimal(2, 0);

        public override void ImprimirCodigoBarras(string informacao)
        {
            var retornoComando = EpsonDeclaracoes.EPSON_NaoFiscal_Imprimir_Codigo_Barras(4 /* padrão CODE39 */, /* altura: padrão 100 bytes*/ 100,
                /* largura */ 2, /* posição */ 2, /* HRI */ 0, informacao);
            TratarRetornoDoComando(retornoComando);
        }
        /// <summary>
        /// Sends Md5 and IdAplicativo and returns the raw code without passing it to
        /// TratarRetornoDoComando.
        /// </summary>
        private int ConfigurarMensagemAplicacao()
            => EpsonDeclaracoes.EPSON_Config_Mensagem_Aplicacao(this.Md5, this.IdAplicativo);
    }
}
