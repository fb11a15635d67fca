/*
 * Wraps a CFOPDto as notifying Codigo and Descricao properties, which ProjectedAsViewModel fills
 * from the Dto. It also exposes the combined CodigoDescricao label and gives a fixed list title
 * through IViewModelTitulo.
 */
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.CsFOP;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ObjetosValor.ViewModels
{
    public class CFOPViewModel : ViewModelDtoBase<CFOPDto>, IViewModelTitulo
    {
        public CFOPViewModel()
        {
        }

        public CFOPViewModel(CFOPDto dto)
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
        /// Formatted on each read, and both setters call OnCodigoDescricaoChanged so bindings read
        /// it again. For example, Codigo 5 with Descricao "Venda" gives "5 - Venda".
        /// </summary>
        public string CodigoDescricao
        {
            get { return string.Format("{0} - {1}", Codigo, Descricao);}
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

        /// <summary>
        /// Returns a constant title for lists of these items.
        /// </summary>
        public string ToTituloLista()
        {
            return "CFOP's";
        }
    }
}
