using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// Registro 77 é a Identificação da Empresa que os dados serão exportados. A EMPRESA ENVIADA DEVE SER UMA EMPRESA DO LUCROREAL
    /// por exigência da EFD (Escrituração Fiscal Digital) e/ou SPC (Sistema Público de Contabilidade)
    /// </summary>
    public class Registro77 : RegistroParticipante<Registro77>, IRegistro
    {
        #region Construtores
        /// <summary>
        /// Parameterless form lets the generic participant base produce an empty instance; all
        /// fields keep their defaults until set.
        /// </summary>
        public Registro77()
        { }

        /// <summary>
        /// Every value goes straight to the shared participant base, so this class adds only the
        /// record type code "77" over that base.
        /// </summary>
        public Registro77(
            string nome,
            string inscricao,
            string inscricaoestadual,
            string endereco,
            string bairro,
            string cep,
            string estado,
            string municipio,
            int codigocontabil,
            string ceinit,
            string inscricaomunicipal,
            string telefone,
            string nomefantasia,
            int codigopais) : base(nome, inscricao, inscricaoestadual, endereco, bairro, cep, estado, municipio, codigocontabil, ceinit, inscricaomunicipal, telefone, nomefantasia, codigopais)
        {}

        #endregion

        #region Propriedades
        /// <summary>
        /// This code is what separates this company line from the otherwise identical "79"
        /// participant line, so the two must stay distinct.
        /// </summary>
        public override string Tipo { get { return "77"; } }
        #endregion

    }
}
