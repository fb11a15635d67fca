/*
 * Holds one history row for a parcela as a flat set of values with no behaviour beyond null
 * checks. The row carries the person, documents, order, description, amounts, emission, due and
 * settlement dates, status text, id and a movement reference. Every string property is backed by a
 * field that starts as an empty string. Each string setter rejects null, so readers can treat
 * every string as non-null. Dates start at DateTime.MinValue and numbers at zero until assigned.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;

    public class HistoricoParcelaDto
    {
        /// <summary>
        /// Starts as empty rather than null, so a freshly constructed instance already passes the
        /// getter check below.
        /// </summary>
        private string pessoaNome = string.Empty;
        public string PessoaNome
        {
            // The getter throws InvalidOperationException if the field holds null. The initializer
            // and setter never store null, so this can only fire if the field is written some
            // other way, for example by reflection.
            get => pessoaNome ?? throw new InvalidOperationException(
                "[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::PessoaNome()' is null.");
            // Assigning null throws ArgumentNullException before the assignment happens, so the
            // previous value stays in place. A caller with no value should pass an empty string
            // instead.
            set => pessoaNome = value ?? throw new ArgumentNullException(nameof(value),
                "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::PessoaNome()' to null.");
        }
        /// <summary>
        /// Follows the same rules as pessoaNome: empty by default, null refused on set, null
        /// checked again on get.
        /// </summary>
        private string pessoaDocumento = string.Empty;
        public string PessoaDocumento
        {
            get => pessoaDocumento ?? throw new InvalidOperationException(
                "[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::PessoaDocumento()' is null.");
            set => pessoaDocumento = value ?? throw new ArgumentNullException(nameof(value),
                "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::PessoaDocumento()' to null.");
        }
        private string documento = string.Empty;
        public string Documento
        {
            get => documento ?? throw new InvalidOperationException(
                "[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::Documento()' is null.");
            set => documento = value ?? throw new ArgumentNullException(nameof(value),
                "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::Documento()' to null.");
        }
        /// <summary>
        /// A plain int with no range check that defaults to 0, so a zero order cannot be told apart
        /// from one that was never set.
        /// </summary>
        public int Ordem { get; set; }
        private string descricao = string.Empty;
        public string Descricao
        {
            get => descricao ?? throw new InvalidOperationException(
                "[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::Descricao()' is null.");
            set => descricao = value ?? throw new ArgumentNullException(nameof(value),
                "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::Descricao()' to null.");
        }
        /// <summary>
        /// Valor, ValorTotal and ValorQuitado are independent decimals with no checks between them,
        /// so the code that fills them decides how they relate.
        /// </summary>
        public decimal Valor { get; set; }
        /// <summary>
        /// DataEmissao, DataVencimento and DataQuitacao all start at DateTime.MinValue and are
        /// non-nullable, so that is what a reader sees until a date is assigned.
        /// </summary>
        public DateTime DataEmissao { get; set; } = DateTime.MinValue;
        public DateTime DataVencimento { get; set; } = DateTime.MinValue;
        public decimal ValorTotal { get; set; }
        public decimal ValorQuitado { get; set; }
        public DateTime DataQuitacao { get; set; } = DateTime.MinValue;
        /// <summary>
        /// Situacao here is free text, unlike the SituacaoDto object used by PagamentoDtoNull, so
        /// no set of allowed values is enforced.
        /// </summary>
        private string situacao = string.Empty;
        public string Situacao
        {
            get => situacao ?? throw new InvalidOperationException(
                "[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::Situacao()' is null.");
            set => situacao = value ?? throw new ArgumentNullException(nameof(value),
                "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::Situacao()' to null.");
        }
        /// <summary>
        /// Id is a string that may stay empty, and nothing checks its format.
        /// </summary>
        private string id = string.Empty;
        public string Id
        {
            get => id ?? throw new InvalidOperationException(
                "[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::Id()' is null.");
            set => id = value ?? throw new ArgumentNullException(nameof(value),
                "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::Id()' to null.");
        }
        private string movimentacaoReferencia = string.Empty;
        public string MovimentacaoReferencia
        {
            get => movimentacaoReferencia ?? throw new InvalidOperationException(
                "[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::MovimentacaoReferencia()' is null.");
            set => movimentacaoReferencia = value ?? throw new ArgumentNullException(nameof(value),
                "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.HistoricoParcelaDto::MovimentacaoReferencia()' to null.");
        }
    }
