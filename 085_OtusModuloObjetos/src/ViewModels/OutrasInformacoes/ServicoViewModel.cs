/*
 * Fetches the service history of one object within the inherited date range and shows it as a
 * printable information tab. Pesquisar opens a channel to IObjetoModuleService through Service and
 * calls ObterHistoricosServicoObjeto with Model, DataInicial and DataFinal. It stores the sorted
 * list in Itens. It uses the same item type as ProdutoViewModel and differs only in the service
 * operation and the texts.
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
    public class ServicoViewModel : PesquisaViewModel<HistoricoProdutoServicoObjetoDto>, IViewModelInformacaoAba, IViewModelImprimirGrid
    {
        public ServicoViewModel(ObjetoDto dto, IWService service)
            : base(dto, service)
        {
        }

        protected override void Pesquisar()
        {
            // Only the service operation differs from ProdutoViewModel; the same Model and date
            // range are sent.
            Service.Canal<IObjetoModuleService, IEnumerable<HistoricoProdutoServicoObjetoDto>>(
                service => Itens = OrdenarItens(service.ObterHistoricosServicoObjeto(Model, DataInicial, DataFinal)));
        }

        protected IEnumerable<HistoricoProdutoServicoObjetoDto> OrdenarItens(IEnumerable<HistoricoProdutoServicoObjetoDto> itens)
        {
            // Orders ascending by Numero, so Numero values 20, 2, 11 are shown as 2, 11, 20.
            return itens.OrderBy(x => x.Numero).ToListEmptyWhenNull();
        }

        public string Titulo
        {
            get { return "Serviços"; }
        }

        public string SubTitulo
        {
            get { return "Serviços prestados"; }
        }

        public string TagProperty
        {
            get { return "ServicoGridControl"; }
        }

        public string TituloRelatorio
        {
            get { return string.Format("Histórico dos serviços prestados do objeto: {0}", Model.ToText); }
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
