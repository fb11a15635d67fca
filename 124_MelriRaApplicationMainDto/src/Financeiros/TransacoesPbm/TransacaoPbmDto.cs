/*
 * Carries one transaction record: authorization number, Nsu, agreement CNPJ, the TipoPbm, a
 * reference company, its item lines, the movement type and number, a cancelled flag and two
 * totals. It builds on EntityVersaoDto and gives every string field an empty default. ValorTotal
 * and ValorRepasse are separate settable values, not sums over Itens.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Financeiros.TransacoesPbm
{
    /// <summary>
    /// Members inherited from EntityVersaoDto come with this type.
    /// </summary>
    public class TransacaoPbmDto : EntityVersaoDto
    {
        private string numeroAutorizacao = string.Empty;
        public string NumeroAutorizacao
        {
            get { return numeroAutorizacao; }
            set { numeroAutorizacao = value; }
        }

        private string nsu = string.Empty;
        public string Nsu
        {
            get { return nsu; }
            set { nsu = value; }
        }

        /// <summary>
        /// Held as free text with an empty default, with no format check here.
        /// </summary>
        private string cnpjConvenio = string.Empty;
        public string CnpjConvenio
        {
            get { return cnpjConvenio; }
            set { cnpjConvenio = value; }
        }

        public TipoPbm TipoPbm { get; set; }

        private string empresaReferencia = string.Empty;
        public string EmpresaReferencia
        {
            get { return empresaReferencia; }
            set { empresaReferencia = value; }
        }

        /// <summary>
        /// Starts as an empty sequence, so a transaction with no items still enumerates without a
        /// null check.
        /// </summary>
        private IEnumerable<ItemTransacaoPbmDto> itens = Enumerable.Empty<ItemTransacaoPbmDto>();
        public IEnumerable<ItemTransacaoPbmDto> Itens
        {
            get { return itens; }
            set { itens = value; }
        }

        private string tipoMovimentacao = string.Empty;
        public string TipoMovimentacao
        {
            get { return tipoMovimentacao; }
            set { tipoMovimentacao = value; }
        }
        public long NumeroMovimentacao { get; set; }
        /// <summary>
        /// Cancelado is a plain flag; nothing here clears the totals or items when it is set.
        /// </summary>
        public bool Cancelado { get; set; }
        /// <summary>
        /// Stored independently of Itens, so ValorTotal can disagree with the items' Total values
        /// unless the caller keeps them aligned.
        /// </summary>
        public decimal ValorTotal { get; set; }
        public decimal ValorRepasse { get; set; }
    }
}
