/*
 * Fuel purchase entry in which the user types a received quantity for each tank.
 * ProjectedAsViewModel builds one TanqueViewModel per tank dto. AtualizarDto copies the edited
 * quantities back to the dtos by matching Id. Pendencies and Valido require at least one positive
 * quantity.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;
using System.Linq;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels
{
    public class CompraCombustivelViewModel : ViewModelDtoBase<IEnumerable<TanqueCombustivelDto>>, IViewModelPrincipal, IViewModelTitulo
    {
        public CompraCombustivelViewModel() : base(new List<TanqueCombustivelDto>())
        {
        }


        public CompraCombustivelViewModel(IEnumerable<TanqueCombustivelDto> tanquesCombustivelDto) : base(tanquesCombustivelDto)
        {
            // ProjectedAsViewModel appends to this list, so the list must exist before projection
            // runs.
            TanquesViewModel = new List<TanqueViewModel>();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // Dtos of any other type are left untouched.
            if (!(dto is IEnumerable<TanqueCombustivelDto> dtos))
            {
                return;
            }
            // Each incoming tank dto takes the quantity of the tank view model with the same Id.
            foreach (var tanqueCombustivelDto in dtos)
            {
                var tanqueViewModel = TanquesViewModel.FirstOrDefault(x => x.Dto.Id == tanqueCombustivelDto.Id);
                if (tanqueCombustivelDto.Id == tanqueViewModel.Dto.Id)
                {
                    tanqueCombustivelDto.Quantidade = tanqueViewModel.Quantidade;
                }
            }
        }

        public List<TanqueViewModel> TanquesViewModel
        {
            get => GetProperty(() => TanquesViewModel);
            set => SetProperty(() => TanquesViewModel, value);
        }

        /// <summary>
        /// The list title is empty; only the ficha title below is shown.
        /// </summary>
        public string ToTituloLista() => string.Empty;

        public MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces.IFormulario CriarFormulario()
            => new CompraCombustivelFormulario(Dto);

        public string ToTituloFicha() => "Entrada de combustível";

        public override void ProjectedAsViewModel()
        {
            // Select is lazy, so each TanqueViewModel is created and projected while AddRange
            // enumerates it. Every call appends, so a second projection would add each tank again.
            var tanquesViewModel = Dto.Select(x =>
            {
                var viewModel = new TanqueViewModel(x);
                viewModel.ProjectedAsViewModel();
                return viewModel;
            });
            TanquesViewModel.AddRange(tanquesViewModel);
        }

        /// <summary>
        /// All is true on an empty list, so no tanks also produces the message. With quantities 0
        /// and 5 there is no message, and the array holds a single empty string.
        /// </summary>
        public override string[] Pendencies => TanquesViewModel.All(x => x.Quantidade == 0) ?
            new[] { "O campo 'Quantidade' deve ser maior que zero." } : new[] { string.Empty };

        /// <summary>
        /// With quantities 0 and 0, or no tanks at all, this is false; with 0 and 5 it is true.
        /// </summary>
        public override bool Valido => TanquesViewModel.Any(x => x.Quantidade > 0);
    }
}
