/*
 * Tracks whether a plan of accounts is principal and exposes a TipoPlanoContaViewModel for
 * choosing its type only while it is. Setting Principal runs PrincipalChanged through SetProperty,
 * which either builds that type picker or disposes its list and clears it. Principal can be
 * toggled only for records that have no CodigoUnico yet.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;

namespace Otus.Modulo.PlanosConta.ViewModels
{
    public class PlanoContaPrincipal : BindableBase
    {
        private readonly PlanoContaDto _planoContaDto;

        public PlanoContaPrincipal(PlanoContaDto planoContaDto)
        {
            _planoContaDto = planoContaDto;

            // Setting the property through SetProperty means an initial true fires
            // PrincipalChanged and builds the picker, while false leaves TipoPlanoConta null.
            Principal = planoContaDto.IsPrincipal;

            // True only when CodigoUnico is null, empty or whitespace.
            PodeAlterarPrincipal = String.IsNullOrWhiteSpace(_planoContaDto.CodigoUnico);
        }

        public bool Principal
        {
            get { return GetProperty(() => Principal); }
            set
            {
                SetProperty(() => Principal, value, PrincipalChanged);
            }
        }

        private void PrincipalChanged()
        {
            if (!Principal)
            {
                // The type list is disposed before the picker is dropped; the null check covers
                // the case where no picker was built.
                TipoPlanoConta?.Tipos.Dispose();
                TipoPlanoConta = null;
                return;
            }

            TipoPlanoConta = new TipoPlanoContaViewModel(_planoContaDto);
        }

        public bool PodeAlterarPrincipal
        {
            get { return GetProperty(() => PodeAlterarPrincipal); }
            set { SetProperty(() => PodeAlterarPrincipal, value); }
        }

        public TipoPlanoContaViewModel TipoPlanoConta
        {
            get { return GetProperty(() => TipoPlanoConta); }
            set { SetProperty(() => TipoPlanoConta, value); }
        }
    }
}
