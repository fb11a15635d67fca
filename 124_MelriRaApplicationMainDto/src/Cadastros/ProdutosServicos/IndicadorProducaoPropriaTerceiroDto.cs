/*
 * Pairs a description with an indicator code for own or third-party production. The getter-only
 * overrides in the null subclass make both values read as empty whatever is set. KnownType
 * registers that subclass for DataContractSerializer.
 */
using NullGuard;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(IndicadorProducaoPropriaTerceiroDtoNull))]
    public class IndicadorProducaoPropriaTerceiroDto
    {
        private string descricao = string.Empty;
        public virtual string Descricao
        {
            get { return descricao; }
            set { descricao = value; }
        }
        private string indicador = string.Empty;
        public virtual string Indicador
        {
            get { return indicador; }
            set { indicador = value; }
        }
    }

    public class IndicadorProducaoPropriaTerceiroDtoNull : IndicadorProducaoPropriaTerceiroDto
    {
        public override string Descricao => string.Empty;
        public override string Indicador => string.Empty;
    }
}
