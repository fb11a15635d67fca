/*
 * Sale-price target with code 2. It flags Venda in the percentage DTO and wraps the server's
 * results in ItensVendaViewModel, so edits go to each item's sale price.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.LocaisAlteracao
{
    public class PrecoVenda : LocalAlteracao
    {
        public override int Codigo
        {
            get { return 2; }
        }

        public override string Descricao
        {
            get { return "Preço de Venda"; }
        }

        public override AlteracaoPercentualDto AlteracaoPercentualDto
        {
            // A new DTO is built on each read, so changes to a returned instance do not persist.
            get { return new AlteracaoPercentualDto { Venda = true }; }
        }

        public override ItensViewModel ObterViewModel(IEnumerable<AlteracaoPrecoItemDto> alteracaoPrecoItensDto)
        {
            return new ItensVendaViewModel(alteracaoPrecoItensDto);
        }
    }
}
