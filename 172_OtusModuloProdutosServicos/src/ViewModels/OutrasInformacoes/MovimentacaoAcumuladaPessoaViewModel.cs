/*
 * Exposes a product's per-person accumulated movements as a bindable list for a tab and its grid
 * printout. The rows arrive already loaded in the other-information DTO, which is the Model, so no
 * service is called. The second DTO is kept only to give the printout its subtitle.
 */
using System.Collections.Generic;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.DragDrop;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Shared.Contracts;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public class MovimentacaoAcumuladaPessoaViewModel : ViewModelBase<ProdutoServicoEmpresaOutrasInformacoesDto>, IViewModelInformacaoAba, IViewModelImprimirGrid
    {
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;

        public MovimentacaoAcumuladaPessoaViewModel(ProdutoServicoEmpresaOutrasInformacoesDto dto, ProdutoServicoEmpresaDto produtoServicoEmpresaDto) : base(dto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        /// <summary>
        /// Stored through GetProperty/SetProperty so a bound grid is notified when
        /// ProjectedAsViewModel assigns a new list.
        /// </summary>
        public IEnumerable<HistoricoAcumuladoPessoaDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Takes the list from the DTO with no filtering, so an empty list on the DTO gives an
            // empty grid.
            Itens = Model.HistoricoAcumuladoPessoas;
        }


        public string Titulo => "Pessoas";
        public string SubTitulo => "Movimentações acumuladas";
        public string TagProperty => "MovimentacaoAcumuladaPessoaGridControl";
        public string TituloRelatorio => "Movimentações acumuladas por pessoa";

        public string SubTituloRelatorio => _produtoServicoEmpresaDto.ToText;
        public bool Retrato => false;
    }
}
