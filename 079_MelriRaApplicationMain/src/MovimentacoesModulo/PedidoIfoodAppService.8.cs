/*
 * Runs an endless polling loop for the company in the shared usuarioIdentity field. Every 30
 * seconds, if the restaurant reports as open, it processes pending events, checks the restaurant
 * status and, once a set interval has passed, starts a product sync. Any exception is swallowed so
 * the loop keeps going.
 */
using MelriRa.Application.Core.Contracts.MovimentacoesModulo;
using MelriRa.Application.Core.Dto;
using MelriRa.Application.Main.Dto.CadastrosModulo;
using MelriRa.Application.Main.Dto.Interfaces;
using MelriRa.Domain.Main.MovimentacoesModulo.Entities;
using MelriRa.Domain.Main.MovimentacoesModulo.Repositories;
using MelriRa.Infrastructure.Crosscutting.Concentrador.IfoodModels.OrderModels;
using MelriRa.Infrastructure.Crosscutting.DFe.ErpNFE.Producao.Interface;
using MelriRa.Application.Main.Dto.MovimentacoesModulo;
using MelriRa.Infrastructure.Crosscutting.Concentrador.IfoodModels.EventModels;
using MelriRa.Infrastructure.Crosscutting.Concentrador.IfoodModels.ProductModels;
using MelriRa.Infrastructure.Crosscutting.Concentrador.IfoodModels.RestaurantModels;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Services.IfoodClientes;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Services.IfoodClientes.Interface;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Planilha;
using MelriRa.Infrastructure.Crosscutting.Report.Configuracao.Arguments;
using MoreLinq;
using System;
using System.Threading;
using MelriRa.Infrastructure.Crosscutting.Report.MovimentacaoModulo;

namespace MelriRa.Application.Main.MovimentacoesModulo
{
    public partial class PedidoIfoodAppService : IPedidoIfoodAppService
    {
        private async void ProcessandoRecepcaoEventos()
        {
            // True only during the first pass; the finally block clears it whatever happens, so
            // the status check is skipped on the first pass and runs on later ones.
            var sincronizandoPedidos = true;
            // Starting from now means the first product sync waits a full interval rather than
            // firing at once.
            var inicioUltimaSincronizacao = DateTime.Now;
            while (true)
            {
                try
                {
                    if (_ifoodService.GetRestauranteAberto(usuarioIdentity.IdEmpresa))
                    {
                        await ProcessarEventos(usuarioIdentity);
                        
                        if (!sincronizandoPedidos)
                            await VerificarStatusRestaurante(usuarioIdentity);

                        if (DateTime.Now - inicioUltimaSincronizacao >= IntervaloSincronizacaoProdutos)
                        {
                            // Reset before dispatching, so the next interval is timed from this
                            // sync's start.
                            inicioUltimaSincronizacao = DateTime.Now;
                            DispararSincronizacaoProdutos(usuarioIdentity);
                        }
                    }                    
                }
                catch (Exception)
                {
                    // ignorar exception e tentar novamente
                }
                finally
                {
                    sincronizandoPedidos = false;
                    // Blocks the thread for 30 seconds after every pass, including
                    // closed-restaurant and failed passes.
                    Thread.Sleep(TimeSpan.FromSeconds(30));
                }                
            }            
        }
    }
}
