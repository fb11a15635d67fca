/*
 * Type picker for a principal plan of accounts. Tipos is filled with the string and enum pairs
 * that HelperEnum returns for TipoPlanoConta, then positioned on its first pair for a new record
 * or on the pair that matches the DTO's Tipo otherwise.
 */
using System.Collections.Generic;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.PlanosConta.ViewModels
{
    public class TipoPlanoContaViewModel : BindableBase
    {
        public TipoPlanoContaViewModel(PlanoContaDto dto)
        {
            Tipos = new Lista<KeyValuePair<string, TipoPlanoConta>>();
            Tipos.Adicionar(HelperEnum.ObterParDeValores<TipoPlanoConta>());

            // A null, empty or whitespace CodigoUnico counts as a new record, which has no stored
            // Tipo to match.
            if (string.IsNullOrWhiteSpace(dto.CodigoUnico))
            {
                Tipos.PosicionarNoPrimeiro();
                return;
            }

            Tipos.Posicionar(x => x.Value == dto.Tipo);
        }

        public Lista<KeyValuePair<string, TipoPlanoConta>> Tipos
        {
            get { return GetProperty(() => Tipos); }
            set { SetProperty(() => Tipos, value); }
        }
    }
}
