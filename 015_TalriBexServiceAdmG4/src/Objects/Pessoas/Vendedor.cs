/*
 * Seller record with region, commission and settlement mode. The Acerto setter turns a description
 * into an enum name, and CodigoInterno gives Codigo as an integer via ToInt.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.CamposPersonalizados;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas
{
    public class Vendedor : PessoaBase, IVendedorBase, IColaboradorBase
    {
        private string _acerto;

        public Vendedor()
        {
        }

        public string Regiao { get; set; }

        public string Acerto
        {
            get => _acerto;
            // Stores an enum name, never the raw input. The description of ParcelaRecebida becomes
            // its name, and any other value, including null or the TotalVenda description, becomes
            // the TotalVenda name.
            set => _acerto = value == TipoAcerto.ParcelaRecebida.GetDescriptionEnum()
                                    ? TipoAcerto.ParcelaRecebida.GetNameEnum()
                                    : TipoAcerto.TotalVenda.GetNameEnum();
        }
        public double Comissao { get; set; }

        /// <summary>
        /// Fixed at TotalLiquido, as in Tecnico.
        /// </summary>
        public TipoBaseCalculoComissao BaseCalculoComissao => TipoBaseCalculoComissao.TotalLiquido;
        public int CodigoInterno => Codigo.ToInt();
    }
}
