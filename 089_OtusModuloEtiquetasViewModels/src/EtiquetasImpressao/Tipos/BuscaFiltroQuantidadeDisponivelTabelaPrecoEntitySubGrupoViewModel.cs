/*
 * Lets the user pick a product subgroup and fills the temporary label list with its products. The
 * description comes from the subgroup. When UtilizarQuantidadeDisponivel is on, each item's label
 * count is recomputed from stock on every change of the flag, and Limpar turns it off again.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using Otus.Modulo.Etiquetas.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Behavior;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Modulo.Windows.ViewModels.Base;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    public class BuscaFiltroQuantidadeDisponivelTabelaPrecoEntitySubGrupoViewModel :
        BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityViewModel<SubGrupoDto>
    {
        public BuscaFiltroQuantidadeDisponivelTabelaPrecoEntitySubGrupoViewModel()
            : base("ProdutoServicoSubGrupoListaView")
        {
        }

        /// <summary>
        /// The stock is truncated with decimal.ToInt32, so a stock of 2.5 with 3 per item gives 6.
        /// A stock beyond the Int32 range throws OverflowException.
        /// </summary>
        protected override void PreencherNumeroEtiquetasPorItem()
        {
            foreach (DadoProduto item in DadosTemporarios.Itens.OfType<DadoProduto>())
            {
                item.SetarQuantidadeEtiquetas(UtilizarQuantidadeDisponivel ? decimal.ToInt32(item.QuantidadeEstoque) * NumeroEtiquetasPorItem : NumeroEtiquetasPorItem);
            }
        }

        public override bool UtilizarQuantidadeDisponivel
        {
            get
            {
                return GetProperty(() => UtilizarQuantidadeDisponivel);
            }

            set
            {
                SetProperty(() => UtilizarQuantidadeDisponivel, value, PreencherNumeroEtiquetasPorItem);
            }
        }

        public override void Limpar()
        {
            base.Limpar();
            UtilizarQuantidadeDisponivel = false;
        }

        public override ISelecaoCommandParameter SelecaoCommand()
        {
            return new SelecaoPersonalizadoCommandParameter<SubGrupoDto>(View, dto =>
            {
                DescricaoReferencia = dto.Descricao;
                // The earlier subgroup's items are removed before the new ones are added.
                DadosTemporarios.Limpar();
                AdicionarItensTemporarios(dto.ProdutosServicos);

            }, new ParametroAtualizarDtoSelecionadoComProdutoServico());
        }
    }
}
