/*
 * Wraps a CodigoEnquadramentoIPIDto. Notifying Codigo and Descricao properties are filled by
 * ProjectedAsViewModel, and a combined CodigoDescricao label follows either one through
 * OnCodigoDescricaoChanged. A fixed title is supplied for lists.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CodigoEnquadramentoIPIViewModel : ViewModelDtoBase<CodigoEnquadramentoIPIDto>, IViewModelTitulo
    {
        public CodigoEnquadramentoIPIViewModel()
        {
        }

        public CodigoEnquadramentoIPIViewModel(CodigoEnquadramentoIPIDto dto)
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

        /// <summary>
        /// Built on every read, never stored. Codigo 101 with Descricao "Teste" gives "101 -
        /// Teste", and a null Descricao leaves "101 - ".
        /// </summary>
        public string CodigoDescricao
        {
            get { return string.Format("{0} - {1}", Codigo, Descricao);}
        }

        /// <summary>
        /// Both setters pass this callback, so a change to either part refreshes the label.
        /// </summary>
        private void OnCodigoDescricaoChanged()
        {
            RaisePropertyChanged(() => CodigoDescricao);
        }

        public override void ProjectedAsViewModel()
        {
            Codigo = Dto.Codigo;
            Descricao = Dto.Descricao;
        }

        /// <summary>
        /// Returns the constant list title required by IViewModelTitulo.
        /// </summary>
        public string ToTituloLista()
        {
            return "Códigos de enquadramento do IPI";
        }
    }
}
