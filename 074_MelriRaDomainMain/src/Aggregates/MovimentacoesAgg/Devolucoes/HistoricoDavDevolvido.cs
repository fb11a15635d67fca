/*
 * Records a returned DAV: who did it (NomeUsuario), when (DataHora), the reference movement
 * strings and the returned items. An instance comes from either the four-argument constructor or
 * from Criar followed by the Com... methods. Each Com... method sets one property on the current
 * instance and then returns a fresh copy made by Build.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Devolucoes
{
    public class HistoricoDavDevolvido
    {
        private string _nomeUsuario;
        private DateTime _dataHora;
        private IEnumerable<string> _movimentacoesReferencia;
        private IEnumerable<ItemDevolvidoDav> _itensDevolvidosDav;

        /// <summary>
        /// Reached only through Criar. It leaves the name and both collections null and DataHora at
        /// DateTime.MinValue until a Com... method or a derived type fills them.
        /// </summary>
        private HistoricoDavDevolvido()
        {
            
        }

        public HistoricoDavDevolvido(string nomeusuario,
                                     DateTime data,
                                     IEnumerable<string> movimentacoesReferencia,
                                     IEnumerable<ItemDevolvidoDav> itensDevolvidosDav)
        {
            
            NomeUsuario = nomeusuario;
            DataHora = data;
            MovimentacoesReferencia = movimentacoesReferencia;
            ItensDevolvidosDav = itensDevolvidosDav;
        }

        public virtual string NomeUsuario
        {
            get { return _nomeUsuario; }
            protected set { _nomeUsuario = value; }
        }

        public virtual DateTime DataHora
        {
            get { return _dataHora; }
            protected set { _dataHora = value; }
        }

        public virtual IEnumerable<string> MovimentacoesReferencia
        {
            get { return _movimentacoesReferencia; }
            protected set { _movimentacoesReferencia = value; }
        }

        public virtual IEnumerable<ItemDevolvidoDav> ItensDevolvidosDav
        {
            get { return _itensDevolvidosDav; }
            protected set { _itensDevolvidosDav = value; }
        }


        /// <summary>
        /// Copies the four current property values into a new instance. The collections are passed
        /// by reference, so the copy and its source share the same sequences. Overriding this
        /// changes what every Com... method returns.
        /// </summary>
        protected virtual HistoricoDavDevolvido Build()
        {
            return new HistoricoDavDevolvido(NomeUsuario,
                                             DataHora,
                                             MovimentacoesReferencia,
                                             ItensDevolvidosDav);
        }

        public static HistoricoDavDevolvido Criar()
        {
            return new HistoricoDavDevolvido();
        }

        /// <summary>
        /// The assignment changes this instance before the copy is made. After a = Criar(); b =
        /// a.ComNomeUsuario("x"); both a and b hold "x".
        /// </summary>
        public virtual HistoricoDavDevolvido ComNomeUsuario(string nomeusuario)
        {
            NomeUsuario = nomeusuario;
            return Build();
        }

        public virtual HistoricoDavDevolvido ComData(DateTime data)
        {
            DataHora = data;
            return Build();
        }

        public virtual HistoricoDavDevolvido ComMovimentacoesReferencia(IEnumerable<string> movimentacoesReferencia)
        {
            MovimentacoesReferencia = movimentacoesReferencia;
            return Build();
        }

        public virtual HistoricoDavDevolvido ComItensDevolvidos(IEnumerable<ItemDevolvidoDav> itensDevolvidos)
        {
            ItensDevolvidosDav = itensDevolvidos;
            return Build();
        }
    }
}
