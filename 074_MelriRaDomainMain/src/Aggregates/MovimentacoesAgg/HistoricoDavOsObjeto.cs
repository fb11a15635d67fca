/*
 * Holds a read-only snapshot of a record's number, four dates, three decimal totals and two text
 * fields. The constructor copies each argument into a readonly field, and each property only
 * returns its field, so values never change after construction.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    /// <summary>
    /// As a struct, default or new HistoricoDavOsObjeto() skips this constructor, leaving Numero at
    /// 0, every date at DateTime.MinValue, every total at 0 and both strings null.
    /// </summary>
    public struct HistoricoDavOsObjeto
    {
        /// <summary>
        /// Arguments are stored as passed with no checks, so dates need not be in order and null
        /// strings are kept.
        /// </summary>
        public HistoricoDavOsObjeto(long numero,
            DateTime emissao,
            DateTime recebimento,
            DateTime termino,
            DateTime entrega,
            decimal totalServicos,
            decimal totalProdutos,
            decimal totalOrdem,
            string situacao,
            string dadosFaturamento)
        {
            _numero = numero;
            _emissao = emissao;
            _recebimento = recebimento;
            _termino = termino;
            _entrega = entrega;
            _totalServicos = totalServicos;
            _totalProdutos = totalProdutos;
            _totalOrdem = totalOrdem;
            _situacao = situacao;
            _dadosFaturamento = dadosFaturamento;
        }

        private readonly long _numero;
        public long Numero
        {
            get { return _numero; }
        }
        private readonly DateTime _emissao;
        public DateTime Emissao
        {
            get { return _emissao; }
        }
        private readonly DateTime _recebimento;
        public DateTime Recebimento
        {
            get { return _recebimento; }
        }
        private readonly DateTime _termino;
        public DateTime Termino
        {
            get { return _termino; }
        }
        private readonly DateTime _entrega;
        public DateTime Entrega
        {
            get { return _entrega; }
        }
        private readonly decimal _totalServicos;
        public decimal TotalServicos
        {
            get { return _totalServicos; }
        }
        private readonly decimal _totalProdutos;
        public decimal TotalProdutos
        {
            get { return _totalProdutos; }
        }
        /// <summary>
        /// TotalOrdem is stored as given and is not summed here from TotalServicos and
        /// TotalProdutos; totals of 100 and 50 may arrive with any TotalOrdem.
        /// </summary>
        private readonly decimal _totalOrdem;
        public decimal TotalOrdem
        {
            get { return _totalOrdem; }
        }
        private readonly string _situacao;
        public string Situacao
        {
            get { return _situacao; }
        }
        private readonly string _dadosFaturamento;
        public string DadosFaturamento
        {
            get { return _dadosFaturamento; }
        }
    }
}
