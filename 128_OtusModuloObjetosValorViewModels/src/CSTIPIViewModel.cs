/*
 * Presents a CST IPI DTO as a bindable view model. ProjectedAsViewModel copies the DTO's code and
 * description into change-notifying properties, and CodigoDescricao joins the two into one label.
 * Both setters pass OnCodigoDescricaoChanged to SetProperty, because CodigoDescricao has no
 * storage of its own and needs its own change notification.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CSTIPIViewModel : ViewModelDtoBase<CSTIPIDto>, IViewModelTitulo
    {
        public CSTIPIViewModel()
        {
        }

        public CSTIPIViewModel(CSTIPIDto dto)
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
            get {
                // Rebuilt on every read. Codigo 50 with Descricao "Outras" gives "50 - Outras",
                // and a null Descricao formats as empty, giving "50 - ".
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
            return "CST IPI";
        }
    }
}
