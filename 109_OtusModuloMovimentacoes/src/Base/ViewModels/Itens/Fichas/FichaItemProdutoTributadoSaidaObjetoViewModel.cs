/*
 * Item sheet that the factory builds for Saida movements whose item is not a service. On top of
 * the product tax sheet it carries object and animal data view models, both built from the same
 * Dto and Movimentacao. Both are created on projection and both write into the ItemDto on update,
 * before the inherited tax data.
 */
using System;
using MelriRa.Application.Main.Dto.Auxiliares.Autorizacoes;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Fichas
{
    public class FichaItemProdutoTributadoSaidaObjetoViewModel : FichaItemProdutoTributadoViewModel
    {
        public FichaItemProdutoTributadoSaidaObjetoViewModel(ItemDto baseDto, Action<ItemDto, Action<ItemDto>> obterItemCalculado, Action<String, Action<MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa, MovimentacaoDto movimentacaoDto, Func<AutorizacaoDto> permitirVenderEstoqueSaldoNegativo, Func<AutorizacaoDto> permitirVenderAcimaDoLimiteDeDesconto, Func<ItemDto, MelriRa.Application.Main.Dto.Movimentacoes.CustosDto> obterCustosItem, NavigationBase navegarView) : base(baseDto, obterItemCalculado, obterProdutoServicoEmpresa, movimentacaoDto, permitirVenderEstoqueSaldoNegativo, permitirVenderAcimaDoLimiteDeDesconto, obterCustosItem, navegarView)
        {
        }

        /// <summary>
        /// Read from DadosSistema on each access. The object and animal view models are created
        /// whatever its value.
        /// </summary>
        public bool IsPet
        {
            get { return DadosSistema.IsPet; }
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

        public override void ProjectedAsViewModel()
        {
            DadosObjetoViewModel = new DadosObjetoViewModel(Dto, Movimentacao);
            DadosObjetoViewModel.ProjectedAsViewModel();

            DadosAnimalViewModel = new DadosAnimalViewModel(Dto, Movimentacao);
            DadosAnimalViewModel.ProjectedAsViewModel();

            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// When dto is not an ItemDto, this returns without touching anything, base included.
        /// Otherwise the object data, then the animal data, then the inherited ICMS, IPI and
        /// PercentualOriginal are written into the same ItemDto.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {            
            var dtoConvertido = dto as ItemDto;
            if (dtoConvertido.IsNull())
                return;

            DadosObjetoViewModel.AtualizarDto(ref dtoConvertido);
            DadosAnimalViewModel.AtualizarDto(ref dtoConvertido);
            base.AtualizarDto(ref dtoConvertido);            
        }
    }
}
