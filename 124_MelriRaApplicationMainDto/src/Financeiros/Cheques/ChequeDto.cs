/*
 * Describes a cheque for the application layer: bank data, amounts, the issuer, linked company and
 * person, status dates and history. NullGuard rejects nulls, so every reference property starts
 * non-null and DateTime fields use DateTime.MinValue to mean "not set". The ToText and
 * HistoricoToText members build display text from these fields, and Duplicar clears identity
 * fields in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using NullGuard;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Financeiros.Cheques
{
    [NullGuard(ValidationFlags.All)]
    [KnownType(typeof (ChequeDtoNull ))]
    public class ChequeDto : EntityDto
    {
        public virtual string SituacaoToText { get; set; } = string.Empty;

        public virtual BancoDto Banco { get; set; } = new BancoDtoNull();

        public virtual string Agencia { get; set; } = string.Empty;

        public virtual string Conta { get; set; } = string.Empty;

        public virtual string Numero { get; set; } = string.Empty;

        public virtual DateTime Emissao { get; set; } = DateTime.MinValue;

        /// <summary>
        /// DateTime.MinValue marks a cheque with no post-date, which ToText checks before printing
        /// this line.
        /// </summary>
        public virtual DateTime PreDatado { get; set; } = DateTime.MinValue;

        public virtual decimal Valor { get; set; } = decimal.Zero;

        public virtual string NomeEmissor { get; set; } = string.Empty;

        public virtual string DocumentoEmissor { get; set; } = string.Empty;

        public virtual string EmpresaReferencia { get; set; } = string.Empty;

        public virtual string Empresa { get; set; } = string.Empty;

        public virtual string EmpresaCnpj { get; set; } = string.Empty;

        public virtual string PessoaReferencia { get; set; } = string.Empty;

        public virtual string Pessoa { get; set; } = string.Empty;

        public virtual string PessoaCpfCnpj { get; set; } = string.Empty;

        public virtual IEnumerable<PagamentoRecebimentoDto> Parcelas { get; set; } = Enumerable.Empty<PagamentoRecebimentoDto>();

        public virtual DateTime Compensacao { get; set; } = DateTime.MinValue;

        public virtual DateTime Devolucao { get; set; } = DateTime.MinValue;

        public virtual DateTime Repassado { get; set; } = DateTime.MinValue;

        public virtual SituacaoCheque Situacao { get; set; } = SituacaoCheque.Aguardando;

        public virtual IEnumerable<string> Historicos { get; set; } = Enumerable.Empty<string>();

        public virtual bool IsChequeEmitido { get; set; } = false;

        public virtual string Observacao { get; set; } = string.Empty;

        /// <summary>
        /// Joins the history entries one per line; an empty Historicos gives an empty string.
        /// </summary>
        public string HistoricoToText => string.Join(Environment.NewLine, this.Historicos);

        public override string ToText
        {
            get
            {
                // Trace: with PreDatado left at MinValue the result has three lines, Número,
                // Emissão and Emissor, and the last line has no trailing newline.
                var dados = $"Número: {this.Numero}{Environment.NewLine}" +
                            $"Emissão: {this.Emissao:dd/MM/yyyy}{Environment.NewLine}";

                if (this.PreDatado != DateTime.MinValue)
                    dados += $"Pré -datado: {this.PreDatado:dd/MM/yyyy}{Environment.NewLine}";

                dados += $"Emissor: {this.NomeEmissor}";

                return dados;
            }
        }

        /// <summary>
        /// Mutates this instance rather than returning a copy: Id, Numero and Parcelas are reset
        /// while Valor, Banco, the dates and everything else stay as they were. Parcelas becomes a
        /// new empty List rather than Enumerable.Empty.
        /// </summary>
        public void Duplicar()
        {
            this.Id = string.Empty;
            this.Numero = string.Empty;
            this.Parcelas = new List<PagamentoRecebimentoDto>();
        }
    }

}
