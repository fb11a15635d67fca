/*
 * Kit record. SetarKit fills the header fields, and AdicionarItemKit builds one ItemKitConversao
 * per call, which resolves its product reference at that moment, then appends it to Itens.
 */
using System.Collections.Generic;

namespace TalriBex.Framework.Models.Cadastros.Kits
{
    public class KitConversao
    {
        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        public IList<ItemKitConversao> Itens { get; }

        public KitConversao()
        {
            Itens = new List<ItemKitConversao>();
        }

        public void SetarKit(int id, bool ativo, string descricao)
        {
            Id = id;
            Ativo = ativo;
            Descricao = descricao;
        }

        /// <summary>
        /// Items are not merged, so adding the same product twice gives two items.
        /// </summary>
        public void AdicionarItemKit(int idProdutoServicoEmpresa, decimal quantidade)
        {
            var itemKit = new ItemKitConversao();
            itemKit.SetarItemKit(idProdutoServicoEmpresa, quantidade);
            Itens.Add(itemKit);
        }
    }
}
