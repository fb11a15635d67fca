/*
 * Assembles a payment-transaction send request for the PBM portal through chained Com… setters,
 * each returning the same instance. Message code, processing code, message format and currency are
 * fixed constants, and the caller supplies the rest, with sequence number, terminal code, time and
 * date normalised as they are set. ObterArquivo copies every value into a new
 * EnvioTransacaoPagamentoReq, whose setters fill a field-numbered record, and returns that
 * record's lines.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class EnvioTransacaoPagamento : ArquivoPbm<EnvioTransacaoPagamento, RespostaTransacaoPagamento>
    {
        public string CodigoMensagem => "0200";

        public string CodigoProcessamento => "900300";

        public string Operadora { get; protected set; }

        public string CodigoFormatoMensagens => "003";

        public string CnpjEstabelecimento { get; protected set; }

        public string CodigoTerminal { get; protected set; }

        public string HoraLocal { get; protected set; }

        public string DataLocal { get; protected set; }

        public string NumeroCartao { get; protected set; }

        public string Moeda => "REA";

        public decimal ValorTransacaoPagamento { get; protected set; }

        public string DadosComplementares { get; protected set; }

        public long NumeroDocumentoFiscal { get; protected set; }

        public string Cmc7 { get; protected set; }

        public override string Funcao => string.Empty;

        /// <summary>
        /// Joins the six-digit sequence number and the stored terminal code, so sequence 42 gives a
        /// name starting "000042_"; both should be set before the name is asked for.
        /// </summary>
        public override string ObterNomeArquivo() => $"{NumeroSequencial}_{CodigoTerminal}.001";

        /// <summary>
        /// Every response is accepted, since no check is made on the returned lines.
        /// </summary>
        public override bool ValidarArquivo(IEnumerable<string> retorno) => true;

        /// <summary>
        /// Initializer assignments run in the order written, and each Req setter writes into the
        /// record immediately, so this list fixes the order of writes; the final .Conteudo.Conteudo
        /// reaches the record's lines.
        /// </summary>
        protected override IEnumerable<string> ObterArquivo() => new EnvioTransacaoPagamentoReq()
        {
            CodigoMensagem = CodigoMensagem,
            CodigoProcesso = this.CodigoProcessamento,
            NsuEstabelecimento = this.NumeroSequencial,
            NomeOperadora = this.Operadora,
            CodigoFormatoMensagens = this.CodigoFormatoMensagens,
            CnpjEstabelecimento = this.CnpjEstabelecimento,
            CodigoTerminal = this.CodigoTerminal,
            HoraLocal = this.HoraLocal,
            DataLocal = this.DataLocal,
            NumeroCartao = this.NumeroCartao,
            Moeda = this.Moeda,
            ValorTransacaoPagamento = this.ValorTransacaoPagamento,
            DadosComplementares = this.DadosComplementares,
            NumeroDocumentoFiscal = this.NumeroDocumentoFiscal,
            Cmc7 = this.Cmc7
        }.Conteudo.Conteudo;

        public EnvioTransacaoPagamento ComNumeroSequencial(int numeroSequencial)
        {
            // The custom pattern "000000" turns 42 into "000042"; values above 999999 keep all
            // their digits, and negatives get a leading minus, as in "-000005".
            NumeroSequencial = numeroSequencial.ToString("000000");
            return this;
        }

        public EnvioTransacaoPagamento ComOperadora(string operadora)
        {
            Operadora = operadora;
            return this;
        }

        public EnvioTransacaoPagamento ComCnpjEstabelecimento(string cnpjEstabelecimento)
        {
            CnpjEstabelecimento = cnpjEstabelecimento;
            return this;
        }

        public EnvioTransacaoPagamento ComCodigoTerminal(string codigoTerminal)
        {
            // The code goes through HelperString.PreencherComCaractereEsquerda with length 3 and
            // fill '0' before storing, so this processed form is what reaches both the record and
            // the file name.
            CodigoTerminal = HelperString.PreencherComCaractereEsquerda(codigoTerminal, 3, '0');
            return this;
        }

        public EnvioTransacaoPagamento ComHoraLocal(DateTime horaLocal)
        {
            // Kept as the text HelperTime.FormatarHora returns, because the request carries the
            // time as a string.
            HoraLocal = HelperTime.FormatarHora(horaLocal);
            return this;
        }

        public EnvioTransacaoPagamento ComDataLocal(DateTime dataLocal)
        {
            // Kept as the text HelperDate.FormatarData returns, for the same reason as the time.
            DataLocal = HelperDate.FormatarData(dataLocal);
            return this;
        }

        public EnvioTransacaoPagamento ComNumeroCartao(string numeroCartao)
        {
            NumeroCartao = numeroCartao;
            return this;
        }

        public EnvioTransacaoPagamento ComValorTransacaoPagamento(decimal valorTransacaoPagamento)
        {
            ValorTransacaoPagamento = valorTransacaoPagamento;
            return this;
        }

        public EnvioTransacaoPagamento ComDadosComplementares(string dadosComplementares)
        {
            DadosComplementares = dadosComplementares;
            return this;
        }

        public EnvioTransacaoPagamento ComNumeroDocumentoFiscal(long numeroDocumentoFiscal)
        {
            NumeroDocumentoFiscal = numeroDocumentoFiscal;
            return this;
        }

        public EnvioTransacaoPagamento ComCmc7(string cmc7)
        {
            Cmc7 = cmc7;
            return this;
        }
    }
}
