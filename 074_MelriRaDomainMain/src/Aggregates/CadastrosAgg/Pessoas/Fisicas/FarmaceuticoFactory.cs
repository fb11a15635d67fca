/*
 * Collects a CRF number and UF through chained setters, each returning this same factory, then
 * Criar hands both to a CRFFactory and wraps the resulting CRF in a new Farmaceutico.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class FarmaceuticoFactory
    {
        private string _numero;
        private UF _uf;

        public virtual FarmaceuticoFactory SetarNumeroCRF(string numero)
        {
            _numero = numero;
            return this;
        }

        public virtual FarmaceuticoFactory SetarUfCRF(UF uf)
        {
            _uf = uf;
            return this;
        }

        public virtual Farmaceutico Criar()
        {
            // Values that were never set are passed on as their defaults.
            return new Farmaceutico(FluentFactory<CRFFactory>.Init().SetarNumero(_numero).SetarUF(_uf).Criar());
        }
    }
}
