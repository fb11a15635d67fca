/*
 * Builder that keeps a UF and a number set through chainable setters and passes them to the CRF
 * constructor, where its checks are applied, on each Criar call.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class CRFFactory
    {
        private UF _UfCRF;
        private string _numero;

        public virtual CRFFactory SetarNumero(string numero)
        {
            _numero = numero;
            return this;
        }

        public virtual CRFFactory SetarUF(UF uf)
        {
            _UfCRF = uf;
            return this;
        }

        public virtual CRF Criar()
        {
            return new CRF(_numero, _UfCRF);
        }
    }
}
