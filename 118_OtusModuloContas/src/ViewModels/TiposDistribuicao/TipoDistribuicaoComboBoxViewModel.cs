/*
 * Combo box over TipoDistribuicaoDto items, labelled "Tipo de distribuição", that matches entries
 * by Codigo and can make a null-object copy of itself over the same items.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.TiposDistribuicao
{
    public class TipoDistribuicaoComboBoxViewModel : ComboBoxViewModel<TipoDistribuicaoDto>
    {
        public TipoDistribuicaoComboBoxViewModel(IEnumerable<TipoDistribuicaoDto> dto)
            : base(dto)
        {
        }

        public override string Descricao => "Tipo de distribuição";

        public override void Posicionar(TipoDistribuicaoDto dto)
        {
            // The entry whose Codigo equals dto.Codigo is selected first, and then dto goes on to
            // the base Posicionar.
            Posicionar(x => x.Codigo == dto.Codigo);
            base.Posicionar(dto);
        }

        /// <summary>
        /// The null form shares this list's Itens, so only what its Dto returns differs.
        /// </summary>
        protected override ComboBoxViewModel<TipoDistribuicaoDto> CriarNulo() => new TipoDistribuicaoComboBoxNullViewModel(Itens);
    }
}
