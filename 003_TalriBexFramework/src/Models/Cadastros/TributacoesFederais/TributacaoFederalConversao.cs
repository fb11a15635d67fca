/*
 * Holds one federal tax conversion record: an id, an active flag and a description, plus IPI and
 * PIS/COFINS settings. SetarTributacaoFederal fills the scalar fields. The two other setters
 * resolve a stored setting by id, or fall back to the application default.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects;
using TalriBex.Framework.Services.Dados;
using System.Linq;

namespace TalriBex.Framework.Models.Cadastros.TributacoesFederais
{
    public class TributacaoFederalConversao
    {
        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        /// <summary>
        /// The Null variants keep both properties non-null until the id-based setters replace them.
        /// </summary>
        public TributacaoIpi TributacaoIpi { get; private set; } = new TributacaoIpiNull();
        public TributacaoPisCofins TributacaoPisCofins { get; private set; } = new TributacaoPisCofinsNull();

        public void SetarTributacaoFederal(
            int id,
            bool ativo,
            string descricao)
        {
            SetarId(id);
            SetarAtivo(ativo);
            SetarDescricao(descricao);
        }

        private void SetarId(int id) => Id = id;
        private void SetarAtivo(bool ativo) => Ativo = ativo;
        /// <summary>
        /// Unlike the id and the flag, the description is passed through ToStringEmpty before it is
        /// stored.
        /// </summary>
        private void SetarDescricao(string descricao) => Descricao = descricao.ToStringEmpty();

        public void SetarTributacaoIpi(int idTributacaoIpi)
        {
            // An id above zero, for example 7, looks up the entries under key 7. SingleOrDefault
            // gives null when there are none, and ?. then passes a null ObjectId. It throws when
            // there is more than one. An id of zero or below uses the IPI default from
            // InformacaoPadrao.
            TributacaoIpi = idTributacaoIpi > 0
                ? new TributacaoIpi(InformacaoPropriedade.TributacoesIpi[idTributacaoIpi].SingleOrDefault()?.ObjectId)
                : new TributacaoIpi(InformacaoPadrao.TributacaoIpiPadrao);
        }

        public void SetarTributacaoPisCofins(int idTributacaoPisCofins)
        {
            // Uses the same id rule as SetarTributacaoIpi, but with the PIS/COFINS lookup and
            // default.
            TributacaoPisCofins = idTributacaoPisCofins > 0
                ? new TributacaoPisCofins(InformacaoPropriedade.TributacoesPisCofins[idTributacaoPisCofins].SingleOrDefault()?.ObjectId)
                : new TributacaoPisCofins(InformacaoPadrao.TributacaoPisCofinsPadrao);
        }
    }
}
