/*
 * Gathers distinct item types and turns each into a Grp record for the Fortes Fiscal export.
 * Callers add item types through the single shared instance and then call Build. Because that
 * instance and its list live for the whole process, added item types stay across uses, and nothing
 * shown here clears them.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposItem;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.FortesFiscal.Builders.ProdutosServicos
{
    public class GrupoBuilder
    {
        #region Properties

        private static GrupoBuilder _instance;

        public virtual IList<TipoItem> TiposItem { get; protected set; }

        #endregion

        #region Constructor

        private GrupoBuilder()
        {
            TiposItem = new List<TipoItem>();
        }

        #endregion

        #region StaticsMethods

        public static GrupoBuilder GetInstance()
        {
            // The instance is created on the first call, and every later call returns that same
            // instance.
            return _instance ?? (_instance = new GrupoBuilder());
        }

        #endregion

        #region Methods

        public virtual GrupoBuilder AdicionarTipoItem(TipoItem tipoItem)
        {
            if (tipoItem == null)
                return this;

            // Duplicates are found by Codigo alone, so the first item type added with a given code
            // is the one kept.
            if (TiposItem.Any(x => x.Codigo.Equals(tipoItem.Codigo)))
                return this;

            TiposItem.Add(tipoItem);

            return this;
        }

        public virtual IEnumerable<Grp> Build()
        {
            // The DIC and DIEF fields are left empty, and Codigo is padded to at least two digits
            // for the SPED status, so 5 becomes "05" and 12 stays "12".
            return TiposItem.Select(x => Grp.Criar().ComCodigo(x.ObterCodigoGrupoFortesFiscal()).ComDescricao(x.Descricao)
                .ComGrupoProdutosDic(string.Empty)
                .ComSituacaoDief(string.Empty)
                .ComSituacaoProdutoSped(x.Codigo.ToString("00"))).ToListEmptyWhenNull();
        }

        #endregion
    }
}
