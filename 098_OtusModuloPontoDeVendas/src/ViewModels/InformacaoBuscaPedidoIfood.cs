/*
 * A search panel model for PedidoIfoodLocal records. It calls the panel's remote service with the
 * concluded-status filter, blocks on the result, and converts each returned DTO into a local
 * model. A loader is shown for the duration of the call.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using System.Linq;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoBuscaPedidoIfood : InformacaoBusca<PedidoIfoodLocal, PedidoIfoodLocal>
    {
        private readonly IPainelBuscaService<PedidoIfoodLocal> _painel;

        public InformacaoBuscaPedidoIfood(IPainelBuscaService<PedidoIfoodLocal> painel) : base(painel)
        {
            _painel = painel;
        }

        public override string DescricaoDireita => "Buscando por número ou nome do cliente";

        protected override bool QuantidadeCaracteresParaBuscar(string texto)
        {
            // One character is enough to trigger a search, the same rule as the other search
            // panels.
            return texto.Length >= 1;
        }

        protected override string TextoPesquisa => Texto.ToLower();

        protected override ResultadoPesquisa<PedidoIfoodLocal> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                // Result blocks the calling thread until the channel call completes. OfType
                // silently drops any list entry that is not a PedidoIfoodDto. Only orders with the
                // Concluido filter are requested, with the fixed arguments 1 and 100.
                var lista = _painel.Service.Canal(x => x.Pesquisar(FiltroSituacaoPedidoIfood.Concluido, informacao, 1, 100)).Result.Lista.OfType<MelriRa.Infrastructure.Crosscutting.Dto.PedidosIfood.PedidoIfoodDto>().Select(x => PedidoIfoodLocal.Criar().ComPedidoIfood(x)).ToList();
                return new ResultadoPesquisa<PedidoIfoodLocal>(lista);
            }
            finally
            {
                // Runs whether the query succeeds or throws, so the loader is always cleared.
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
