/*
 * Builds a promotion header plus its items. SetarPromocao fills the header fields.
 * AdicionarItemPromocao creates an ItemPromocaoConversao, lets it resolve its own price reference
 * and company, and appends it to Itens.
 */
using System;
using System.Collections.Generic;

namespace TalriBex.Framework.Models.Cadastros.Promocoes
{
    public class PromocaoConversao
    {
        public PromocaoConversao()
        {
            // Itens has no setter, so this list, created here, is the one every
            // AdicionarItemPromocao call appends to.
            Itens = new List<ItemPromocaoConversao>();
        }

        public void SetarPromocao(int id, bool ativo, string descricao, DateTime dataVigenciaInicial, DateTime dataVigenciaFinal)
        {
            this.Id = id;
            this.Ativo = ativo;
            this.Descricao = descricao;
            // A start date earlier than today becomes today at midnight: yesterday 15:00 turns
            // into today 00:00. Today or a later date is kept with its time of day.
            this.DataVigenciaInicial = dataVigenciaInicial.Date < DateTime.Now.Date ? DateTime.Now.Date : dataVigenciaInicial;
            this.DataVigenciaFinal = dataVigenciaFinal;
        }

        public void AdicionarItemPromocao(int idProdutoServicoEmpresa, decimal precoPromocional)
        {
            var item = new ItemPromocaoConversao();
            item.SetarPromocao(idProdutoServicoEmpresa, precoPromocional);
            this.Itens.Add(item);
        }

        public int Id { get; private set; }
        public bool Ativo { get; private set; }
        public string Descricao { get; private set; }
        public DateTime DataVigenciaInicial { get; private set; }
        public DateTime DataVigenciaFinal { get; private set; }
        public IList<ItemPromocaoConversao> Itens { get; }
    }
}
