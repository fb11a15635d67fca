/*
 * Defines the contract for a TEF gerenciador integration: the request, response, status and temp
 * file paths, the directory and executable names, state flags, the Req and Resp objects, and the
 * operations the owning code invokes. Most operations return bool to report their outcome, while
 * Cnf, GravarLog and the setup methods return void.
 */
namespace MelriRa.Infrastructure.Crosscutting.Tef.Interfaces
{
    using MelriRa.Infrastructure.Crosscutting.Tef.Classes;
    using MelriRa.Infrastructure.Crosscutting.Tef.Types;
    using System;
    using System.Collections.Generic;

    public interface ITef
    {
        #region Propriedades

        string ArquivoReq { get; set; }

        string ArquivoResp { get; set; }

        string ArquivoSts { get; set; }

        string ArquivoTemp { get; set; }

        /// <summary>
        /// Get-only, like NumeroVias, Req and Resp, so code holding an ITef can read these values
        /// but cannot set them.
        /// </summary>
        bool AguardandoResposta { get; }

        bool AutoAtivarGerenciadorPadrao { get; set; }

        string DiretorioTef { get; set; }

        bool Habilitado { get; set; }

        bool Inicializado { get; set; }

        string Nome { get; set; }

        string NomeExecutavelGerenciadorPadrao { get; set; }

        string NomeExecutavelGerenciadorPadraoSecundario { get; set; }

        string NomeExecutavelGerenciadorPadraoTerciario { get; set; }

        int NumeroVias { get; }

        TefReq Req { get; }

        TefResp Resp { get; }

        TefTipo.GerenciadorPadrao Tipo { get; set; }

        #endregion

        #region Métodos

        /// <summary>
        /// The optional-parameter defaults below are taken from this interface whenever the call
        /// site is typed as ITef, whatever defaults an implementation declares.
        /// </summary>
        bool Adm();

        void AtivarGerenciadorPadrao();

        void Atv();

        void CancelarTransacoesPendentesDefault();

        /// <summary>
        /// Only valor and indiceEspeciePagamentoEcf are required; when omitted, the cheque text
        /// fields default to empty strings, tipoPessoa to 'F' and dataCheque to DateTime.MinValue.
        /// </summary>
        bool Chq(
            decimal valor,
            string indiceEspeciePagamentoEcf,
            string documentoVinculado = "",
            string cmc7 = "",
            char tipoPessoa = 'F',
            string documentoPessoa = "",
            DateTime dataCheque = default(DateTime),
            string banco = "",
            string agencia = "",
            string agenciaDc = "",
            string conta = "",
            string contaDc = "",
            string cheque = "",
            string chequeDc = "",
            string compensacao = "");

        /// <summary>
        /// Unlike the other operations, every parameter here is required, including
        /// forcarCancelamento.
        /// </summary>
        bool Cnc(
            string rede,
            string nsu,
            DateTime dataHoraTransacao,
            decimal valor,
            bool forcarCancelamento);

        /// <summary>
        /// Returns void, so no outcome comes back through the return value; when omitted, tentativa
        /// defaults to 0 and documentoVinculado to an empty string.
        /// </summary>
        void Cnf(
            string rede,
            string nsu,
            int id,
            string finalizacao,
            string documentoVinculado = "",
            int tentativa = 0);

        /// <summary>
        /// A call that omits tefCombustiveis passes null, and an omitted moeda is 0.
        /// </summary>
        bool Crt(
            decimal valor,
            string indiceEspeciePagamentoEcf,
            string documentoVinculado = "",
            int moeda = 0,
            IEnumerable<TefCombustivel> tefCombustiveis = null);

        bool CartDigi(
            decimal valor,
            string indiceEspeciePagamentoEcf,
            string documentoVinculado = "",
            int moeda = 0);

        /// <summary>
        /// An omitted valor arrives as 0, not as a missing value.
        /// </summary>
        bool Ncn(
            string rede,
            string nsu,
            string finalizacao,
            decimal valor = 0,
            string documentoVinculado = "");

        void GravarLog(string informacao);

        void Inicializar();

        #endregion
    }
}
