/*
 * Collects ticket data through chained setter calls and turns it into a ticket when Criar is
 * called. Each Setar method stores one value in a private field and returns the same factory, so
 * calls can be chained in any order before Criar. Criar reads every field at that moment and
 * passes it, together with the inherited Ativo, Versao and Id, to either the Ticket or the
 * TicketManual constructor, depending on the chosen type. Fields that are never set keep their
 * defaults: null strings, zero numbers and DateTime.MinValue dates.
 */
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Tickets
{
    public class TicketFactory : FactoryEntityBase<TicketFactory>
    {
        private string _referencia;
        private string _descricao;
        private DateTime _dataEmissao;
        private DateTime _periodoVigenciaInicial;
        private DateTime _periodoVigenciaFinal;
        private decimal _valor;
        private string _nomeUsuario;
        private Infrastructure.Crosscutting.Enum.TipoTicket _tipo;
        /// <summary>
        /// The detail and the usage limit reach the result only when Criar builds a TicketManual;
        /// for the Produtos type both values are dropped.
        /// </summary>
        private Detalhe _detalhe;
        private int _limiteUtilizacao;
        private string _referenciaAmbienteProducao;
        private string _descricaoAmbienteProducao;
        private string _origemReferencia;

        /// <summary>
        /// The setters are virtual so a subclass can override them, but an override must still
        /// return this or the chain breaks.
        /// </summary>
        public virtual TicketFactory SetarReferencia(string referencia)
        {
            _referencia = referencia;
            return this;
        }

        public virtual TicketFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual TicketFactory SetarDataEmissao(DateTime dataEmissao)
        {
            _dataEmissao = dataEmissao;
            return this;
        }

        public virtual TicketFactory SetarPeriodoVigenciaInicial(DateTime periodoVigenciaInicial)
        {
            _periodoVigenciaInicial = periodoVigenciaInicial;
            return this;
        }

        public virtual TicketFactory SetarPeriodoVigenciaFinal(DateTime periodoVigenciaFinal)
        {
            _periodoVigenciaFinal = periodoVigenciaFinal;
            return this;
        }

        public virtual TicketFactory SetarValor(decimal valor)
        {
            _valor = valor;
            return this;
        }

        public virtual TicketFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        public virtual TicketFactory SetarTipo(Infrastructure.Crosscutting.Enum.TipoTicket tipo)
        {
            _tipo = tipo;
            return this;
        }

        public virtual TicketFactory SetarDetalhe(Detalhe detalhe)
        {
            _detalhe = detalhe;
            return this;
        }

        public virtual TicketFactory SetarLimiteUtilizacao(int limiteUtilizacao)
        {
            _limiteUtilizacao = limiteUtilizacao;
            return this;
        }

        public virtual TicketFactory SetarReferenciaAmbienteProducao(string referenciaAmbienteProducao)
        {
            _referenciaAmbienteProducao = referenciaAmbienteProducao;
            return this;
        }

        public virtual TicketFactory SetarDescricaoAmbienteProducao(string descricaoAmbienteProducao)
        {
            _descricaoAmbienteProducao = descricaoAmbienteProducao;
            return this;
        }

        public virtual TicketFactory SetarOrigemReferencia(string origemReferencia)
        {
            _origemReferencia = origemReferencia;
            return this;
        }


        /// <summary>
        /// The stored values are not reset after a build, so a second call returns a new object
        /// built from the same values unless setters are called in between.
        /// </summary>
        public virtual Ticket Criar()
        {
            // Only the Produtos type yields a plain Ticket; every other type value, including an
            // unset _tipo left at the enum's default, yields a TicketManual.
            if (_tipo == Infrastructure.Crosscutting.Enum.TipoTicket.Produtos)
                return new Ticket(_referencia, _descricao, _dataEmissao, _periodoVigenciaInicial, _periodoVigenciaFinal,
                    _valor, _nomeUsuario, _tipo, _referenciaAmbienteProducao, _descricaoAmbienteProducao, _origemReferencia, Ativo, Versao, Id);
            return new TicketManual(_referencia, _descricao, _dataEmissao, _periodoVigenciaInicial, _periodoVigenciaFinal,
                    _valor, _nomeUsuario, _tipo, _referenciaAmbienteProducao, _descricaoAmbienteProducao, _detalhe, _limiteUtilizacao, _origemReferencia, Ativo, Versao, Id);
        }
    }
}
