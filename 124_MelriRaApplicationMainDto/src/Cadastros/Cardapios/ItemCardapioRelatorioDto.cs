/*
 * Represents one menu item in a report: its on-screen description, id, add-on list and the company
 * product it refers to. The reference fields default to empty values or a
 * ProdutoServicoEmpresaDtoNull. PossuiAdicionais is not stored; it is computed from Adicionais on
 * every read.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.Cardapios
{
    public class ItemCardapioRelatorioDto
    {
        [AllowNull]
        private string descricaoTela = string.Empty;
        [AllowNull]
        private string id = string.Empty;
        [AllowNull]
        private IEnumerable<ItemAdicionalDto> adicionais = Enumerable.Empty<ItemAdicionalDto>();
        [AllowNull]
        private ProdutoServicoEmpresaDto produtoServicoEmpresa = new ProdutoServicoEmpresaDtoNull();

        public virtual string DescricaoTela
        {
            get { return descricaoTela; }
            set { descricaoTela = value; }
        }

        public virtual string Id
        {
            get { return id; }
            set { id = value; }
        }

        public virtual IEnumerable<ItemAdicionalDto> Adicionais
        {
            get { return adicionais; }
            set { adicionais = value; }
        }

        public virtual ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            get { return produtoServicoEmpresa; }
            set { produtoServicoEmpresa = value; }
        }

        /// <summary>
        /// Any runs on the current sequence, so this is false for the default empty list and throws
        /// if Adicionais was set to null.
        /// </summary>
        public bool PossuiAdicionais
        {
            get { return Adicionais.Any(); }
        }
    }
}
