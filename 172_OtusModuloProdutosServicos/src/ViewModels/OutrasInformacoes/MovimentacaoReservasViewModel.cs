/*
 * Exposes the product's stock-reserving movements as a bindable list for a tab and its grid
 * printout. The rows are read from ResumoMovimentacoesReservas on the other-information DTO, which
 * is the Model, when the view model is projected, so no service is called. The second DTO serves
 * only as the printout subtitle.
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
    public class MovimentacaoReservasViewModel: ViewModelBase<ProdutoServicoEmpresaOutrasInformacoesDto>, IViewModelInformacaoAba, IViewModelImprimirGrid
    {
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;

        public MovimentacaoReservasViewModel(ProdutoServicoEmpresaOutrasInformacoesDto dto, ProdutoServicoEmpresaDto produtoServicoEmpresaDto) : base(dto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
        }

        /// <summary>
        /// Stored through GetProperty/SetProperty so a bound grid sees the new list when
        /// ProjectedAsViewModel assigns it.
        /// </summary>
        public IEnumerable<MovimentacaoResumoReservaDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Assigned without filtering, so an empty list on the DTO gives an empty grid.
            Itens = Model.ResumoMovimentacoesReservas;
        }


        public string Titulo => "Reservas";
        public string SubTitulo => "Movimentações";
        public string TagProperty => "MovimentacaoReservaGridControl";
        public string TituloRelatorio => "Movimentações reservando estoque";

        public string SubTituloRelatorio => _produtoServicoEmpresaDto.ToText;
        public bool Retrato => false;
    }
}
