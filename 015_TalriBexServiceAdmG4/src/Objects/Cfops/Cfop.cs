/*
 * Describes a CFOP entry whose code and abbreviation are normalised on assignment through the
 * framework string helpers, so reading them back may not return what was assigned. The cash flag,
 * result value and two tax flags are stored as given.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.ServiceAdmG4.Objects.Cfops
{
    public class Cfop
    {
        private string _codigo;
        private string _abreviacao;

        public string Codigo
        {
            get { return _codigo; }
            set { _codigo = value.RetirarCaracterEspecial(); }
        }

        public string Abreviacao
        {
            get { return _abreviacao; }
            // The abbreviation passes through two helpers in a fixed order:
            // RemoverCaracteresInvalidos first, then RetirarCaracterEspecial on its result.
            set { _abreviacao = value.RemoverCaracteresInvalidos().RetirarCaracterEspecial(); }
        }

        public bool Caixa { get; set; }

        public int Resultado { get; set; }

        public bool Compoe_Total_Nota { get; set; }
        public bool Gera_Credito_Pis_Cofins { get; set; }
    }
}
