/*
 * Builder that gathers number, state and a numeric document-type code through chained setters.
 * Criar then maps the code to a concrete TipoDocumentoPrescritor and passes all three to the
 * Prescritor constructor.
 */
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas.Prescritores
{
    public class PrescritorFactory
    {
        private string _numero;
        private UF _uf;
        /// <summary>
        /// Stays 0 if SetarCodigoTipoDocumento is never called, which makes Criar pick CRM.
        /// </summary>
        private int _codigoTipoDocumento;

        public virtual PrescritorFactory SetarNumero(string numero)
        {
            _numero = numero;
            return this;
        }

        public virtual PrescritorFactory SetarUf(UF uf)
        {
            _uf = uf;
            return this;
        }

        public virtual PrescritorFactory SetarCodigoTipoDocumento(int codigoTipoDocumento)
        {
            _codigoTipoDocumento = codigoTipoDocumento;
            return this;
        }

        /// <summary>
        /// Builds a new Prescritor from the current values on each call without resetting them, so
        /// one configured factory can be reused.
        /// </summary>
        public virtual Prescritor Criar()
        { 
            // Only codes 2 to 6 pick a specific type; any other value, such as 0, 1 or 7, yields
            // CRM.
            switch (_codigoTipoDocumento)
            {
                case 2:
                    return new Prescritor(_numero, _uf, new COREN());
                case 3:
                    return new Prescritor(_numero, _uf, new CRMV());
                case 4:
                    return new Prescritor(_numero, _uf, new CRO());
                case 5:
                    return new Prescritor(_numero, _uf, new RMS());
                case 6:
                    return new Prescritor(_numero, _uf, new CBO());
                default:
                    return new Prescritor(_numero, _uf, new CRM());
            }

        }
    }
}
