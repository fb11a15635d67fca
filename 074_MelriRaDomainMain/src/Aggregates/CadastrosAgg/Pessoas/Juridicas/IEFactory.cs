/*
 * Builds an IE from a number and a UF set through chained calls; each setter overwrites the
 * earlier value, and Criar passes the fields as they stand, so any field never set reaches IE at
 * its default.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas
{
    public class IEFactory
    {
        private string _numero;
        private UF _uf;

        public virtual IEFactory SetarNumero(string numero)
        {
            _numero = numero;
            return this;
        }

        public virtual IEFactory SetarUf(UF uf)
        {
            _uf = uf;
            return this;
        }

        public virtual IE Criar()
        {
            return new IE(_numero, _uf);
        }
    }
}
