/*
 * Technician record whose settlement mode defaults to TotalVenda and whose commission base is
 * always TotalLiquido. Setting Dia_Pagto also sets the inherited Dia_De_Acerto, which
 * Pessoa.SetarTecnico offers to the merged person.
 */
using TalriBex.Framework.Helpers;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base;
using TalriBex.ServiceAdmG4.Objects.Pessoas.Base.Interfaces;
using TalriBex.ServiceAdmG4.Types;

namespace TalriBex.ServiceAdmG4.Objects.Pessoas
{
    public class Tecnico : PessoaBase, IColaboradorBase
    {
        private int _diaPagto;

        public Tecnico()
        {

        }

        public double Comissao { get; set; }
        public string Acerto { get; set; } = TipoAcerto.TotalVenda.GetNameEnum();
        public string Regiao { get; set; } = string.Empty;
        
        public int Dia_Pagto
        {
            get => _diaPagto;
            set
            {
                _diaPagto = value;
                // Keeps Dia_De_Acerto in step, so code that reads only PessoaBase still sees the
                // payment day.
                Dia_De_Acerto = _diaPagto;
            }
        }

        /// <summary>
        /// Fixed value; no setter exists.
        /// </summary>
        public TipoBaseCalculoComissao BaseCalculoComissao => TipoBaseCalculoComissao.TotalLiquido;
       
    }
}
