/*
 * Exposes the Ifood section of a menu DTO for editing. ProjectedAsViewModel copies its three flags
 * and price table into bindable properties, and AtualizarDto writes them back. The price table is
 * set through a selection parameter whose callback assigns the picked table. It is cleared by a
 * command that stores a TabelaPrecoDtoNull placeholder, and that command's can-execute check is
 * false while the placeholder is held.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Cardapios;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Cardapios.ViewModels
{
    public class IfoodViewModel : ViewModelDtoBase<CardapioDto>
    {
        public IfoodViewModel(CardapioDto dto) : base(dto)
        {
            RemoverTabelaPrecoCommand = new DelegateCommand(RemoverTabelaPreco, PodeRemoverTabelaPreco);
        }

        public bool Delivery
        {
            get { return GetProperty(() => Delivery); }
            set { SetProperty(() => Delivery, value); }
        }
        public bool ConsumoInterno
        {
            get { return GetProperty(() => ConsumoInterno); }
            set { SetProperty(() => ConsumoInterno, value); }
        }
        public bool Retirada
        {
            get { return GetProperty(() => Retirada); }
            set { SetProperty(() => Retirada, value); }
        }

        /// <summary>
        /// Expression-bodied, so each read builds a new parameter aimed at "TabelaPrecoListaView"
        /// whose callback sets TabelaPreco to the chosen table.
        /// </summary>
        public virtual SelecaoCommandParameter<TabelaPrecoDto> TabelaPrecoCommandParameter => new SelecaoCommandParameter<TabelaPrecoDto>("TabelaPrecoListaView", delegate (TabelaPrecoDto tabela)
        {
            TabelaPreco = tabela;
        }, true);

        public TabelaPrecoDto TabelaPreco
        {
            get { return GetProperty(() => TabelaPreco); }
            set { SetProperty(() => TabelaPreco, value); }
        }
        private void RemoverTabelaPreco()
        {
            // Uses the placeholder object rather than null, which makes PodeRemoverTabelaPreco
            // return false afterwards.
            TabelaPreco = new TabelaPrecoDtoNull();
        }
        private bool PodeRemoverTabelaPreco()
        {
            return !HelperObject.Is<TabelaPrecoDtoNull>(TabelaPreco);
        }



        public DelegateCommand RemoverTabelaPrecoCommand { get; set; }

        public override void ProjectedAsViewModel()
        {
            // Reads Dto.Ifood without a null check, so the DTO must carry an Ifood section before
            // projection.
            Delivery = Dto.Ifood.Delivery;
            ConsumoInterno = Dto.Ifood.ConsumoInterno;
            Retirada = Dto.Ifood.Retirada;
            TabelaPreco = Dto.Ifood.TabelaPreco;
        }

        public override void AtualizarDto<T>(ref T dto) 
        {
            var dtoTemp = dto as CardapioDto;
            // Replaces the whole Ifood section with a new object built from the current property
            // values.
            dtoTemp.Ifood = new IfoodDto()
            {
                ConsumoInterno = ConsumoInterno,
                Retirada = Retirada,
                Delivery = Delivery,
                TabelaPreco = TabelaPreco
            };

            base.AtualizarDto(ref dtoTemp);
        }
    }
}
