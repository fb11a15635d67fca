/*
 * Holds an external request's fields and derives a text status from the Denegado flag and Ccf. The
 * string properties and MovimentacaoDto start as empty or null-object values, and their setters
 * reject null, so reads on the base type never return null. RequisicaoExternaDtoNull is a null
 * object whose overrides return fixed empty values. The KnownType attribute lets a data contract
 * serializer accept that subtype wherever a RequisicaoExternaDto is declared.
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Movimentacoes.RequisicoesExternas
{
    [KnownType(typeof(RequisicaoExternaDtoNull))]
    public class RequisicaoExternaDto : EntityBaseDto
    {
        private string origem = string.Empty;
        public virtual string Origem 
        {
            get
            {
                return origem;
            }
            set
            {
                // Null is refused with ArgumentNullException rather than stored. The other string
                // setters and MovimentacaoDto follow the same rule.
                origem = value ?? throw new ArgumentNullException(nameof(Origem));
            }
        }
        public virtual long Numero { get; set; }
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        public virtual long NumeroDav { get; set; }
        public virtual long NumeroMesaContaCliente { get; set; }
        public virtual decimal Total { get; set; }
        private string movimentacaoReferencia = string.Empty;
        public virtual string MovimentacaoReferencia 
        {
            get
            {
                return movimentacaoReferencia;
            }
            set
            {
                movimentacaoReferencia = value ?? throw new ArgumentNullException(nameof(MovimentacaoReferencia));
            }
        }
        public virtual long Ccf { get; set; }
        private string numeroFabricacaoEcf = string.Empty;
        public virtual string NumeroFabricacaoEcf 
        {
            get
            {
                return numeroFabricacaoEcf;
            }
            set
            {
                numeroFabricacaoEcf = value ?? throw new ArgumentNullException(nameof(NumeroFabricacaoEcf));
            }
        }
        /// <summary>
        /// Starts as a MovimentacaoDtoNull, so the property is non-null from construction onward.
        /// </summary>
        private MovimentacaoDto movimentacaoDto = new MovimentacaoDtoNull();
        public virtual MovimentacaoDto MovimentacaoDto
        { 
            get
            {
                return movimentacaoDto;
            }
            set
            {
                movimentacaoDto = value ?? throw new ArgumentNullException(nameof(MovimentacaoDto));
            }
        }
        public virtual bool Denegado { get; set; } = false;
        /// <summary>
        /// Denegado takes priority over Ccf. Denegado true gives "Denegada" whatever Ccf holds;
        /// otherwise Ccf 15 gives "Atendida", while Ccf 0 or a negative value gives "Recebida".
        /// </summary>
        public string Status => Denegado ? "Denegada" : Ccf > 0 ? "Atendida" : "Recebida";
    }

    /// <summary>
    /// Only getters are overridden, so assignments still run the inherited setters (including their
    /// null checks), but later reads return the fixed values. Status is not virtual; here it
    /// evaluates to "Recebida" because Denegado is false and Ccf is 0.
    /// </summary>
    public class RequisicaoExternaDtoNull : RequisicaoExternaDto
    {
        public override string Origem => string.Empty;
        public override long Numero => 0;
        public override DateTime DataHora => DateTime.MinValue.Date;
        public override long NumeroDav => 0;
        public override decimal Total => 0;
        public override string MovimentacaoReferencia => string.Empty;
        public override long Ccf => 0;
        public override string NumeroFabricacaoEcf => string.Empty;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue.Date;
        public override string ToText => string.Empty;

        /// <summary>
        /// Each read builds a new MovimentacaoDtoNull, so two reads return different instances.
        /// </summary>
        public override MovimentacaoDto MovimentacaoDto => new MovimentacaoDtoNull();

        public override bool Denegado => false;

        public override long NumeroMesaContaCliente => 0;
    }
}
