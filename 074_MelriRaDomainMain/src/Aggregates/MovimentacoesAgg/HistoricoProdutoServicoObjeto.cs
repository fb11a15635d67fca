/*
 * Immutable value holding one product or service line from a movement history: number, issue date,
 * internal code, description, quantity, price and total, set once through the constructor and read
 * back through getters.
 */
using System;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public struct HistoricoProdutoServicoObjeto
    {
        private readonly long _numero;
        private readonly DateTime _emissao;
        private readonly string _codigoInterno;
        private readonly string _descricaoProdutoServico;
        private readonly decimal _quantidade;
        private readonly decimal _preco;
        private readonly decimal _total;

        /// <summary>
        /// Copies every argument as passed, with no checks; total is stored as given rather than
        /// computed from quantidade times preco, and a default-constructed struct has zero numbers,
        /// DateTime.MinValue and null strings.
        /// </summary>
        public HistoricoProdutoServicoObjeto(long numero, DateTime emissao, string codigoInterno, string descricaoProdutoServico, decimal quantidade, decimal preco, decimal total)
        {
            _numero = numero;
            _emissao = emissao;
            _codigoInterno = codigoInterno;
            _descricaoProdutoServico = descricaoProdutoServico;
            _quantidade = quantidade;
            _preco = preco;
            _total = total;
        }

        public long Numero { get { return _numero; } }
        public DateTime Emissao { get { return _emissao; } }
        public string CodigoInterno { get { return _codigoInterno; } }
        public string DescricaoProdutoServico { get { return _descricaoProdutoServico; } }
        public decimal Quantidade { get { return _quantidade; } }
        public decimal Preco { get { return _preco; } }
        public decimal Total { get { return _total; } }
    }
}
