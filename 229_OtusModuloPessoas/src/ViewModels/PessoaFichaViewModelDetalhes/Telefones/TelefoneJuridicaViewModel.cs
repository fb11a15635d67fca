/*
 * Phone list for a legal-entity record whose validity also depends on the Emitente option of the
 * TipoJuridicaViewModel it was given. Any property change on that view model re-raises Valido, so
 * the UI re-checks the list. Pendencies turns a failed check into a message.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.TiposCadastro.TiposJuridica;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.TiposTelefone;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones
{
    public class TelefoneJuridicaViewModel : TelefoneViewModel
    {
        protected TipoJuridicaViewModel TipoJuridicaViewModel;
        public TelefoneJuridicaViewModel(TipoJuridicaViewModel tipoJuridicaViewModel) : base(tipoJuridicaViewModel)
        {
            TipoJuridicaViewModel = tipoJuridicaViewModel;
            // Subscribed here and removed in Dispose.
            TipoJuridicaViewModel.PropertyChanged += OnPropertyChanged;
        }

		private void OnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
		{
			RaisePropertyChanged(() => Valido);
		}

		public override bool Valido
        {
            get
            {
                if (!IsLista)
                    return false;

                // Example: when Emitente is not selected, this is true whatever phones exist. When
                // Emitente is selected and no entry has the Principal type, this is false.
                return TipoJuridicaViewModel.Emitente.Selecionado == false || 
                    Dto.Any(x => x.TipoTelefone.Is<Principal>());
            }
        }

        protected override bool PodeRemover(object item)
        {
            // Outside MEI the base rule alone decides. In MEI, a Principal entry cannot be removed
            // while Emitente is selected.
            if (Infraestrutura.Models.DadosSistema.IsMEI == false)
                return base.PodeRemover(item);

            return base.PodeRemover(item) && 
                   (((TelefoneFichaManutencaoDetalhe) item).Dto.TipoTelefone.Is<Principal>() == false || 
                   TipoJuridicaViewModel.Emitente.Selecionado == false);
        }

	    public override string[] Pendencies
	    {
	        get
	        {
	            var pendencies = new List<string>();
	            if (!Valido)
	                pendencies.Add("O 'Telefone principal' é obrigatório.");

	            return pendencies.ToArray();
	        }
	    }

		public override void Dispose()
		{
			TipoJuridicaViewModel.PropertyChanged -= OnPropertyChanged;
			base.Dispose();
		}
    }
}
