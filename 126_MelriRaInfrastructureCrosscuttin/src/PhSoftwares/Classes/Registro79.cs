using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    /// <summary>
    /// CO PARTICIPANTE.
    /// Registro de co-participante de operações de crédito. Este registro é utilizado para representar uma empresa LUCRO PRESUMIDO que possui RELAÇÃO
    /// COMERCIAL COM UMA LUCRO REAL. Vale salientar que APENAS EMPRESAS LUCRO REAL TEM OBRIGATORIEDADE EM GERAR O SPED CONTÁBIL POR FAZER PARTE DA ARQUITETURA
    /// DO SISTEMA PÚBLICO DE ESCRITURAÇÃO DIGITAL (SPED). Somente as empresas obrigadas a entregar por determinação legal da Receita Federal, podem gerar tal arquivo.
    /// </summary>
    public class Registro79 : RegistroParticipante<Registro79>, IRegistro
    {
        #region Construtores
        /// <summary>
        /// Parameterless form lets the generic participant base produce an empty instance; all
        /// fields keep their defaults until set.
        /// </summary>
        public Registro79()
        { }

        /// <summary>
        /// Same field list as Registro77, all handed to the shared participant base. Only the
        /// record type code differs.
        /// </summary>
        public Registro79(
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
        /// Keeps the co-participant line apart from the "77" company line that shares its layout.
        /// </summary>
        public override string Tipo { get { return "79"; } }
        #endregion

    }
}
