/*
 * Chained builder for vehicle data: RNTC and plate get LimparEspacos when set and again in
 * VeicTranspFacade, while UF is stored raw, and Criar passes all three to a new facade.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal
{
    public class VeicTranspFacadeFactory
    {
        private string _uf;
        private string _rntc;
        private string _placa;

        public VeicTranspFacadeFactory SetarUF(string uF)
        {
            _uf = uF;
            return this;
        }

        public VeicTranspFacadeFactory SetarRntc(string rntc)
        {
            _rntc = rntc.LimparEspacos();
            return this;
        }

        public VeicTranspFacadeFactory SetarPlaca(string placa)
        {
            _placa = placa.LimparEspacos();
            return this;
        }

        /// <summary>
        /// Values never set reach the constructor as null.
        /// </summary>
        public IVeicTranspFacade Criar()
        {
            return new VeicTranspFacade(_uf, _rntc, _placa);
        }
    }
}
