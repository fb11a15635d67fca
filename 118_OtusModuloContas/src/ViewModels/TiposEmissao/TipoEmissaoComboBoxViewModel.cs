/*
 * Combo box over TipoEmissaoDto items, labelled "Tipo de emissão", that matches entries by Codigo
 * and can make a null-object copy of itself over the same items.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.TiposEmissao
{
    public class TipoEmissaoComboBoxViewModel : ComboBoxViewModel<TipoEmissaoDto>
    {
        public TipoEmissaoComboBoxViewModel(IEnumerable<TipoEmissaoDto> dto)
            : base(dto)
        {
        }

        public override string Descricao => "Tipo de emissão";

        public override void Posicionar(TipoEmissaoDto dto)
        {
            // The entry whose Codigo equals dto.Codigo is selected first, and then dto is passed
            // on to the base Posicionar.
            Posicionar(x => x.Codigo == dto.Codigo);
            base.Posicionar(dto);
        }

        /// <summary>
        /// The null form is built over this list's own Itens, so it offers the same choices.
        /// </summary>
        protected override ComboBoxViewModel<TipoEmissaoDto> CriarNulo() => new TipoEmissaoComboBoxNullViewModel(Itens);
    }
}
