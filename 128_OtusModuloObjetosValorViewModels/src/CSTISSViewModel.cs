/*
 * Bindable wrapper for a CST ISS DTO, built like the other code-and-description view models here.
 * ProjectedAsViewModel reads Codigo and Descricao from Dto through the property setters. Each
 * setter passes OnCodigoDescricaoChanged to SetProperty so the computed CodigoDescricao label is
 * notified too. ToTituloLista supplies the fixed title "CST ISS" for IViewModelTitulo.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesMunicipal;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;
using System;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CSTISSViewModel : ViewModelDtoBase<CSTISSDto>, IViewModelTitulo
    {
        public CSTISSViewModel()
        {
        }

        public CSTISSViewModel(CSTISSDto dto)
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
                // No padding is applied, so code 1 shows as "1 - text", unlike the three-digit
                // format in the IS view model.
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
            return "CST ISS";
        }
    }
}
