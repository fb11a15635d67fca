/*
 * Combo box over EspecieTituloDto items, labelled "Espécie do título", that matches entries by
 * Codigo and can make a null-object copy over the same items.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.EspeciesTitulo
{
    public class EspecieTituloComboBoxViewModel : ComboBoxViewModel<EspecieTituloDto>
    {
        public EspecieTituloComboBoxViewModel(IEnumerable<EspecieTituloDto> dto)
            : base(dto)
        {
        }

        public override string Descricao => "Espécie do título";

        public override void Posicionar(EspecieTituloDto dto)
        {
            // The entry whose Codigo equals dto.Codigo is selected first, and then dto goes on to
            // the base Posicionar.
            Posicionar(x => x.Codigo == dto.Codigo);
            base.Posicionar(dto);
        }

        /// <summary>
        /// The copy shares Itens, so it shows the same choices but reports a null DTO.
        /// </summary>
        protected override ComboBoxViewModel<EspecieTituloDto> CriarNulo() => new EspecieTituloComboBoxNullViewModel(Itens);
    }
}
