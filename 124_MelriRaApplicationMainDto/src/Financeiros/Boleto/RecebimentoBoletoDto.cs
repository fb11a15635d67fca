/*
 * Carries one receivable that a bank slip collects: issuer and payer, accounts, amounts with late
 * interest and fine, issue, due, effective and settlement dates, payment type, status, and two
 * display strings built from these. Nested objects start as null-object instances and dates as
 * DateTime.MinValue, so readers such as PessoaToText can dereference without null checks.
 * RecebimentoBoletoDtoNull overrides the getters to return zero, empty or fresh null objects, and
 * BoletoDto uses it as its default receivable.
 */
using System;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Financeiros.Boleto
{
    [KnownType(typeof(RecebimentoBoletoDtoNull))]
    public class RecebimentoBoletoDto : EntityDto
    {
        /// <summary>
        /// Empresa and Pessoa are not virtual, so the null subclass cannot override them; on a
        /// RecebimentoBoletoDtoNull they still return the PessoaBoletoDtoNull set by the field
        /// initializers, or whatever was assigned.
        /// </summary>
        public PessoaBoletoDto Empresa
        {
            get => empresa;
            set => empresa = value;
        }

        public PessoaBoletoDto Pessoa
        {
            get => pessoa;
            set => pessoa = value;
        }

        public virtual MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDto ContaBoleto
        {
            get => contaBoleto;
            set => contaBoleto = value;
        }

        public virtual decimal Valor { get; set; }

        public virtual decimal ValorJurosMoraBoleto { get; set; }

        public virtual decimal ValorMultaBoleto { get; set; }

        /// <summary>
        /// As with the other dates here, DateTime.MinValue stands for a date that was never filled
        /// in.
        /// </summary>
        public virtual DateTime DataEfetivacao { get; set; } = System.DateTime.MinValue;

        public virtual DateTime DataVencimento { get; set; } = System.DateTime.MinValue;

        public virtual DateTime DataEmissao { get; set; } = System.DateTime.MinValue;

        public virtual string Documento
        {
            get => documento;
            set => documento = value;
        }

        public virtual int Ordem { get; set; }

        public virtual MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDto Conta
        {
            get => conta;
            set => conta = value;
        }

        public virtual decimal ValorTotal { get; set; }

        public virtual MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento.EspeciePagamentoDto EspeciePagamento
        {
            get => especiePagamento;
            set => especiePagamento = value;
        }

        public virtual DateTime DataQuitacao { get; set; } = System.DateTime.MinValue;

        public virtual decimal ValorQuitacao { get; set; }

        public virtual MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.SituacaoDto Situacao
        {
            get => situacao;
            set => situacao = value;
        }

        public virtual string Descricao
        {
            get => descricao;
            set => descricao = value;
        }

        public virtual string NomeUsuario
        {
            get => nomeUsuario;
            set => nomeUsuario = value;
        }

        /// <summary>
        /// Joins Documento and Ordem with one space, e.g. Documento "NF10" and Ordem 2 give "NF10
        /// 2"; with an empty Documento and Ordem 0 it gives " 0".
        /// </summary>
        public virtual string DocumentoToText
        {
            get => string.Format("{0} {1}", Documento, Ordem);
        }

        /// <summary>
        /// Builds the payer's label from Pessoa. Because Pessoa starts as a PessoaBoletoDtoNull, it
        /// gives " - " when nothing was assigned rather than failing on null.
        /// </summary>
        public virtual string PessoaToText
        {
            get
            {
                // The trade name is shown in parentheses only when present: Nome "Maria", Fantasia
                // "Loja" and CpfCnpjFormatado "12.345" give "Maria (Loja) - 12.345"; an empty
                // Fantasia gives "Maria - 12.345".
                if (!string.IsNullOrEmpty(Pessoa.Fantasia))
                {
                    return string.Format("{0} ({1}) - {2}", Pessoa.Nome, Pessoa.Fantasia, Pessoa.CpfCnpjFormatado);
                }

                return string.Format("{0} - {1}", Pessoa.Nome, Pessoa.CpfCnpjFormatado);
            }
        }

        /// <summary>
        /// Each reference field starts as an empty string or as the null-object type of its
        /// declared type, which keeps every getter above returning a non-null value until null is
        /// assigned.
        /// </summary>
        private PessoaBoletoDto empresa = new PessoaBoletoDtoNull();
        private PessoaBoletoDto pessoa = new PessoaBoletoDtoNull();
        private MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDto contaBoleto = new MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDtoNull();
        private string documento = string.Empty;
        private MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDto conta = new MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDtoNull();
        private MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento.EspeciePagamentoDto especiePagamento = new MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento.EspeciePagamentoDtoNull();
        private MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.SituacaoDto situacao = new MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.SituacaoDtoNull();
        private string descricao = string.Empty;
        private string nomeUsuario = string.Empty;
    }

    /// <summary>
    /// Overrides only getters, so setters inherited from the base still write to fields or backing
    /// stores, but reads of every overridden property keep returning zero, MinValue, empty text or
    /// a null object.
    /// </summary>
    public class RecebimentoBoletoDtoNull : RecebimentoBoletoDto
    {
        /// <summary>
        /// A new ContaDtoNull is built on every read, as with Conta, EspeciePagamento and Situacao
        /// below, so changes made to the returned object are not kept and two reads give different
        /// references.
        /// </summary>
        public override MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDto ContaBoleto { get => new MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDtoNull(); }

        public override DateTime DataEfetivacao { get => System.DateTime.MinValue; }

        public override DateTime DataVencimento { get => System.DateTime.MinValue; }

        public override DateTime DataEmissao { get => System.DateTime.MinValue; }

        public override decimal Valor { get => decimal.Zero; }

        public override decimal ValorJurosMoraBoleto { get => decimal.Zero; }

        public override decimal ValorMultaBoleto { get => decimal.Zero; }

        public override string Documento { get => string.Empty; }

        public override int Ordem { get => 0; }

        public override MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDto Conta { get => new MelriRa.Application.Main.Dto.Financeiros.Contas.ContaDtoNull(); }

        /// <summary>
        /// Id and DataInclusao come from EntityDto and are forced here to empty text and MinValue,
        /// so a null receivable carries no identity.
        /// </summary>
        public override string Id { get => string.Empty; }

        public override decimal ValorTotal { get => decimal.Zero; }

        public override MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento.EspeciePagamentoDto EspeciePagamento { get => new MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento.EspeciePagamentoDtoNull(); }

        public override DateTime DataQuitacao { get => System.DateTime.MinValue; }

        public override decimal ValorQuitacao { get => decimal.Zero; }

        public override MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.SituacaoDto Situacao { get => new MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.SituacaoDtoNull(); }

        public override string Descricao { get => string.Empty; }

        public override DateTime DataInclusao { get => System.DateTime.MinValue; }

        public override string NomeUsuario { get => string.Empty; }

        /// <summary>
        /// Both display strings are forced to empty text, unlike the base versions, which on empty
        /// data would still give " 0" and " - ".
        /// </summary>
        public override string DocumentoToText { get => string.Empty; }

        public override string PessoaToText { get => string.Empty; }
    }
}
