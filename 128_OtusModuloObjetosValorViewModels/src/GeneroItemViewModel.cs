/*
 * Bindable view model for one item-genre DTO. ProjectedAsViewModel copies the integer code and the
 * description from Dto through setters that also pass OnCodigoDescricaoChanged to SetProperty.
 * That keeps the computed CodigoDescricao label in step for bindings, since the label has no
 * storage of its own.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.GenerosItem;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class GeneroItemViewModel : ViewModelDtoBase<GeneroItemDto>, IViewModelTitulo
    {
        public GeneroItemViewModel()
        {
        }

        public GeneroItemViewModel(GeneroItemDto dto)
            : base(dto)
        {
        }

        public int Codigo
        {
            get { return GetProperty(() => Codigo); }
            set { SetProperty(() => Codigo, value, OnCodigoDescricaoChanged); }
        }

        public string Descricao
        {
            get { return GetProperty(() => Descricao); }
            set { SetProperty(() => Descricao, value, OnCodigoDescricaoChanged); }
        }

        public string CodigoDescricao
        {
            get
            {
                // Codigo 7 with Descricao "Serviços" yields "7 - Serviços", and a null description
                // leaves "7 - ".
                return String.Format("{0} - {1}", Codigo, Descricao);
            }
        }

        private void OnCodigoDescricaoChanged()
        {
            RaisePropertyChanged(() => CodigoDescricao);
        }

        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
        }

        public string ToTituloLista()
        {
            return "Gêneros do item";
        }
    }
}
