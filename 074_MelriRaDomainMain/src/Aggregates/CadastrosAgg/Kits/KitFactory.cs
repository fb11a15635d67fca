/*
 * Builds a Kit by collecting the description, flags, internal code and items in private fields
 * through chainable methods. Criar passes these, together with Ativo, Versao and Id from
 * FactoryEntityBase, to the Kit constructor. Items go into one list that is created in the
 * constructor and is never cleared here, so a later Criar call on the same factory sees every item
 * added before it.
 */
using System.Linq;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Core;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Kits
{
    public class KitFactory : FactoryEntityBase<KitFactory>
    {
        #region Propriedades
        
        private string _descricao;
        private bool _utilizarPrecoDosItensAoVender;
        private string _codigoInterno;
        private bool _enviarParaBalanca;
        private readonly List<ItemKit> _itens;

        #endregion Propriedades 

        #region Setter methods

        public virtual KitFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }
        public virtual KitFactory AdicionarItens(IEnumerable<ItemKit> itens)
        {
            var itensLst = itens.ToListEmptyWhenNull();
            // An empty sequence leaves the list unchanged; new items are appended after any items
            // already added.
            if (itensLst.Any())
                _itens.AddRange(itensLst);

            return this;
        }
        public virtual KitFactory AdicionarItem(ItemKit item)
        {
            // Null items are skipped; adding the same instance twice keeps both entries.
            if (item != null)
                _itens.Add(item);

            return this;
        }
        public virtual KitFactory SetarUtilizarPrecoDosItensAoVender(bool utilizarPrecoDosItensAoVender)
        {
            _utilizarPrecoDosItensAoVender = utilizarPrecoDosItensAoVender;
            return this;
        }
        public virtual KitFactory SetarCodigoInterno(string codigoInterno)
        {
            _codigoInterno = codigoInterno;
            return this;
        }
        public virtual KitFactory SetarEnviarParaBalanca(bool enviarParaBalanca)
        {
            _enviarParaBalanca = enviarParaBalanca;
            return this;
        }
        #endregion Metodos privados

        #region Métodos públicos

        /// <summary>
        /// If SetarDescricao was never called, the description is null when it reaches the Kit
        /// constructor's length check.
        /// </summary>
        public virtual Kit Criar()
        {
            return new Kit(_utilizarPrecoDosItensAoVender, _descricao, _itens, _codigoInterno,
                            _enviarParaBalanca, Ativo, Versao, Id);
        }

        public KitFactory()
        {
            _itens = new List<ItemKit>();
        }

        #endregion Métodos públicos
    }
}
