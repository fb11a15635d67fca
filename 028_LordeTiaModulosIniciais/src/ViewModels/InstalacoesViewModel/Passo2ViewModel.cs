/*
 * Holds the terms-of-use step's state. Ticking AceitouTermosDeUso sets Valido to the same value,
 * so the step is valid only while the terms are accepted. The advance button caption is fixed.
 */
using System.Linq.Expressions;
using DevExpress.Mvvm;
using LordeTia.Infraestrutura.Interfaces;

namespace LordeTia.Modulos.Iniciais.ViewModels.InstalacoesViewModel
{
    public class Passo2ViewModel : BindableBase, IViewModelBase
    {
        public Passo2ViewModel(ICor cor)
        {            
            Cor = cor;
            RaisePropertyChanged(() => DescricaoBotaoAvancar);
        }
        
        public ICor Cor { get; }
                
        public bool Valido
        {
            get { return GetProperty(() => Valido); }
            set { SetProperty(() => Valido, value); }
        }        

        public string DescricaoBotaoAvancar
        {
            get { return "Avançar"; }
        }
                
        public bool AceitouTermosDeUso
        {
            get { return GetProperty(() => AceitouTermosDeUso); }
            // SetProperty runs the callback only when the stored value actually changes, so
            // unticking sets Valido back to false.
            set { SetProperty(() => AceitouTermosDeUso, value, () => { Valido = value; }); }
        }

        public void Avancar()
        {
            
        }
    }
}
