/*
 * Couples a federal tax setup with its resolved IPI and PIS/COFINS rules, layered over the
 * persisted record, which only holds their ObjectId references. Both navigation properties can be
 * set only from within the class hierarchy. Both ShouldSerialize methods return false, so
 * serializers that follow that naming pattern leave the resolved objects out.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal
{
    public partial class TributacaoFederal : TributacaoFederalPersistencia
    {
        private TributacaoIPI tributacaoIpi;
        public virtual TributacaoIPI TributacaoIpi
        {
            get
            {
                return tributacaoIpi;
            }
            protected set
            {
                tributacaoIpi = value;
            }
        }
        private TributacaoPISCOFINS tributacaoPisCofins;
        public virtual TributacaoPISCOFINS TributacaoPisCofins
        {
            get
            {
                return tributacaoPisCofins;
            }
            protected set
            {
                tributacaoPisCofins = value;
            }
        }
        /// <summary>
        /// Always false, so the IPI object is not written; the reference id on the base class
        /// carries the link instead.
        /// </summary>
        public virtual bool ShouldSerializeTributacaoIpi()
        {
            var result = false;
            return
                result;
        }
        public virtual bool ShouldSerializeTributacaoPisCofins()
        {
            var result = false;
            return
                result;
        }
        public TributacaoFederal()
        {
        }
    }
}
