/*
 * Lets the user pick a brand and loads that brand's products and services as the temporary items,
 * replacing any earlier ones. The brand description becomes the reference text. The command also
 * carries a ParametroAtualizarDtoSelecionadoComProdutoServico instance.
 */
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Cadastros.Marcas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    public class BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityMarcaViewModel :
        BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityViewModel<MarcaDto>
    {
        public BuscaFiltroQuantidadeDisponivelTabelaPrecoEntityMarcaViewModel()
            : base("MarcaListaView") { }

        public override ISelecaoCommandParameter SelecaoCommand()
        {
            return new SelecaoPersonalizadoCommandParameter<MarcaDto>
            (View, dto =>
            {
                DescricaoReferencia = dto.Descricao;
                DadosTemporarios.Limpar();
                AdicionarItensTemporarios(dto.ProdutosServicos);
            }, new ParametroAtualizarDtoSelecionadoComProdutoServico());
        }
    }
}
