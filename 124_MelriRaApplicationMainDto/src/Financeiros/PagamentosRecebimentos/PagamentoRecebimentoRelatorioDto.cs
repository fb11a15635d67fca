/*
 * Holds one row of a payments-and-receipts report as plain settable values, with a single computed
 * property, PessoaToText, that joins the party name with an optional fiscal-document name. The
 * string fields start as empty strings and the dates start at DateTime.MinValue, so a freshly
 * built row has no null text. The setters store whatever they are given, null included.
 */
using System;

namespace MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos
{
    public class PagamentoRecebimentoRelatorioDto
    {
        private string _empresa = string.Empty;
        private string _empresaCnpj = string.Empty;
        private string _documento = string.Empty;
        private string _situacao = string.Empty;
        private string _pessoa = string.Empty;
        /// <summary>
        /// A date that was never assigned reads as DateTime.MinValue, so consumers can only spot an
        /// absent date by comparing it with that value.
        /// </summary>
        public DateTime DataInclusao { get; set; } = DateTime.MinValue;
        public DateTime DataVencimento { get; set; } = DateTime.MinValue;
        public DateTime DataQuitacao { get; set; } = DateTime.MinValue;
        public DateTime DataEmissao { get; set; } = DateTime.MinValue;
        private string _especie = string.Empty;
        /// <summary>
        /// Defaults to 0 until assigned; nothing in this class derives it.
        /// </summary>
        public int Ordem { get; set; }
        public string Empresa
        {
            get => _empresa;
            set => _empresa = value;
        }

        public string EmpresaCnpj
        {
            get => _empresaCnpj;
            set => _empresaCnpj = value;
        }

        public string Documento
        {
            get => _documento;
            set => _documento = value;
        }

        public string Situacao
        {
            get => _situacao;
            set => _situacao = value;
        }

        public string Pessoa
        {
            get => _pessoa;
            set => _pessoa = value;
        }

        public string Especie
        {
            get => _especie;
            set => _especie = value;
        }

        /// <summary>
        /// ValorCorrigido, Valor and ValorQuitado are stored independently; no member here computes
        /// one from another.
        /// </summary>
        public decimal ValorCorrigido { get; set; }
        public decimal Valor { get; set; }
        public decimal ValorQuitado { get; set; }
        private string _nossoNumero = string.Empty;
        public string NossoNumero
        {
            get => _nossoNumero;
            set => _nossoNumero = value;
        }

        private string _pessoaDocumentoFiscalNome = string.Empty;
        public string PessoaDocumentoFiscalNome
        {
            get => _pessoaDocumentoFiscalNome;
            set => _pessoaDocumentoFiscalNome = value;
        }

        /// <summary>
        /// Read-only and rebuilt on each read from Pessoa and PessoaDocumentoFiscalNome. For
        /// example, Pessoa "X" with PessoaDocumentoFiscalNome "Y" gives "X/Y", while a null or
        /// empty PessoaDocumentoFiscalNome gives just "X".
        /// </summary>
        public string PessoaToText
        {
            get
            {
                if (!string.IsNullOrEmpty(PessoaDocumentoFiscalNome))
                {
                    return $"{Pessoa}/{PessoaDocumentoFiscalNome}";
                }
                return Pessoa;
            }
        }
        private string _contaReferencia = string.Empty;
        public string ContaReferencia
        {
            get => _contaReferencia;
            set => _contaReferencia = value;
        }

        private string _contaDescricao = string.Empty;
        public string ContaDescricao
        {
            get => _contaDescricao;
            set => _contaDescricao = value;
        }

        private string _observacao = string.Empty;
        public string Observacao
        {
            get => _observacao;
            set => _observacao = value;
        }
    }
}
