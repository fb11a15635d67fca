/*
 * Maps numbering rows into MovimentacaoNumeracao objects, each with its
 * MovimentacaoNumeracaoNotaFiscal part taken from the same row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Dapper.Framework.Mapper;
using TalriBex.Framework.Helpers;
using TalriBex.ServiceG5.Objects.Movimentacoes;
using TalriBex.ServiceG5.Types;

namespace TalriBex.ServiceG5.Mappers
{
    public class MapperProjectionMovimentacaoNumeracao : MapperProjection<MovimentacaoNumeracao>
    {
        public override IEnumerable<MovimentacaoNumeracao> Map(IEnumerable<Object[]> allObjs)
        {
            var movimentacoesNumeracoes = new List<MovimentacaoNumeracao>();

            // A row is kept when its numbering is active, or when it is of the
            // NumeroDocumentoAuxiliar type even if inactive. After that filter, only the first row
            // per numbering id is mapped.
            var movimentacoesNumeracoesMapeadas = allObjs.
                Where(movNumeracao => ((MovimentacaoNumeracao)movNumeracao[0]).Ativo || ((MovimentacaoNumeracao)movNumeracao[0]).TipoNumeroMovimentacao == NumeroMovimentacao.NumeroDocumentoAuxiliar).
                GroupBy(movNumeracao => ((MovimentacaoNumeracao)movNumeracao[0]).Id).
                Select(x => x.FirstOrDefault());

            foreach (var objsNumeracao in movimentacoesNumeracoesMapeadas)
            {
                var movimentacao = objsNumeracao.To<MovimentacaoNumeracao>();
                movimentacao.MovimentacaoNumeracaoNotaFiscal = objsNumeracao.To<MovimentacaoNumeracaoNotaFiscal>();
                movimentacoesNumeracoes.Add(movimentacao);
            }

            return movimentacoesNumeracoes;
        }
    }
}
