/*
 * Defines a message carrying a sequence of RelacaoCfop pairs, each linking an integer CFOP code to
 * an OperacaoFiscalDto.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;

namespace Otus.Modulo.Movimentacoes.Events
{
    public class RelacaoCfop
    {
        public RelacaoCfop(int codigoCfop, OperacaoFiscalDto operacaoFiscalCorrespondente)
        {
            CodigoCfop = codigoCfop;
            OperacaoFiscalCorrespondente = operacaoFiscalCorrespondente;
        }

        /// <summary>
        /// Protected setters keep each pair fixed after construction for outside code, unlike the
        /// event's public setter.
        /// </summary>
        public int CodigoCfop { get; protected set; }
        public OperacaoFiscalDto OperacaoFiscalCorrespondente { get; protected set; }
    }

    public class GravouRelacaoCfopsEvent
    {
        public GravouRelacaoCfopsEvent(IEnumerable<RelacaoCfop> relacoesCfop)
        {
            // Stores the given sequence as is; no copy, null check or enumeration happens here.
            RelacoesCfop = relacoesCfop;
        }

        public IEnumerable<RelacaoCfop> RelacoesCfop { get; set; }
    }
}
