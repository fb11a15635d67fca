/*
 * A row of per-person accumulated movement history: last movement date, movement type, name, tax
 * ID, phone, quantity, total, municipality, state and stock-movement type. Every string property
 * defaults to the empty string and throws ArgumentNullException when set to null. Values that can
 * be absent must therefore be sent as the empty string. DataUltimaMovimentacao defaults to
 * DateTime.MinValue, so a row that never had a movement can be recognised by that value.
 * Quantidade and Total are plain decimals that start at 0. Tipo is a read-only alias that returns
 * TipoMovimentacao.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class HistoricoAcumuladoPessoaDto
    {
        public DateTime DataUltimaMovimentacao
        {
            get;
            set;
        } = DateTime.MinValue;

        public string TipoMovimentacao
        {
            get { return _tipoMovimentacao; }
            set { _tipoMovimentacao = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private string _tipoMovimentacao = string.Empty;

        /// <summary>
        /// Reads through to TipoMovimentacao on every call, so it always matches that property and
        /// cannot be set by itself.
        /// </summary>
        public string Tipo => TipoMovimentacao;

        public string NomePessoa
        {
            get { return _nome; }
            set { _nome = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private string _nome = string.Empty;

        public string CpfCnpj
        {
            get { return _cpfcnpj; }
            set { _cpfcnpj = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private string _cpfcnpj = string.Empty;

        public string Telefone
        {
            get { return _telefone; }
            set { _telefone = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private string _telefone = string.Empty;

        public decimal Quantidade
        {
            get;
            set;
        }

        public decimal Total
        {
            get;
            set;
        }

        public string Municipio
        {
            get { return _municipio; }
            set { _municipio = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private string _municipio = string.Empty;

        public string Uf
        {
            get { return _uf; }
            set { _uf = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private string _uf = string.Empty;

        /// <summary>
        /// This is separate from TipoMovimentacao, and the two are never set from each other.
        /// </summary>
        public string TipoMovimentoEstoque
        {
            get { return _tipoMovimentoEstoque; }
            set { _tipoMovimentoEstoque = value ?? throw new ArgumentNullException(paramName: nameof(value)); }
        }

        private string _tipoMovimentoEstoque = string.Empty;
    }
}
