/*
 * A search panel model for external requests. It calls ObterRegistrosW4 on the panel's remote
 * service with the lowercased text, blocks for the result, and maps every DTO into a
 * RequisicaoExternaLocal. The loader is shown before the call and hidden in a finally block.
 */
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using System.Linq;

namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class InformacaoBuscaRequisicaoExterna : InformacaoBusca<RequisicaoExternaLocal, RequisicaoExternaLocal>
    {
        private readonly IPainelBuscaService<RequisicaoExternaLocal> _painel;

        public InformacaoBuscaRequisicaoExterna(IPainelBuscaService<RequisicaoExternaLocal> painel) : base(painel)
        {
            _painel = painel;
        }

        public override string DescricaoDireita => "Buscando por número ou origem";

        protected override bool QuantidadeCaracteresParaBuscar(string texto)
        {
            // Searches start from the first typed character.
            return texto.Length >= 1;
        }

        protected override string TextoPesquisa => Texto.ToLower();

        protected override ResultadoPesquisa<RequisicaoExternaLocal> Pesquisar(string informacao)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Pesquisando...");
                // Result waits synchronously on the channel call. Each returned item becomes a new
                // RequisicaoExternaLocal through the Criar().ComDto builder, and the list is
                // materialized with ToList before the loader is hidden.
                return new ResultadoPesquisa<RequisicaoExternaLocal>(_painel.Service.Canal(x => x.ObterRegistrosW4(informacao)).Result.Select(x => RequisicaoExternaLocal.Criar().ComDto(x)).ToList());
            }
            finally
            {
                // Guarantees the loader is dismissed even if the remote call fails.
                LoaderProcessoService.EsconderLoader();
            }
        }
    }
}
