/*
 * Wraps a TipoItemDto as a view model with only a code and a description, both copied from Dto by
 * ProjectedAsViewModel. The two setters hand OnCodigoDescricaoChanged to SetProperty so the
 * derived CodigoDescricao label is notified.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TiposItem;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class TipoItemViewModel : ViewModelDtoBase<TipoItemDto>, IViewModelTitulo
    {
        public TipoItemViewModel() { }

        public TipoItemViewModel(TipoItemDto dto) : base(dto) { }

        public int Codigo
        {
            get => GetProperty(() => Codigo);
            set => SetProperty(() => Codigo, value, OnCodigoDescricaoChanged);
        }

        public string Descricao
        {
            get => GetProperty(() => Descricao);
            set => SetProperty(() => Descricao, value, OnCodigoDescricaoChanged);
        }

        /// <summary>
        /// Codigo 7 with Descricao "Serviços" reads "7 - Serviços".
        /// </summary>
        public string CodigoDescricao => $"{Codigo} - {Descricao}";

        private void OnCodigoDescricaoChanged() => RaisePropertyChanged(() => CodigoDescricao);

        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
        }

        /// <summary>
        /// Returns the same title for every instance, whatever Dto holds.
        /// </summary>
        public string ToTituloLista() => "Tipos do item";
    }
}
