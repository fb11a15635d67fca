/*
 * Activation request: Sat casts TipoCertificado to int and sends it with the session number, Cnpj
 * and CodigoUf.
 */
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes
{
    public class SatAtivar : SatNumeroSessao, ISatAtivar
    {
        #region Campos

        private string _cnpj;

        #endregion

        public TipoCertificadoSat TipoCertificado { get; set; }
        public int TipoCertificadoCodigo { get; set; }

        public string Cnpj
        {
            // The value is stored as given; RemoveCaracteresAlfanumerico is applied on every read,
            // not when the value is set.
            get => _cnpj.RemoveCaracteresAlfanumerico();
            set => _cnpj = value;
        }

        public int CodigoUf { get; set; }
    }
}
