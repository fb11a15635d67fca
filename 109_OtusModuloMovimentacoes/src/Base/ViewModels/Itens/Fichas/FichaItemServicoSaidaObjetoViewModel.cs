/*
 * Extends the service-item form with two panels for a service item on an outgoing movement, one
 * for the object and one for the animal tied to it. ProjectedAsViewModel creates both panels from
 * the item Dto and Movimentacao whatever IsPet says. This lets AtualizarDto write both into the
 * target item before handing off to FichaItemServicoViewModel, which adds ISS and two municipal
 * fields. ProjectedAsViewModel must run first, since AtualizarDto dereferences the panels it
 * assigns.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using System;
using System.Linq.Expressions;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas
{
    public class FichaItemServicoSaidaObjetoViewModel : FichaItemServicoViewModel
    {
        #region Constructors

        public FichaItemServicoSaidaObjetoViewModel(ItemDto baseDto, Action<ItemDto, Action<ItemDto>> obterItemCalculado, Action<string, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa, MovimentacaoDto movimentacaoDto, Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo, Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto, Func<ItemDto, CustosDto> obterCustosItem, NavigationBase navegarView)
            : base(baseDto, obterItemCalculado, obterProdutoServicoEmpresa, movimentacaoDto, permitirVenderEstoqueSaldoNegativo, permitirVenderAcimaDoLimiteDeDesconto, obterCustosItem, navegarView)
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Not stored here: each read returns DadosSistema.IsPet, and nothing in this class raises
        /// a change notification for it.
        /// </summary>
        public bool IsPet
        {
            get
            {
                return DadosSistema.IsPet;
            }
        }

        public DadosObjetoViewModel DadosObjetoViewModel
        {
            get { return GetProperty(() => DadosObjetoViewModel); }
            set { SetProperty(() => DadosObjetoViewModel, value); }
        }

        public DadosAnimalViewModel DadosAnimalViewModel
        {
            get { return GetProperty(() => DadosAnimalViewModel); }
            set { SetProperty(() => DadosAnimalViewModel, value); }
        }

        #endregion Properties

        #region Methods

        public override void ProjectedAsViewModel()
        {
            // Each panel is projected right after it is constructed, and both are projected before
            // the base projection, so the inherited ISS panel is created last.
            DadosObjetoViewModel = new DadosObjetoViewModel(Dto, Movimentacao);
            DadosObjetoViewModel.ProjectedAsViewModel();

            DadosAnimalViewModel = new DadosAnimalViewModel(Dto, Movimentacao);
            DadosAnimalViewModel.ProjectedAsViewModel();

            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var itemDto = dto as ItemDto;
            // Null or non-ItemDto input returns early, so neither panel nor any base class touches
            // it. Otherwise object data is written first, then animal data, then the base fields.
            if (HelperObject.IsNull(itemDto)) return;

            DadosObjetoViewModel.AtualizarDto(ref itemDto);
            DadosAnimalViewModel.AtualizarDto(ref itemDto);
            base.AtualizarDto(ref itemDto);
        }

        #endregion Methods
    }
}
