/*
 * Holds one history entry with a situation, an observation, a date, a reference string and a user
 * name, plus a subclass that stands in for a missing entry. The base class starts every reference
 * property at an empty string or a new SituacaoControleEntregaDto, and each setter throws on null,
 * so a read never returns null. ControleEntregaHistoricoDtoNull overrides every getter with a
 * fixed value. Its setters are inherited from the base, so an assignment is stored in the base
 * field but never read back.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Registers the Null subclass with DataContractSerializer, so an instance of it can be sent
    /// where this type is declared.
    /// </summary>
    [KnownType(typeof(ControleEntregaHistoricoDtoNull))]
    public class ControleEntregaHistoricoDto
    {
        public virtual SituacaoControleEntregaDto Situacao
        {
            get { return this.situacao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.situacao = value;
            }
        }

        public virtual string Observacao
        {
            get { return this.observacao; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.observacao = value;
            }
        }

        /// <summary>
        /// An unassigned Data reads as DateTime.MinValue, which is also the value the Null subclass
        /// always returns.
        /// </summary>
        public virtual System.DateTime Data { get; set; } = System.DateTime.MinValue;

        public virtual string ControleEntregaReferencia
        {
            get { return this.controleEntregaReferencia; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.controleEntregaReferencia = value;
            }
        }

        public virtual string NomeUsuario
        {
            get { return this.nomeUsuario; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(nameof(value));
                }

                this.nomeUsuario = value;
            }
        }

        private SituacaoControleEntregaDto situacao = new SituacaoControleEntregaDto();
        private string observacao = string.Empty;
        private string controleEntregaReferencia = string.Empty;
        private string nomeUsuario = string.Empty;
    }

    public class ControleEntregaHistoricoDtoNull : ControleEntregaHistoricoDto
    {
        /// <summary>
        /// Each read builds a new SituacaoControleEntregaDto, so two reads never return the same
        /// reference. Changes made to a returned object are lost on the next read.
        /// </summary>
        public override SituacaoControleEntregaDto Situacao => new SituacaoControleEntregaDto();

        public override string Observacao => string.Empty;

        public override string ControleEntregaReferencia => string.Empty;

        public override System.DateTime Data => System.DateTime.MinValue;

        public override string NomeUsuario => string.Empty;
    }
}
