/*
 * Offers the three object types and holds the type-specific view model for the selected one, built
 * over the shared ObjetoDto. Choosing a type creates a new serial, vehicle or other view model on
 * that DTO and projects it. ObjetoViewModel listens for the ViewModel change so it can resubscribe
 * to the new instance.
 */
using System.Collections.ObjectModel;
using System.Linq;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Objetos.ViewModels.Tipos
{
    public class TipoComboBoxViewModel : BindableBase
    {
        private readonly ObjetoDto _dto;

        public ObservableCollection<Tipo> Itens { get; set; } = new ObservableCollection<Tipo>();

        public TipoComboBoxViewModel(ObjetoDto dto)
        {
            _dto = dto;
            Itens.Add(new Serial());
            Itens.Add(new Veiculo());
            Itens.Add(new Outro());

            // The vehicle flag wins over a serial. Example: Veiculo true with Serial "X" selects
            // Veiculo. A non-empty Serial selects Serial, and anything else selects Outro.
            Selecionado = _dto.Veiculo ? 
                          Itens.FirstOrDefault(x => x.Is<Veiculo>()) : 
                          !string.IsNullOrEmpty(_dto.Serial) ? 
                          Itens.FirstOrDefault(x => x.Is<Serial>()) : 
                          Itens.FirstOrDefault(x => x.Is<Outro>());
        }

        public Tipo Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set
            {
                SetProperty(() => Selecionado, value, () =>
                {
                    // Every type change builds a fresh view model on the same DTO instance, so
                    // type-specific fields start from the DTO's stored values.
                    ViewModel = Selecionado.Is<Serial>() ?
                                new ObjetoSerialViewModel(_dto) :
                                Selecionado.Is<Veiculo>() ?
                                (ObjetoBase)new ObjetoVeiculoViewModel(_dto) :
                                new ObjetoOutroViewModel(_dto);
                    ViewModel.ProjectedAsViewModel();
                });
            }
        }

        public ObjetoBase ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set
            {
                SetProperty(() => ViewModel, value);
                // This raise fires even when SetProperty saw no change, so listeners can receive
                // the ViewModel notification twice.
                RaisePropertyChanged(() => ViewModel);
            }
        }
    }
}
