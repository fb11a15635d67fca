/*
 * Entry-movement variant of the item values screen: prices may always be changed, a warning
 * appears when stock would reach its maximum, a conversion factor relates the unit typed to the
 * unit stored, and fuel purchases can be split across tanks. Typed quantity and price are
 * converted through the factor into the DTO before the base calculation runs. The tanks returned
 * by the fuel dialog set the item quantity and are kept in a field until AtualizarDto writes them
 * together with the factor. ProjectedAsViewModel loads the factor and builds the fuel command
 * parameter, so it has to run before either is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.FatoresConversao;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Estoques.Seriais.SeriaisViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.Grades;
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
using Otus.Infraestrutura.ViewModels.Estoques.TiposEstoque;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Valores
{
    public class ValoresEntradaViewModel : ValoresViewModel
    {
        /// <summary>
        /// Starts empty instead of from Dto.Tanques, so AtualizarDto writes an empty list unless
        /// the fuel dialog has returned tanks.
        /// </summary>
        private IEnumerable<TanqueCombustivelDto> _tanques = new List<TanqueCombustivelDto>();

        public ValoresEntradaViewModel(ItemDto itemDto, MovimentacaoDto movimentacaoDto, Action calcularItem, Action<string, Action<ProdutoServicoEmpresaDto>> obterProdutoServicoEmpresa, Func<ItemDto, CustosDto> obterCustosItem)
            : base(itemDto, movimentacaoDto, calcularItem, obterProdutoServicoEmpresa, obterCustosItem)
        {
            // Removing the factor swaps in the null-object factor rather than null, which the
            // factor checks below rely on.
            RemoverFatorConversaoCommand = new DelegateCommand(RemoverFatorConversao);
        }

        public override Boolean PodeAlterarPreco { get { return true; } }
        public override Boolean PodeAlterarPrecoDav { get { return true; } }

        public override void ValidarQuantidade()
        {
            // Warns only when the setting is on, a stock record exists and its maximum is
            // non-zero.
            if (!DadosSistema.ConfiguracaoDto.Saida.AlertarQuantidadeMinimaMaximaAtingida.Valor) return;

            if (HelperObject.IsNull(EstoqueProdutoEmpresaDto) || EstoqueProdutoEmpresaDto.QuantidadeMaxima == 0) return;

            // Example: stock 80, typed 20, maximum 100 gives 100 >= 100, so the warning shows;
            // reaching the maximum exactly already counts.
            if (EstoqueProdutoEmpresaDto.Quantidade + Quantidade >= EstoqueProdutoEmpresaDto.QuantidadeMaxima)
            {
                DialogoFactory.MostrarDialogoConfirma(String.Format("Quantidade máxima em estoque atingida. Quantidade máxima: {0}.", EstoqueProdutoEmpresaDto.QuantidadeMaxima));
            }
        }

        public SelecaoViewModelCommandParameter<IEnumerable<TanqueCombustivelDto>> CompraCombustivelCommandParameter
        {
            get { return GetProperty(()=>CompraCombustivelCommandParameter); } 
            set { SetProperty(()=>CompraCombustivelCommandParameter, value); }
        }

        #region Base methods

        protected override TipoEstoqueBaseViewModel CriarTipoEstoque()
        {
            // With a real factor and an informed stock the tipo de estoque is built from
            // Dto.EstoqueInformado; otherwise from Dto.Estoque.
            if (HelperObject.IsNot<FatorConversaoDtoNull>(FatorConversao) && HelperObject.IsNot<EstoqueDtoNull>(Dto.EstoqueInformado))
            {
                return new TipoEstoqueEntradaViewModel(Dto.EstoqueInformado, EstoqueProdutoEmpresaDto).ObterTipoEstoque().ViewModelBase;
            }

            return new TipoEstoqueEntradaViewModel(Dto.Estoque, EstoqueProdutoEmpresaDto).ObterTipoEstoque().ViewModelBase;
        }

        #endregion

        public ICommand RemoverFatorConversaoCommand { get; set; }

        public virtual SelecaoCommandParameter<FatorConversaoDto> FatorConversaoCommandParameter
        {
            get
            {
                // Built on every read; picking a factor stores it and recalculates the item totals
                // at once.
                var selecaoParameter = new SelecaoCommandParameter<FatorConversaoDto>("FatorConversaoListaView",
                                                   PreencherFatorConversao, true);
                return selecaoParameter;
            }
        }

        private void PreencherFatorConversao(FatorConversaoDto fator)
        {
            FatorConversao = fator;

            CalcularTotaisItem();
        }

        protected override void CalcularItemDigitado()
        {
            if (HelperObject.IsNot<FatorConversaoDtoNull>(FatorConversao))
            {
                // Example with factor 12: multiplying turns 2 typed at price 24 into quantity 24
                // at price 2, dividing turns 24 at price 2 into 2 at price 24; both results are
                // rounded to 3 decimals.
                Dto.Quantidade = HelperDecimal.Arredondar(FatorConversao.Multiplicacao ? Quantidade * FatorConversao.Fator : Quantidade / FatorConversao.Fator, 3);
                Dto.PrecoUnitario = HelperDecimal.Arredondar(FatorConversao.Multiplicacao ? Preco / FatorConversao.Fator : Preco * FatorConversao.Fator, 3);
            }
            else
            {
                // Without a factor the typed values go to the DTO unchanged.
                Dto.Quantidade = Quantidade;
                Dto.PrecoUnitario = Preco;
            }

            // The base calculation runs last so it sees the converted DTO values.
            base.CalcularItemDigitado();
        }

        public FatorConversaoDto FatorConversao
        {
            get { return GetProperty(() => FatorConversao); }
            // The callback mirrors the factor into the DTO whenever SetProperty reports a change.
            set { SetProperty(() => FatorConversao, value, () => Dto.FatorConversao = FatorConversao); }
        }

        private void RemoverFatorConversao()
        {
            FatorConversao = new FatorConversaoDtoNull();
        }

        public override void ProjectedAsViewModel()
        {
            FatorConversao = Dto.FatorConversao;

            // The factor is read when the dialog returns, not when this parameter is built; each
            // tank gets a converted quantity, e.g. 1000 and 500 with a multiplying factor 2 give
            // 2000 and 1000.
            CompraCombustivelCommandParameter = new SelecaoViewModelCommandParameter<IEnumerable<TanqueCombustivelDto>>("CompraCombustivelFichaView",
                                                                                                                        tanques =>
                                                                                                                        {
                                                                                                                            _tanques = tanques;

                                                                                                                            foreach (var tanque in _tanques)
                                                                                                                            {
                                                                                                                                tanque.QuantidadeAplicadoFatorConversao = HelperObject.IsExactlyObject<FatorConversaoDtoNull>(FatorConversao) ? tanque.Quantidade : HelperDecimal.Arredondar(FatorConversao.Multiplicacao ? tanque.Quantidade * FatorConversao.Fator : tanque.Quantidade / FatorConversao.Fator, 3);
                                                                                                                            }

                                                                                                                            // The item quantity sums the raw tank quantities,
                                                                                                                            // 1500 in the example above, not the converted ones.
                                                                                                                            Quantidade = _tanques.Sum(x => x.Quantidade);

                                                                                                                            Dto.Tanques = _tanques;
                                                                                                                        }, "CompraCombustivelViewModel",
                                                                                                                        new CompraCombustivelViewModel(Dto.Tanques), true);

            // Quantity is typed only for non-fuel items without a tipo de estoque; fuel items get
            // theirs from the tank dialog.
            PodeInformarQuantidade = !Combustivel && TipoEstoque == null;
            PodeNavegarCompraCombustivel = Combustivel;

            // The base projection runs after the factor is loaded.
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var itemDto = dto as ItemDto;

            if (HelperObject.IsNull(itemDto)) return;

            itemDto.Tanques = _tanques;
            itemDto.FatorConversao = FatorConversao;

            // Tanks and factor are written first, then the base fills the remaining fields of the
            // same item.
            base.AtualizarDto(ref itemDto);
        }
    }
}
