/*
 * Wraps one component of a menu item for display. It copies the optional flag and product
 * description from the component and keeps the original in Dto. Remover marks the component for
 * removal and is flipped by Selecionar.
 */
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;

namespace Otus.Infraestrutura.ViewModels.Restaurante
{
    public class ItemComponenteViewModel : BindableBase
    {
        #region Propriedades
        public bool Opcional
        {
            get { return GetProperty(() => Opcional); }
            set { SetProperty(() => Opcional, value); }
        }

        public bool Remover
        {
            get { return GetProperty(() => Remover); }
            set { SetProperty(() => Remover, value); }
        }

        public string ProdutoDescricao
        {
            get { return GetProperty(() => ProdutoDescricao); }
            set { SetProperty(() => ProdutoDescricao, value); }
        }

        #endregion

        #region DTO

        public ComponenteBase Dto { get; set; }
        #endregion

        #region Construtor

        /// <summary>
        /// componente must be non-null because its members are read directly.
        /// </summary>
        public ItemComponenteViewModel(ComponenteBase componente)
        {
            Dto = componente;
            Opcional = componente.Opcional;
            ProdutoDescricao = componente.ProdutoDescricao;
        }
        #endregion

        public void Selecionar()
        {
            // Each call flips the flag, so selecting twice returns the component to not removed.
            Remover = !Remover;
        }
    }
}
