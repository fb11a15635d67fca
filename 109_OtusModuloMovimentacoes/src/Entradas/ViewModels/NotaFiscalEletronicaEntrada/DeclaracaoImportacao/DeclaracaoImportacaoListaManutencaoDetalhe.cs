/*
 * Holds the list of import declarations under maintenance, each edited through a
 * DeclaracaoImportacaoFichaManutencaoDetalhe. The constructor passes the incoming dtos straight to
 * the base list.
 */
using System.Collections.Generic;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Movimentacoes.Entradas.ViewModels.NotaFiscalEletronicaEntrada.DeclaracaoImportacao
{
    public class DeclaracaoImportacaoListaManutencaoDetalhe : ListaDetalheManutencaoBase<DeclaracaoImportacaoDto, DeclaracaoImportacaoFichaManutencaoDetalhe>
    {
        public DeclaracaoImportacaoListaManutencaoDetalhe(IEnumerable<DeclaracaoImportacaoDto> dtos) : base(dtos)
        {
        }
    }
}
