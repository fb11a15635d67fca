/*
 * Shows one component of a quick-menu item with a removal toggle. The constructor copies Opcional
 * and ProdutoDescricao from the wrapped component, and Selecionar flips Remover, which starts
 * false.
 */
using DevExpress.Mvvm;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using System;

namespace Otus.Infraestrutura.ViewModels.MenuRapido
{
    public class ItemMenuRapidoComponenteViewModel : BindableBase
    {
        public ComponenteBase Dto { get; set; }

        public ItemMenuRapidoComponenteViewModel(ComponenteBase componente)
        {
            Dto = componente;
            Opcional = componente.Opcional;
            ProdutoDescricao = componente.ProdutoDescricao;
        }

        public Boolean Opcional
        {
            get { return GetProperty(() => Opcional); }
            set { SetProperty(() => Opcional, value); }
        }

        public Boolean Remover
        {
            get { return GetProperty(() => Remover); }
            set { SetProperty(() => Remover, value); }
        }
        public String ProdutoDescricao
        {
            get { return GetProperty(() => ProdutoDescricao); }
            set { SetProperty(() => ProdutoDescricao, value); }
        }

        /// <summary>
        /// Each call inverts Remover. The choice is kept only here and is not written back to Dto.
        /// </summary>
        public void Selecionar()
        {
            Remover = !Remover;
        }
    }
}
