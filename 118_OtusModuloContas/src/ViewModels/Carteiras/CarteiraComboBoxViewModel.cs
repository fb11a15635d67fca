/*
 * Combo box over CarteiraDto items, labelled "Carteira", that matches entries by Id and can make a
 * null-object copy of itself over the same items.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.Carteiras
{
    public class CarteiraComboBoxViewModel : ComboBoxViewModel<CarteiraDto>
    {
        public CarteiraComboBoxViewModel(IEnumerable<CarteiraDto> dto)
            : base(dto)
        {
        }

        public override string Descricao => "Carteira";

        public override void Posicionar(CarteiraDto dto)
        {
            // The entry whose Id equals dto.Id is selected first, and then dto is handed to the
            // base Posicionar; this combo box keys on Id rather than Codigo.
            Posicionar(x => x.Id == dto.Id);
            base.Posicionar(dto);
        }

        /// <summary>
        /// The null form is built over this list's own Itens, so only its Dto result differs.
        /// </summary>
        protected override ComboBoxViewModel<CarteiraDto> CriarNulo() => new CarteiraComboBoxNullViewModel(Itens);
    }
}
