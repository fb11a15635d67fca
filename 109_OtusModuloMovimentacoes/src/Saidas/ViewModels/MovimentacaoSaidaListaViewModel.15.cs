/*
 * Part of the outgoing movement list view model that adds two actions. One fetches the strategic
 * sales support data, maximizes the screen resolution and navigates to its form view. The other
 * asks the NFC-e service for the authorized XML of a selected search item.
 */
using System;
using System.Threading.Tasks;
using Otus.Infraestrutura.Extensions;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using Prism.Regions;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensPesquisaMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.MovimentacaoSaidaLista;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels
{
    /// <summary>
    /// Obtém e atualiza dados de uma tela de Lista de Movimentacoes de Saída.
    /// </summary>
    public partial class MovimentacaoSaidaListaViewModel : ListaMovimentacao<MovimentacaoListaItemViewModel, IMovimentacaoSaidaModuleService, Module.MovimentacaoSaida, IOrigemSaida>
    {
        public async Task AbrirApoioEstrategicoVenda()
        {
            // Waits for the service data before changing the layout or navigating, so the form
            // always receives a filled Dto.
            var dto = await _service.Canal(x => x.ObterApoioEstrategicoVendaAsync());

            Resolucao.To<ResolucaoBase>().Maximizar();

            // A new Guid is made on every call, so each opened form gets its own ID; the printer
            // service and the return action are passed along with the Dto.
            var parameter = new NavigationParameters
            {
                { "ID", Guid.NewGuid().ToString() },
                { "VoltarAction", new Action(VoltarAction) },
                { "Resolucao", Resolucao },
                { "Dto", dto },
                { "ImpressoraNaoFiscal", _impressoraNaoFiscalService }
            };

            // The navigation callback ignores its result.
            NavigationService.Region.RequestNavigate("ApoioEstrategicoVendaFichaView",
                    result => {},
                    parameter);
        }

        /// <summary>
        /// Obtém o documento original de uma NFC-e
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        private async Task OnObterDocumentoOriginalNfceCommandAsync(MovimentacaoSaidaPesquisaItemViewModel item)
        {
            // A null selection returns without calling the service.
            if (item == null) return;

            MovimentacaoDto itemSelecionado = item.Dto;

            var xml = await _notaFiscalConsumidorEletronicaModuleService.CanalAsync(x => x.PreencherXmlTextoAutorizadoNfceCompactadoGZip(itemSelecionado));
        }
    }
}
