/*
 * Edits the iFood settings of a quick menu: three service flags and a price table.
 * ProjectedAsViewModel copies them out of Dto.Ifood, and the user changes them through bindings,
 * the price-table selector or the remove command. AtualizarDto then packs them into a new
 * IfoodMenuRapidoDto before the base update runs. Picking or removing a table changes only the
 * view-model property until AtualizarDto is called.
 */
namespace Otus.Modulo.MenusRapido.ViewModels {
    using System;
    using System.Linq.Expressions;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
    using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using Infraestrutura.ViewModels;

    public class IfoodViewModel : ViewModelDtoBase<MenuRapidoDto>
    {
        public IfoodViewModel(MenuRapidoDto dto) : base(dto)
        {
            // The command's can-execute check reads TabelaPreco, so removing is offered only while
            // a real table, not the null object, is set.
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
        }

        public Boolean Delivery
        {
            get => this.GetProperty(() => this.Delivery);
            set => this.SetProperty(() => this.Delivery, value);
        }

        public Boolean ConsumoInterno
        {
            get => this.GetProperty(() => this.ConsumoInterno);
            set => this.SetProperty(() => this.ConsumoInterno, value);
        }

        public Boolean Retirada
        {
            get => this.GetProperty(() => this.Retirada);
            set => this.SetProperty(() => this.Retirada, value);
        }

        /// <summary>
        /// A new parameter is built on each read, and its callback only assigns TabelaPreco,
        /// leaving the Dto untouched.
        /// </summary>
        public virtual SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter
        {
            get
            {                
                return new SelecaoCommandParameter<TabelaPrecoDto>
                    (
                        "TabelaPrecoListaView",
                        tabela => TabelaPreco = tabela,
                        true
                    );
            }
        }

        public TabelaPrecoDto TabelaPreco
        {
            get => this.GetProperty(() => this.TabelaPreco);
            set => this.SetProperty(() => this.TabelaPreco, value);
        }

        /// <summary>
        /// Uses the TabelaPrecoDtoNull object instead of null, so PodeRemoverTabelaPreco then
        /// returns false.
        /// </summary>
        private void RemoverTabelaPreco()
            => this.TabelaPreco = new TabelaPrecoDtoNull();

        private Boolean PodeRemoverTabelaPreco()
            => !this.TabelaPreco.Is<TabelaPrecoDtoNull>();

        public DelegateCommand RemoverTabelaPrecoCommand { get; set; }

        public override void ProjectedAsViewModel()
        {
            Delivery = Dto.Ifood.Delivery;
            ConsumoInterno = Dto.Ifood.ConsumoInterno;
            Retirada = Dto.Ifood.Retirada;
            TabelaPreco = Dto.Ifood.TabelaPreco;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var view = dto as MenuRapidoDto;

            // Replaces the whole Ifood object rather than editing the existing one, so any of its
            // members not copied here are not carried into the new object.
            view.Ifood = new IfoodMenuRapidoDto
            {
                ConsumoInterno = this.ConsumoInterno,
                Retirada = this.Retirada,
                Delivery = this.Delivery,
                TabelaPreco = this.TabelaPreco,
            };

            base.AtualizarDto(ref view);
        }
    }
}
