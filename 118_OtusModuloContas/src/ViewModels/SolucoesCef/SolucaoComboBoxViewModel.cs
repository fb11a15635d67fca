/*
 * Combo box over SolucaoDto items, labelled "Solução", that matches entries by Codigo and can make
 * a null-object copy of itself over the same items.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.SolucoesCef
{
    public class SolucaoComboBoxViewModel : ComboBoxViewModel<SolucaoDto>
    {
        public SolucaoComboBoxViewModel(IEnumerable<SolucaoDto> dto)
            : base(dto)
        {
        }

        public override string Descricao => "Solução";

        public override void Posicionar(SolucaoDto dto)
        {
            // The entry whose Codigo equals dto.Codigo is selected first, and then dto is passed
            // on to the base Posicionar.
            Posicionar(x => x.Codigo == dto.Codigo);
            base.Posicionar(dto);
        }

        /// <summary>
        /// The copy shares Itens, so it shows the same choices but reports a null DTO.
        /// </summary>
        protected override ComboBoxViewModel<SolucaoDto> CriarNulo() => new SolucaoComboBoxNullViewModel(Itens);
    }
}
