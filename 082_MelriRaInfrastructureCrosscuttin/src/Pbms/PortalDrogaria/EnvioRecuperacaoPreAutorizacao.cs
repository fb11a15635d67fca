/*
 * Builds the request that asks Portal Drogaria to recover a pre-authorization, as a fluent
 * builder. Each Com* method stores one value, sometimes formatted first, and returns the same
 * instance so calls can be chained. ObterArquivo copies those values and the fixed codes into an
 * EnvioRecuperacaoPreAutorizacaoReq and returns that object's content lines. The response type
 * named in the base class, RespostaRecuperacaoPreAutorizacao, reads what comes back. The file name
 * combines the sequence number and the terminal code, so set both before asking for the name.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms.PortalDrogaria
{
    public class EnvioRecuperacaoPreAutorizacao : ArquivoPbm<EnvioRecuperacaoPreAutorizacao, RespostaRecuperacaoPreAutorizacao>
    {
        /// <summary>
        /// Fixed values sent with every request: message 0100, processing code 800500, message
        /// format 003 and currency REA.
        /// </summary>
        public string CodigoMensagem => "0100";

        public string CodigoProcessamento => "800500";

        public string NumeroAutorizacao { get; protected set; }

        public string Operadora { get; protected set; }

        public string CodigoFormatoMensagens => "003";

        public string CnpjEstabelecimento { get; protected set; }

        public string CodigoTerminal { get; protected set; }

        public string HoraLocal { get; protected set; }

        public string DataLocal { get; protected set; }

        public string NumeroCartao { get; protected set; }

        public string Moeda => "REA";

        public string DadosComplementares { get; protected set; }

        /// <summary>
        /// Stays 0 unless ComIndicadorContinuacao is called, and it is sent as Continuacao.
        /// </summary>
        public int IndicadorContinuacao { get; protected set; }

        /// <summary>
        /// No function code is used here, because ObterNomeArquivo builds the file name itself.
        /// </summary>
        public override string Funcao => string.Empty;

        public override string ObterNomeArquivo()
        {
            // For example, sequence 42 and terminal "7" give "000042_007.001". A value that was
            // never set interpolates as an empty segment.
            return $"{NumeroSequencial}_{CodigoTerminal}.001";
        }

        public override bool ValidarArquivo(IEnumerable<string> retorno)
        {
            // Accepts any returned lines, so this step rejects no response.
            return true;
        }

        protected override IEnumerable<string> ObterArquivo()
        {
            // The local NSU is taken from NumeroSequencial and the administrator NSU from
            // NumeroAutorizacao, so the field names differ between this class and the request
            // object.
            var arquivo = new EnvioRecuperacaoPreAutorizacaoReq
            {
                CodigoMensagem = CodigoMensagem,
                CodigoProcesso = CodigoProcessamento,
                NsuEstabelecimento = NumeroSequencial,
                NomeOperadora = Operadora,
                NsuAdministradora = NumeroAutorizacao,
                CodigoFormatoMensagens = CodigoFormatoMensagens,
                CnpjEstabelecimento = CnpjEstabelecimento,
                CodigoTerminal = CodigoTerminal,
                HoraLocal = HoraLocal,
                DataLocal = DataLocal,
                NumeroCartao = NumeroCartao,
                Moeda = Moeda,
                DadosComplementares = DadosComplementares,
                Continuacao = IndicadorContinuacao
            };

            // Returns the line list held inside the request's Conteudo.
            return arquivo.Conteudo.Conteudo;
        }

        public EnvioRecuperacaoPreAutorizacao ComNumeroSequencial(int numeroSequencial)
        {
            // The "000000" format pads to six digits, so 42 becomes "000042". Values above 999999
            // keep all their digits, and negatives keep their sign.
            NumeroSequencial = numeroSequencial.ToString("000000");
            return this;
        }

        public EnvioRecuperacaoPreAutorizacao ComOperadora(string operadora)
        {
            Operadora = operadora;
            return this;
        }

        public EnvioRecuperacaoPreAutorizacao ComNumeroAutorizacao(string numeroAutorizacao)
        {
            NumeroAutorizacao = numeroAutorizacao;
            return this;
        }

        public EnvioRecuperacaoPreAutorizacao ComCnpjEstabelecimento(string cnpjEstabelecimento)
        {
            CnpjEstabelecimento = cnpjEstabelecimento;
            return this;
        }

        public EnvioRecuperacaoPreAutorizacao ComCodigoTerminal(string codigoTerminal)
        {
            // The terminal code is left-padded to three characters with '0', so "7" becomes "007".
            // That padded value also goes into the file name.
            CodigoTerminal = codigoTerminal.PreencherComCaractereEsquerda(3, '0');
            return this;
        }

        public EnvioRecuperacaoPreAutorizacao ComHoraLocal(DateTime horaLocal)
        {
            // Only the time portion is stored, in the helper's SomenteHora format.
            HoraLocal = horaLocal.FormatarHora(FormatoHora.SomenteHora);
            return this;
        }

        public EnvioRecuperacaoPreAutorizacao ComDataLocal(DateTime dataLocal)
        {
            // Only the date is stored, as day, month and abbreviated year without slashes.
            DataLocal = dataLocal.FormatarData(FormatoData.DiaMesAnoSemBarraAbreviado);
            return this;
        }

        public EnvioRecuperacaoPreAutorizacao ComNumeroCartao(string numeroCartao)
        {
            NumeroCartao = numeroCartao;
            return this;
        }

        public EnvioRecuperacaoPreAutorizacao ComDadosComplementares(string dadosComplementares)
        {
            DadosComplementares = dadosComplementares;
            return this;
        }

        public EnvioRecuperacaoPreAutorizacao ComIndicadorContinuacao(int indicadorContinuacao)
        {
            IndicadorContinuacao = indicadorContinuacao;
            return this;
        }
    }
}
