/*
 * Extends the address view model with a country and a postal code for addresses abroad. The
 * country is chosen through a selection parameter or cleared by a command. Every country change
 * raises a change notice for NomePais, the property that carries the required-field rule.
 * ProjectedAsViewModel and AtualizarDto copy the two extra fields first and then defer to the base
 * class.
 */
using DelegateCommand = DevExpress.Mvvm.DelegateCommand;
using Microsoft.Practices.Unity;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Paises;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System.ComponentModel.DataAnnotations;
using System.Windows.Input;

namespace Otus.Modulo.ControlesEntrega.ViewModels.Pessoa
{
    public class EnderecoEstrangeiroViewModel : EnderecoViewModel
    {
        public EnderecoEstrangeiroViewModel(EnderecoDto dto) : base(dto)
        {
            RemoverPaisCommand = new DelegateCommand(RemoverPais, PodeRemoverPais);
        }
        
        private void RemoverPais()
        {
            // Clearing stores the PaisDtoNull placeholder instead of null. NomePais then yields an
            // empty string, so the required check on NomePais fails until a country is chosen
            // again.
            Pais = new PaisDtoNull();
        }
        /// <summary>
        /// Disables removal while the placeholder is already set.
        /// </summary>
        private bool PodeRemoverPais() => !Pais.Is<PaisDtoNull>();

        /// <summary>
        /// Each read builds a new parameter that opens PaisListaView and assigns the selected
        /// country to Pais.
        /// </summary>
        public ISelecaoCommandParameter PaisCommandParameter => new SelecaoCommandParameter<PaisDto>("PaisListaView", pais => Pais = pais, true);

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Código postal' é obrigatório.")]
        public string CodigoPostal
        {
            get { return GetProperty(() => CodigoPostal); }
            set { SetProperty(() => CodigoPostal, value); }
        }

        public PaisDto Pais
        {
            get { return GetProperty(() => Pais); }
            set { SetProperty(() => Pais, value, AlterouPais); }
        }

        /// <summary>
        /// Empty for a null country or for the placeholder, which makes the Required rule report a
        /// missing country.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'País' é obrigatório.")]
        public string NomePais => Pais.IsNull() || Pais.IsExactlyObject<PaisDtoNull>() ? string.Empty : Pais.Nome;

        private void AlterouPais()
        {
            RaisePropertyChanged(() => NomePais);
        }

        public override string Tipo => "Endereço principal (Exterior)";

        public override void ProjectedAsViewModel()
        {
            Pais = Dto.Pais;
            CodigoPostal = Dto.CodigoPostal;
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var endereco = dto as EnderecoDto;
            if (endereco.IsNull())
                return;

            endereco.Pais = Pais;
            endereco.CodigoPostal = CodigoPostal;
            // Marks the address as foreign on every write-back, whatever the flag held before.
            endereco.IsExterior = true;

            base.AtualizarDto(ref endereco);
        }

        public ICommand RemoverPaisCommand { get; set; } 
    }
}
