/*
 * Base for tabs that search a product's movement history. Pesquisar asks
 * IProdutoServicoModuleService for the histories of Model between DataInicial and DataFinal,
 * passes them through OrdenarItens, and stores the result in Itens.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public abstract class PesquisaHistoricoMovimentacaoViewModel : PesquisaViewModel<HistoricoMovimentacaoProdutoServicoEmpresaDto>
    {
        protected PesquisaHistoricoMovimentacaoViewModel(ProdutoServicoEmpresaDto dto, IWService service)
            : base(dto, service)
        {
        }

        protected override void Pesquisar()
        {
            Service.Canal<IProdutoServicoModuleService, IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto>>(service => Itens = OrdenarItens(service.ObterHistoricosMovimentacaoProdutoServicoEmpresa(Model, DataInicial, DataFinal)));
        }

        /// <summary>
        /// Hook for subclasses to filter or reorder the fetched histories before they reach Itens.
        /// The default returns the sequence unchanged.
        /// </summary>
        protected virtual IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> OrdenarItens(IEnumerable<HistoricoMovimentacaoProdutoServicoEmpresaDto> itens)
        {
            return itens;
        }
    }
}
