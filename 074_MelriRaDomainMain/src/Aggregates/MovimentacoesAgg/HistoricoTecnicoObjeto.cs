/*
 * Immutable value for one service a technician performed: technician name, document number, issue
 * date, service description, quantity, price and total, all fixed in the constructor and exposed
 * only through getters.
 */
using System;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public struct HistoricoTecnicoObjeto
    {
        private readonly string _nomeTecnico;
        private readonly long _numero;
        private readonly DateTime _emissao;
        private readonly string _descricaoServicoPrestado;
        private readonly decimal _quantidade;
        private readonly decimal _preco;
        private readonly decimal _total;

        /// <summary>
        /// Stores each argument as passed, without validation, so Total may disagree with
        /// Quantidade times Preco; default(HistoricoTecnicoObjeto) leaves strings null, numbers
        /// zero and Emissao at DateTime.MinValue.
        /// </summary>
        public HistoricoTecnicoObjeto(string nomeTecnico, long numero, DateTime emissao, string descricaoServicoPrestado, decimal quantidade, decimal preco, decimal total)
        {
            _nomeTecnico = nomeTecnico;
            _numero = numero;
            _emissao = emissao;
            _descricaoServicoPrestado = descricaoServicoPrestado;
            _quantidade = quantidade;
            _preco = preco;
            _total = total;
        }

        public string NomeTecnico { get { return _nomeTecnico; } }
        public long Numero { get { return _numero; } }
        public DateTime Emissao { get { return _emissao; } }
        public string DescricaoServicoPrestado { get { return _descricaoServicoPrestado; } }
        public decimal Quantidade { get { return _quantidade; } }
        public decimal Preco { get { return _preco; } }
        public decimal Total { get { return _total; } }
    }
}
