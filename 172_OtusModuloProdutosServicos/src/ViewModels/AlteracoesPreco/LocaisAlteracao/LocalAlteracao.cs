/*
 * Abstract target of a percentage change. Each subclass supplies a code, a label, the flag DTO
 * sent to the server, and the list view model for the returned items.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.LocaisAlteracao
{
    public abstract class LocalAlteracao
    {
        public abstract int Codigo { get; }

        public abstract string Descricao { get; }

        public abstract AlteracaoPercentualDto AlteracaoPercentualDto { get; }

        public abstract ItensViewModel ObterViewModel(IEnumerable<AlteracaoPrecoItemDto> alteracaoPrecoItensDto);
    }
}
