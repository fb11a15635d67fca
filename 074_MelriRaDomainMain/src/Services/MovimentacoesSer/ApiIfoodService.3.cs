/*
 * Implements IDisposable by only suppressing finalization, and works with the first stored
 * configuration whose output settings include an iFood group. ValidarConfiguracaoIfood asks that
 * configuration to validate itself. DadosAutenticacaoIfood authenticates with the iFood API using
 * its merchant id and credentials, then builds the iFood configuration group from the returned
 * refresh token and expiration time. Both methods load a fresh repository query and do nothing
 * when no such configuration exists.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Ifood;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.Authentication;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Classes.V1_0.ItemApi;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Methods.V1_0.Authentication;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Methods.V1_0.ItemApi;
using AuthenticationDto = MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Dto.Authentication;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Methods.V1_0.Messaging.Event;
using CadastrosDomain = MelriRa.Domain.Main.Services.CadastrosSer;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Dto.ItemApi;
using System.Net.Http;
using MelriRa.Infrastructure.Crosscutting.Service.ApiIfood.Methods.V1_0.Messaging.Acknowledgment;
using MelriRa.Application.Main.Dto.Cadastros;
using MoreLinq;

namespace MelriRa.Domain.Main.Services.MovimentacoesSer
{
    public partial class ApiIfoodService : IDisposable
    {
        /// <summary>
        /// Releases no resources itself; it only tells the garbage collector to skip finalization
        /// of this instance.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public void ValidarConfiguracaoIfood()
        {
            // Picks the first configuration where both Saida and Saida.Ifood are set, so
            // configurations without iFood output are ignored.
            var configuracao = new ConfiguracaoRepository().AsQueryable().FirstOrDefault(w => w.Saida != null && w.Saida.Ifood != null);

            if (configuracao != null)
                configuracao.ValidarConfiguracaoIfood();
        }

        public async Task DadosAutenticacaoIfood()
        {
            var configuracao = new ConfiguracaoRepository().AsQueryable().FirstOrDefault(w => w.Saida != null && w.Saida.Ifood != null);

            if (configuracao != null)
            {
                var ifood = configuracao.Saida.Ifood;

                // Trimming removes surrounding whitespace from the stored merchant id before it is
                // sent in the authentication request.
                var merchantId = ifood.MerchantId.Valor.Trim();

                var credenciais = ifood.GetCredentials();

                var servico = new AuthenticationService();                

                // The response supplies the RefreshToken and ExpirationTime used to build the
                // group below.
                var resultado = await servico.AuthenticationRequest(merchantId, credenciais);                

                // The factory is seeded with the loaded configuration, so the group it builds
                // starts from that configuration.
                var grupoConfiguracaoIfoodFactory = new GrupoConfiguracaoIfoodFactory(configuracao);

                var tipoTokenFactory = new TipoTokenFactory();
                var tipoTokenDataExpiracaoFactory = new TipoTokenDataExpiracaoFactory();

                // Only the token and its expiration come from the response; the three boolean
                // flags are copied unchanged from the current ifood settings before Criar builds
                // the group.
                grupoConfiguracaoIfoodFactory
                    .SetarRefreshToken(tipoTokenFactory.SetarValor(resultado.RefreshToken))
                    .SetarAccessTokenExpirationTime(tipoTokenDataExpiracaoFactory.SetarValor(resultado.ExpirationTime))
                    .SetarConfirmarAutomaticamente(new TipoBoleanoFactory().SetarValor(ifood.ConfirmarAutomaticamente.Valor))
                    .SetarImprimirAoConfirmar(new TipoBoleanoFactory().SetarValor(ifood.ImprimirAoConfirmar.Valor))
                    .SetarIsRestaurante(new TipoBoleanoFactory().SetarValor(ifood.IsRestaurante.Valor))
                    .Criar();
            }
        }
    }
}
