/*
 * Bindable view model for one goods-origin DTO, following the same code-and-description pattern as
 * the CST view models. ProjectedAsViewModel assigns Codigo and Descricao from Dto. Each setter
 * hands OnCodigoDescricaoChanged to SetProperty, which raises a notification for CodigoDescricao
 * so a bound label picks up the new pair.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class OrigemMercadoriaViewModel : ViewModelDtoBase<OrigemMercadoriaDto>, IViewModelTitulo
    {
        public OrigemMercadoriaViewModel()
        {
        }

        public OrigemMercadoriaViewModel(OrigemMercadoriaDto dto)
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
                // Code 0 with description "Texto" becomes "0 - Texto". There is no padding, so
                // codes of different lengths do not line up.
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
            return "Origens da mercadoria";
        }
    }
}
