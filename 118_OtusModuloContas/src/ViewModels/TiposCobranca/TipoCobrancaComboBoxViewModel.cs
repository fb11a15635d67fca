/*
 * Combo box over TipoCobrancaDto items, labelled "Tipo de cobrança", that matches entries by
 * Codigo and can make a null-object copy of itself over the same items.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels.TiposCobranca
{
    public class TipoCobrancaComboBoxViewModel : ComboBoxViewModel<TipoCobrancaDto>
    {
        public TipoCobrancaComboBoxViewModel(IEnumerable<TipoCobrancaDto> dto)
            : base(dto)
        {
        }

        public override string Descricao => "Tipo de cobrança";

        public override void Posicionar(TipoCobrancaDto dto)
        {
            // The entry whose Codigo equals dto.Codigo is selected first, and then dto goes on to
            // the base Posicionar.
            Posicionar(x => x.Codigo == dto.Codigo);
            base.Posicionar(dto);
        }

        /// <summary>
        /// The copy shares Itens, so only its Dto result differs.
        /// </summary>
        protected override ComboBoxViewModel<TipoCobrancaDto> CriarNulo() => new TipoCobrancaComboBoxNullViewModel(Itens);
    }
}
