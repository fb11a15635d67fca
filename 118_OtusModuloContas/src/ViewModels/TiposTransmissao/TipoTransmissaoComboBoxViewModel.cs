/*
 * Transmission-type combo labelled "Tipo de transmissão", whose null variant is built over the
 * same items.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;

namespace Otus.Modulo.Contas.ViewModels.TiposTransmissao
{
    public class TipoTransmissaoComboBoxViewModel : ComboBoxViewModel<TipoTransmissaoDto>
    {
        public TipoTransmissaoComboBoxViewModel(IEnumerable<TipoTransmissaoDto> dto) : base(dto)
        {
        }

        public override string Descricao
        {
            get { return "Tipo de transmissão"; }
        }

        public override void Posicionar(TipoTransmissaoDto dto)
        {
            // Positions by matching Codigo first, then passes the dto itself to the base overload.
            base.Posicionar(x => x.Codigo == dto.Codigo);
            base.Posicionar(dto);
        }

        protected override ComboBoxViewModel<TipoTransmissaoDto> CriarNulo()
        {
            return new TipoTransmissaoComboBoxNullViewModel(Itens);
        }
    }
}
