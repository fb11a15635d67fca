/*
 * Combo box over FormaCadastramentoDto items, labelled "Forma de cadastramento", that matches
 * entries by Codigo and can make a null-object copy of itself over the same items.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.FormasCadastramento
{
    public class FormaCadastramentoComboBoxViewModel : ComboBoxViewModel<FormaCadastramentoDto>
    {
        public FormaCadastramentoComboBoxViewModel(IEnumerable<FormaCadastramentoDto> dto)
            : base(dto)
        {
        }

        public override string Descricao => "Forma de cadastramento";

        public override void Posicionar(FormaCadastramentoDto dto)
        {
            // The entry whose Codigo equals dto.Codigo is selected first, and then dto is passed
            // on to the base Posicionar.
            Posicionar(x => x.Codigo == dto.Codigo);
            base.Posicionar(dto);
        }

        /// <summary>
        /// The null form shares this list's Itens, so only what its Dto returns differs.
        /// </summary>
        protected override ComboBoxViewModel<FormaCadastramentoDto> CriarNulo() => new FormaCadastramentoComboBoxNullViewModel(Itens);
    }
}
