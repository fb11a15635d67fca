/*
 * Fetches the product history of one object within the inherited date range and shows it as a
 * printable information tab. Pesquisar opens a channel to IObjetoModuleService through Service and
 * calls ObterHistoricosProdutoObjeto with Model, DataInicial and DataFinal. It stores the sorted
 * list in Itens. It shares HistoricoProdutoServicoObjetoDto with ServicoViewModel and differs from
 * it only in the service call and the texts.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;

namespace Otus.Modulo.Objetos.ViewModels.OutrasInformacoes
{
    public class ProdutoViewModel:PesquisaViewModel<HistoricoProdutoServicoObjetoDto>, IViewModelInformacaoAba, IViewModelImprimirGrid
    {
        public ProdutoViewModel(ObjetoDto dto, IWService service)            
            : base(dto,service)            
        {
        }

        protected override void Pesquisar()
        {
            Service.Canal<IObjetoModuleService, IEnumerable<HistoricoProdutoServicoObjetoDto>>(
                service => Itens = OrdenarItens(service.ObterHistoricosProdutoObjeto(Model, DataInicial, DataFinal)));
        }

        /// <summary>
        /// Orders ascending by Numero, so Numero values 12, 4, 9 are shown as 4, 9, 12.
        /// </summary>
        protected IEnumerable<HistoricoProdutoServicoObjetoDto> OrdenarItens(IEnumerable<HistoricoProdutoServicoObjetoDto> itens)
        {
            return itens.OrderBy(x => x.Numero).ToListEmptyWhenNull();
        }

        public string Titulo
        {
            get { return "Produtos"; }
        }

        public string SubTitulo
        {
            get { return "Produtos substituídos"; }
        }

        public string TagProperty
        {
            get { return "ProdutoGridControl"; }
        }

        public string TituloRelatorio
        {
            // Model.ToText fills the {0} slot, so the report title ends with the object's text.
            get { return string.Format("Histórico dos produtos substituídos do objeto: {0}", Model.ToText); }
        }

        public string SubTituloRelatorio
        {
            get { return string.Empty; }
        }

        public bool Retrato
        {
            get { return false; }
        }
    }
}
