/*
 * Wraps a fiscal document's movement for panel display. It is built with
 * Criar().ComMovimentacao(...).Build(), where ComMovimentacao returns the same instance and Build
 * returns a copy.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class DocumentoFiscalEletronicoLocal
    {
        private DocumentoFiscalEletronicoLocal() { }

        private DocumentoFiscalEletronicoLocal(MovimentacaoDto movimentacao)
        {
            Movimentacao = movimentacao;
        }

        public MovimentacaoDto Movimentacao { get; protected set; }

        /// <summary>
        /// This is true only for Nfce, Nfe and DocumentoFiscal movement types. For every other
        /// type, the situation is hidden.
        /// </summary>
        public bool MostrarSituacao => Movimentacao.Tipo == TipoMovimentacao.Nfce || Movimentacao.Tipo == TipoMovimentacao.Nfe || Movimentacao.Tipo == TipoMovimentacao.DocumentoFiscal;

        /// <summary>
        /// This reads both Movimentacao and its Pessoa, so the movement must be set before the
        /// object is displayed.
        /// </summary>
        public override string ToString()
        {
            return $"Número: {Movimentacao.Numero} Cliente: {Movimentacao.Pessoa.Nome}";
        }

        public static DocumentoFiscalEletronicoLocal Criar()
        {
            return new DocumentoFiscalEletronicoLocal();
        }

        public DocumentoFiscalEletronicoLocal ComMovimentacao(MovimentacaoDto movimentacao)
        {
            Movimentacao = movimentacao;
            return this;
        }

        public DocumentoFiscalEletronicoLocal Build()
        {
            return new DocumentoFiscalEletronicoLocal(Movimentacao);
        }
    }
}
