/*
 * Validates the electronic-address list for a natural person. When the person's Contabilista type
 * is selected, the list must contain at least one Principal entry. Any property change on
 * TipoFisicaViewModel re-raises Valido, so bindings re-check it when the type selection changes.
 * Dispose removes that subscription.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;

using MelriRa.Infrastructure.Crosscutting.Helper;

using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.EnderecosEletronico.TiposEnderecoEletronico;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposFisica;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.EnderecosEletronico
{
    public class EnderecoEletronicoFisicaViewModel : EnderecoEletronicoViewModel
    {
        protected TipoFisicaViewModel TipoFisicaViewModel;
        public EnderecoEletronicoFisicaViewModel(TipoFisicaViewModel tipoFisicaViewModel) : base(tipoFisicaViewModel)
        {
            TipoFisicaViewModel = tipoFisicaViewModel;
            TipoFisicaViewModel.PropertyChanged += OnPropertyChanged;
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // The property name is not inspected, so every change re-raises Valido.
            RaisePropertyChanged(() => Valido);
        }

        public override bool Valido
        {
            get
            {
                // When IsLista is false the result is always invalid.
                if (IsLista)
                {
                    if (TipoFisicaViewModel.Contabilista.Selecionado)
                    {
                        // For example, with Contabilista selected and two entries, neither of type
                        // Principal, this returns false.
                        return Dto.Any(x =>x.Tipo.Is<Principal>());
                    }
                    return true;
                }

                return false;
            }
        }

        public override string[] Pendencies
        {
            get
            {
                var lista = new List<string>();

                // This returns at most one message, and an invalid state where IsLista is false
                // gives the same text.
                if (!Valido)
                {
                    lista.Add("O 'Email principal' é obrigatório.");
                }

                return lista.ToArray();
            }
        }

        public override void Dispose()
        {
            TipoFisicaViewModel.PropertyChanged -= OnPropertyChanged;
            base.Dispose();
        }
    }
}
