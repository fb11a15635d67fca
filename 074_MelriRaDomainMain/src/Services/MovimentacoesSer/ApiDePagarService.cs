using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Authentication;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Boleto;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Banco;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Conta;
using MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay;
using MelriRa.Infrastructure.Data.Core.NoOrm;
using System.Collections.Generic;
using System.Threading.Tasks;
using System;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using System.Text.RegularExpressions;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    [DoNotVirtualize]
    public partial class ApiDePagarService : IDisposable
    {
        /// <summary>
        /// The single client every public method delegates to; it is set in the constructor and
        /// cleared only by Dispose.
        /// </summary>
        private ApiDePagar _apiDePagar;

        /// <summary>
        /// Both arguments are dereferenced right away, so a null Configuracao or
        /// ConfiguracaoServidor throws before any client exists.
        /// </summary>
        public ApiDePagarService(Configuracao configuracao, ConfiguracaoServidor configuracaoServidor)
        {
            _apiDePagar = new ApiDePagar(ObterCredenciais(configuracao), configuracaoServidor.Proxy);
        }

        public async Task<BoletoResponse> CriarBoleto(RecebimentoDto boleto, string cnpj, string idempotencyKey)
        {
            return await _apiDePagar.CriarBoleto(boleto, cnpj, idempotencyKey);
        }

        public async Task<BoletoResponse> ObterBoleto(string idBoleto)
        {
            return await _apiDePagar.ObterBoleto(idBoleto);
        }

        /// <summary>
        /// The default of 25 seconds applies when the caller passes no timeout; the value and
        /// afterVersion are passed through untouched.
        /// </summary>
        public async Task<BoletoResponse> AguardarEmissaoBoleto(string idTransacao, int afterVersion, int timeoutSegundos = 25)
        {
            return await _apiDePagar.AguardarEmissaoBoleto(idTransacao, afterVersion, timeoutSegundos);
        }

        public async Task<AlteracaoResponse> AlterarVencimentoBoleto(string idBoleto, DateTime dataVencimento, string idempotencyKey)
        {
            return await _apiDePagar.AlterarVencimentoBoleto(idBoleto, dataVencimento, idempotencyKey);
        }

        public async Task<BaixaResponse> EfetuarBaixaBoleto(string idBoleto)
        {
            return await _apiDePagar.EfetuarBaixaBoleto(idBoleto);
        }

        public async Task<IEnumerable<ContasDto>> ObterBancos()
        {
            return await _apiDePagar.ObterBancos();
        }

        public async Task<BancosHomologadosResponse> ObterBancosHomologados()
        {
            return await _apiDePagar.ObterBancosHomologados();
        }

        public async Task<CreditosResponse> ObterCreditosDePagar()
        {
            return await _apiDePagar.ObterCreditosDePagar();
        }

        public async Task<List<BoletoResponse>> SincronizarBoletos()
        {
            return await _apiDePagar.SincronizarBoletos();
        }

        public async Task ConfirmarBoletosSincronizados(IEnumerable<Transacoes> transacoes) => await _apiDePagar.ConfirmarBoletosSincronizados(transacoes);

        #region Shipay

        public async Task<CarteirasShipayResponse> ObterCarteirasShipay()
        {
            return await _apiDePagar.ObterCarteirasShipay();
        }

        public async Task<CobrancaShipayResponse> CriarCobrancaShipay(CreateCobrancaShipay cobranca)
        {
            return await _apiDePagar.CriarCobrancaShipay(cobranca);
        }

        public async Task<CobrancaShipayResponse> ConsultarCobrancaShipay(string idCobranca)
        {
            return await _apiDePagar.ConsultarCobrancaShipay(idCobranca);
        }

        public async Task<CobrancaShipayResponse> AguardarCobrancaShipay(string idCobranca, int timeoutSegundos)
        {
            return await _apiDePagar.AguardarCobrancaShipay(idCobranca, timeoutSegundos);
        }

        public async Task<CobrancaShipayResponse> CancelarCobrancaShipay(string idCobranca)
        {
            return await _apiDePagar.CancelarCobrancaShipay(idCobranca);
        }

        public async Task<CobrancaShipayResponse> EstornarCobrancaShipay(string idCobranca)
        {
            return await _apiDePagar.EstornarCobrancaShipay(idCobranca);
        }

        #endregion

        #region Interno

        /// <summary>
        /// Extrai a mensagem de erro da API
        /// </summary>
        private static string ExtrairMensagemErro(Exception ex)
        {
            // GetBaseException walks down to the innermost exception, so a fault wrapped by async
            // or aggregate layers is read from the exception that actually carries the API text.
            var exceptionBase = ex.GetBaseException();

            // Verifica timeout antes de tentar ler o conteúdo
            if (exceptionBase is System.Threading.Tasks.TaskCanceledException)
                return "Tempo esgotado na comunicação com o DePagar. Tente novamente.";

            // Decodifica unicode para ler a mensagem completa do erro
            var erroCompleto = System.Text.RegularExpressions.Regex.Replace(exceptionBase.Message, @"\\u([0-9a-fA-F]{4})",
                m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());

            // Each pattern captures the first quoted string value of its key, so for
            // {"detail":"Boleto invalido","erro":"CNPJ"} the two groups hold "Boleto invalido" and
            // "CNPJ".
            var matchDetail = System.Text.RegularExpressions.Regex.Match(erroCompleto, @"""detail""\s*:\s*""([^""]*)""");
            var matchErro = System.Text.RegularExpressions.Regex.Match(erroCompleto, @"""erro""\s*:\s*""([^""]*)""");

            // Combina os campos "detail" e "erro" quando ambos estão presentes
            if (matchDetail.Success && matchErro.Success && !string.IsNullOrWhiteSpace(matchErro.Groups[1].Value))
                return string.Format("{0} {1}", matchDetail.Groups[1].Value, matchErro.Groups[1].Value);

            // Reached when "erro" is missing, empty or only whitespace, so a body such as
            // {"detail":"X","erro":""} returns just "X".
            if (matchDetail.Success)
                return matchDetail.Groups[1].Value;

            // With no "detail" key, the whole decoded message is returned, including any raw JSON
            // around it.
            return erroCompleto;
        }

        /// <summary>
        /// Indica se o erro da API se refere a credenciais inválidas
        /// </summary>
        private static bool ErroDeCredencial(Exception ex)
        {
            // The text arrives lowercased and trimmed, so the substring tests ignore case; the
            // stem "credenc" covers both "credencial" and "credenciais".
            var erroRaw = DecodificarUnicode(ex);

            return erroRaw.Contains("credenc") || erroRaw.Contains("senha") ||
                erroRaw.Contains("usuario") || erroRaw.Contains("credential") ||
                erroRaw.Contains("password") || erroRaw.Contains("unauthorized");
        }

        /// <summary>
        /// Indica se o erro da API se refere à falta de créditos
        /// </summary>
        private static bool ErroSemCreditos(Exception ex)
        {
            // Each phrase is matched against the lowercased, decoded message, so differences in
            // capital letters do not stop a match.
            var erroRaw = DecodificarUnicode(ex);

            return erroRaw.Contains("verifique os creditos") || erroRaw.Contains("creditos insuficientes") ||
                erroRaw.Contains("sem creditos");
        }

        /// <summary>
        /// Decodifica caracteres Unicode escapados na mensagem de erro (ex: \u0020 vira espaço) e a normaliza para comparação
        /// </summary>
        private static string DecodificarUnicode(Exception ex)
        {
            return System.Text.RegularExpressions.Regex.Replace(ex.GetBaseException().Message, @"\\u([0-9a-fA-F]{4})",
                match => ((char)Convert.ToInt32(match.Groups[1].Value, 16)).ToString()).ToLowerInvariant().Trim();
        }

        private Credentials ObterCredenciais(Configuracao configuracao)
        {
            // The third argument is a time one minute before the current local clock.
            return new Credentials(configuracao.DePagarUsuario, configuracao.DePagarSenha, DateTime.Now.AddMinutes(-1));
        }

        #endregion

        #region Disposable

        /// <summary>
        /// Only the reference is dropped; after this call every public method dereferences a null
        /// field and throws NullReferenceException, so Dispose must be the last call made on an
        /// instance.
        /// </summary>
        public void Dispose()
        {
            _apiDePagar = null;
        }

        #endregion
    }
}
