/*
 * Fixed empty cheque, set as the starting Cheque of EspeciePagamentoChequeDto. Getters return
 * empty strings, zero, false, DateTime.MinValue or empty sequences, so callers can read or
 * enumerate members without null checks. Only Observacao keeps a value that is assigned to it.
 */
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Financeiros.Cheques
{
    public class ChequeDtoNull : ChequeDto
    {
        #region Propriedades

        public override bool Ativo => false;

        public override TimeSpan Versao => TimeSpan.Zero;

        public override string Id => string.Empty;

        public override DateTime DataInclusao => DateTime.MinValue;

        /// <summary>
        /// Situation reads EmAberto rather than a separate empty value, so a test for EmAberto is
        /// true for this instance.
        /// </summary>
        public override SituacaoCheque Situacao => SituacaoCheque.EmAberto;

        public override string SituacaoToText => string.Empty;

        /// <summary>
        /// A new BancoDtoNull is built on every read, so two reads never return the same reference.
        /// </summary>
        public override BancoDto Banco => new BancoDtoNull();

        public override string Agencia => string.Empty;

        public override string Conta => string.Empty;

        public override string Numero => string.Empty;

        public override decimal Valor => decimal.Zero;

        public override DateTime Emissao => DateTime.MinValue;

        public override DateTime PreDatado => DateTime.MinValue;

        public override string NomeEmissor => string.Empty;

        public override string DocumentoEmissor => string.Empty;

        public override string EmpresaReferencia => string.Empty;

        public override string Empresa => string.Empty;

        public override string EmpresaCnpj => string.Empty;

        public override string PessoaReferencia => string.Empty;

        public override string Pessoa => string.Empty;

        public override string PessoaCpfCnpj => string.Empty;

        /// <summary>
        /// Parcelas returns an empty sequence rather than null, so a foreach over it runs zero
        /// times.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoDto> Parcelas => Enumerable.Empty<Dto.Financeiros.PagamentosRecebimentos.PagamentoRecebimentoDto>();

        public override DateTime Compensacao => DateTime.MinValue;

        public override DateTime Devolucao => DateTime.MinValue;

        public override DateTime Repassado => DateTime.MinValue;

        /// <summary>
        /// Historicos also returns an empty sequence rather than null.
        /// </summary>
        public override System.Collections.Generic.IEnumerable<string> Historicos => Enumerable.Empty<string>();

        public override bool IsChequeEmitido => false;

        /// <summary>
        /// Observacao is the only member here with its own backing field, so a value that is
        /// assigned is returned by later reads instead of a fixed empty string.
        /// </summary>
        string observacao = string.Empty;
        public override string Observacao { get => observacao; set => observacao = value; }

        #endregion
    }
}
