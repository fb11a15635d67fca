/*
 * Cost-price target with code 1. It flags Custo in the percentage DTO and wraps the server's
 * results in ItensCustoViewModel, so edits go to each item's cost price.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.LocaisAlteracao
{
    public class PrecoCusto : LocalAlteracao
    {
        public override int Codigo
        {
            get { return 1; }
        }

        public override string Descricao
        {
            get { return "Preço de Custo"; }
        }

        public override AlteracaoPercentualDto AlteracaoPercentualDto
        {
            // A new DTO is built on each read, so changes to a returned instance do not persist.
            get { return new AlteracaoPercentualDto { Custo = true }; }
        }

        public override ItensViewModel ObterViewModel(IEnumerable<AlteracaoPrecoItemDto> alteracaoPrecoItensDto)
        {
            return new ItensCustoViewModel(alteracaoPrecoItensDto);
        }
    }
}
