/*
 * Holds one attribute-value pair, built step by step. Criar returns an empty instance. Each Com
 * method sets its property on the instance it is called on and then returns a fresh copy from
 * Build. So in Criar().ComAtributoId("a").ComValueId("v"), the first call changes the empty
 * instance, the second changes that copy, and a third object with both values comes back.
 */
using MongoDB.Bson.Serialization.Attributes;

namespace MelriRa.Domain.Main.Aggregates.MercadosLivresAgg
{
    public class CombinacaoAtributo
    {
        private CombinacaoAtributo()
        {
            
        }

        /// <summary>
        /// The parameters share the property names, so the this. prefix is required. Without it,
        /// each assignment would write the parameter to itself and leave the property null.
        /// </summary>
        private CombinacaoAtributo(string AtributoId, string AtributoNome, string ValueId, string ValueName)
        {
            this.AtributoId = AtributoId;
            this.AtributoNome = AtributoNome;
            this.ValueId = ValueId;
            this.ValueName = ValueName;
            
        }

        public virtual string AtributoId { get; protected set; }
        public virtual string AtributoNome  { get; protected set; }
        public virtual string ValueId  { get; protected set; }
        public virtual string ValueName { get; protected set; }
        
        public static CombinacaoAtributo Criar()
        {
            return new CombinacaoAtributo();
        }
        
        public virtual CombinacaoAtributo Build()
        {
            return new CombinacaoAtributo(AtributoId, AtributoNome, ValueId, ValueName);
        }
                   
        public virtual CombinacaoAtributo ComAtributoId(string AtributoId)
        {
            this.AtributoId = AtributoId;
            return Build();
        }

        public virtual CombinacaoAtributo ComAtributoNome(string AtributoNome)
        {
            this.AtributoNome = AtributoNome;
            return Build();
        }
        
        public virtual CombinacaoAtributo ComValueId(string ValueId)
        {
            this.ValueId = ValueId;
            return Build();
        }

        public virtual CombinacaoAtributo ComValueName(string ValueName)
        {
            this.ValueName = ValueName;
            return Build();
        }
    }
}
