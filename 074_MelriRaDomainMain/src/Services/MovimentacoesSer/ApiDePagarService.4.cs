using MelriRa.Application.Main.Dto.Financeiro.ApiDePagar;
using MelriRa.Application.Main.Dto.Financeiro.ApiDePagar.DePara;
using MelriRa.Infrastructure.Crosscutting.Adapter;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Banco;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Transferencia;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Security.Authentication;
using System.Threading.Tasks;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    /// <summary>
    ///	Classe de serviço da API de Pagar.
    /// </summary>
    public partial class ApiDePagarService : IDisposable
    {
        #region Boletos

        #region  > Alteração

        /// <summary>
        /// Permite alterar a data de vencimento de um boleto
        /// </summary>
        /// <param name="idBoleto">Id Boleto</param>
        /// <param name="dataVencimento">Data vencimento</param>
        /// <param name="idempotencyKey">Se usar o mesmo 'idempotencyKey' para o mesmo endpoint, o retorno da alteração será o mesmo, pois o sistema entende que já foi concluída e depois de 24h ela irá exipirar</param>
        /// <returns>Alteração Response</returns>
        public async Task<AlteracaoResponse> AlterarBoleto(string idBoleto, DateTime dataVencimento, string idempotencyKey = "")
        {
            try
            {
                // The due date goes through HelperDate.ParaDataString, so the format sent to the
                // platform is set there and not by the DateTime passed in.
                var request = global::MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto.AlterarBoleto.Criar()
                    .ComIdBoleto(idBoleto)
                    .ComDataVencimento(HelperDate.ParaDataString(dataVencimento));

                // An empty or null key gets a fresh Guid, so each such call counts as a new
                // change; passing the same key again within 24h returns the first result instead
                // of applying the change twice.
                var response = await m_apiDePagar.PostTransacaoV2Async<AlteracaoResponse>(request, (string.IsNullOrEmpty(idempotencyKey) ? Guid.NewGuid().ToString() : idempotencyKey));

                return response;
            }
            catch (Exception ex)
            {
                // The label identifies the operation in the log; each method uses its own label so
                // failures can be told apart.
                LoggerFactory.CreateLog().LogError("Alterar Vencimento Boleto", ex);

                throw;
            }
        }
        #endregion

        #region  > Baixa                       

        /// <summary>
        /// Permite baixar o boleto como Pago.
        /// </summary>
        /// <param name="idBoleto">Id Boleto</param>
        /// <returns>BaixaResponse</returns>
        public async Task<BaixaResponse> BaixarBoleto(string idBoleto)
        {
            try
            {
                var request = global::MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto.BaixarBoleto.Criar().ComIdBoleto(idBoleto);

                // Unlike AlterarBoleto, this uses PostAsync with no idempotency key, so repeating
                // the call after a timeout sends a second request.
                var response = await m_apiDePagar.PostAsync<BaixaResponse>(request);

                return response;
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Baixa Boleto", ex);

                throw;
            }
        }
        #endregion

        #endregion

        #region Conta

        /// <summary>
        /// Método para efetuar a busca dos bancos homologados na DePagar
        /// </summary>
        /// <returns>Lista de bancos homologados</returns>
        public async Task<BancosHomologadosResponse> ObterBancosHomologadosDePagarAsync()
        {
            try
            {
                var request = ObterListaBancosHomologados.Criar();

                var response = await m_apiDePagar.GetAsync<BancosHomologadosResponse>(request);

                return response;
            }
            catch (Exception ex)
            {
                LoggerFactory.CreateLog().LogError("Obter bancos homologados", ex);

                throw;
            }
        }
        #endregion
        #region Listas

        #endregion
    }
}
