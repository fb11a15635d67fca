/*
 * Maps a production order DTO to the stock view model used when finishing it. Times, raw materials
 * and collaborators are read from and written to the first stage in Etapas, the latter two only
 * when the constructor flag allows it. The produced product gets its own view model, whose changes
 * are forwarded as a change of this parent's property. AtualizarDto writes values back and copies
 * only the output stock of the produced product.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using MelriRa.Application.Main.Dto.Industrias.OrdensProducao;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Attributes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.OrdensProducao.ViewModels
{
    public class EstoqueOrdemProducaoViewModel : ViewModelDtoBase<OrdemProducaoDto>, IViewModelPrincipal
    {
        /// <summary>
        /// When false, as with the parameterless constructor, raw materials and collaborators are
        /// neither created nor written back, and their view models stay null.
        /// </summary>
        private readonly bool _criarMateriasPrimas;

        public EstoqueOrdemProducaoViewModel()
        {

        }

        public EstoqueOrdemProducaoViewModel(OrdemProducaoDto dto, bool criarMateriasPrimas = true) : base(dto)
        {
            _criarMateriasPrimas = criarMateriasPrimas;
        }

        public DateTime DataHoraInicio
        {
            get { return GetProperty(() => DataHoraInicio); }
            // The setter also copies the value into a static field because the static
            // ValidarDataFim has no instance to read the start from; that field is shared by every
            // instance of this class.
            set { SetProperty(() => DataHoraInicio, value, () => _dataHoraInicio = value); }
        }

        private static DateTime _dataHoraInicio;

        [CustomValidation(typeof(EstoqueOrdemProducaoViewModel), "ValidarDataFim", ErrorMessage = "O campo 'Data/Hora fim' não pode ser menor que Data/Hora início.")]
        public DateTime DataHoraFim
        {
            get { return GetProperty(() => DataHoraFim); }
            set { SetProperty(() => DataHoraFim, value); }
        }

        /// <summary>
        /// Compares only the date parts, so times are ignored: an end at 08:00 and a start at 17:00
        /// on the same day passes, while an end on the previous day fails with an empty-message
        /// result.
        /// </summary>
        public static ValidationResult ValidarDataFim(object value, ValidationContext context)
        {
            var dataHoraFim = HelperDate.TryToDateTime(value);

            return dataHoraFim.Date >= _dataHoraInicio.Date ? ValidationResult.Success : new ValidationResult(string.Empty);
        }

        public MateriaPrimaViewModel MateriaPrimaViewModel
        {
            get { return GetProperty(() => MateriaPrimaViewModel); }
            set { SetProperty(() => MateriaPrimaViewModel, value); }
        }

        [Valid]
        public EstoqueProdutoProduzidoViewModel EstoqueProdutoProduzidoViewModel
        {
            get { return GetProperty(() => EstoqueProdutoProduzidoViewModel); }
            set { SetProperty(() => EstoqueProdutoProduzidoViewModel, value); }
        }

        public ColaboradoresViewModel ColaboradoresViewModel
        {
            get { return GetProperty(() => ColaboradoresViewModel); }
            set { SetProperty(() => ColaboradoresViewModel, value); }
        }

        public override void ProjectedAsViewModel()
        {
            DataHoraInicio = Dto.Etapas.FirstOrDefault().DataHoraInicio;

            // An unset end time (DateTime.MinValue) is shown as the current time.
            DataHoraFim = Dto.Etapas.FirstOrDefault().DataHoraFim.Equals(DateTime.MinValue)
                ? DateTime.Now
                : Dto.Etapas.FirstOrDefault().DataHoraFim;

            if (_criarMateriasPrimas)
            {
                MateriaPrimaViewModel = new MateriaPrimaViewModel(Dto.Etapas.FirstOrDefault().Itens, true);

                MateriaPrimaViewModel.ProjectedAsViewModel();

                ColaboradoresViewModel = new ColaboradoresViewModel(Dto.Etapas.FirstOrDefault().Colaboradores);
            }

            EstoqueProdutoProduzidoViewModel = new EstoqueProdutoProduzidoViewModel(Dto.ProdutoProduzido);

            // The handler is attached before the child projects, so changes raised during its
            // projection already reach this parent.
            EstoqueProdutoProduzidoViewModel.PropertyChanged += EstoqueProdutoProduzidoViewModelOnPropertyChanged;

            EstoqueProdutoProduzidoViewModel.ProjectedAsViewModel();
        }

        private void EstoqueProdutoProduzidoViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Any change inside the child is re-raised as a change of the whole
            // EstoqueProdutoProduzidoViewModel property, whatever property changed.
            RaisePropertyChanged(() => EstoqueProdutoProduzidoViewModel);
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var ordemProducaoDto = (dto as OrdemProducaoDto);

            // A DTO of another type yields null through as and leaves the method without writing
            // anything.
            if (ordemProducaoDto.IsNull())
            {
                return;
            }

            if (_criarMateriasPrimas)
            {
                // Writes back to the same first stage read in ProjectedAsViewModel; other stages
                // are left as they are.
                ordemProducaoDto.Etapas.FirstOrDefault().Itens = MateriaPrimaViewModel.Itens.Itens.Select(x => x.ObterDto());

                ordemProducaoDto.Etapas.FirstOrDefault().Colaboradores = ColaboradoresViewModel.Colaboradores.Itens;

                ordemProducaoDto.Etapas.FirstOrDefault().DataHoraInicio = DataHoraInicio;

                ordemProducaoDto.Etapas.FirstOrDefault().DataHoraFim = DataHoraFim;
            }

            // Only the output stock is copied from the produced product's DTO; its other fields in
            // the order DTO stay unchanged.
            ordemProducaoDto.ProdutoProduzido.EstoqueSaida = EstoqueProdutoProduzidoViewModel.Dto.EstoqueSaida;
        }

        public IFormulario CriarFormulario()
        {
            return new EstoqueOrdemProducaoFormulario(Dto);
        }

        public string ToTituloLista()
        {
            return "Estoques da ordem de produção";
        }

        public string ToTituloFicha()
        {
            return "Estoque da ordem de produção";
        }

        public override void Dispose()
        {
            // Null-conditional disposal because the raw-material and collaborator view models
            // exist only when the flag was set.
            MateriaPrimaViewModel?.Dispose();

            ColaboradoresViewModel?.Dispose();

            EstoqueProdutoProduzidoViewModel.PropertyChanged -= EstoqueProdutoProduzidoViewModelOnPropertyChanged;
            EstoqueProdutoProduzidoViewModel?.Dispose();

            base.Dispose();
        }
    }
}
