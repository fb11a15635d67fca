/*
 * Participant record of type "22": all fourteen constructor values pass unchanged to
 * RegistroParticipante, and this class only supplies the type tag.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro22 : RegistroParticipante<Registro22>, IRegistro
    {
        #region PublicConstructors

        /// <summary>
        /// Leaves every participant value at its default for later filling.
        /// </summary>
        public Registro22()
        {
        }

        public Registro22(string nome, string inscricao, string inscricaoestadual, string endereco, string bairro,
            string cep, string estado, string municipio, int codigocontabil, string ceinit, string inscricaomunicipal,
            string telefone, string nomefantasia, int codigopais)
            : base(nome, inscricao, inscricaoestadual, endereco, bairro, cep, estado, municipio, codigocontabil,
                ceinit, inscricaomunicipal, telefone, nomefantasia, codigopais)
        {
        }

        #endregion

        #region PublicProperties

        /// <summary>
        /// Returns "22" on every read, overriding the tag declared by RegistroParticipante.
        /// </summary>
        public override string Tipo
        {
			get
			{
				return "22";
			}
        }

		#endregion
	}
}
