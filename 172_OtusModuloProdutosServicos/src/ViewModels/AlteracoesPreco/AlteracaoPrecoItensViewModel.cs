/*
 * Presents the calculated price items. The item collection serves as its Dto, and the
 * ItensViewModel that produced it is kept alongside.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco
{
    public class AlteracaoPrecoItensViewModel : ViewModelDtoBase<IEnumerable<AlteracaoPrecoItemDto>>
    {
        /// <summary>
        /// The base receives itens.Itens as the Dto. Saving reads each item's Preco from that Dto.
        /// </summary>
        public AlteracaoPrecoItensViewModel(ItensViewModel itens)
            : base(itens.Itens)
        {
            Itens = itens;
        }

        #region Propriedades
        public ItensViewModel Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }
        #endregion

        public override void ProjectedAsViewModel()
        {
        }

        /// <summary>
        /// The wrapped ItensViewModel is disposed before the base, so it is released together with
        /// this tab.
        /// </summary>
        public override void Dispose()
        {
            Itens.Dispose();
            base.Dispose();
        }
    }
}
