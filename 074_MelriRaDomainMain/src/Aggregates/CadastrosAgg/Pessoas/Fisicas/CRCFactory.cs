/*
 * Builder that stores a number and a UF through chainable setters, each returning the same
 * instance, and hands both to the CRC constructor when Criar is called.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas
{
    public class CRCFactory
    {
        private string _numero;
        private UF _UfCRC;

        public virtual CRCFactory SetarNumero(string numero)
        {
            _numero = numero;
            return this;
        }

        public virtual CRCFactory SetarUF(UF uf)
        {
            _UfCRC = uf;
            return this;
        }

        /// <summary>
        /// Each call builds a new CRC from the current fields, which are never reset, so repeated
        /// calls reuse the last values set.
        /// </summary>
        public virtual CRC Criar()
        {
            return new CRC(_numero, _UfCRC);
        }
    }
}
