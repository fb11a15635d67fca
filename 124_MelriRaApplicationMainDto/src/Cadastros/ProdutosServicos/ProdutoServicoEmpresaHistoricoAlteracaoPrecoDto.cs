/*
 * Price-change history for one item: its codes and description, plus a sequence of entries that
 * each hold a user name, a sale price and a date. Strings and the sequence start empty rather than
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

#nullable disable

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class ProdutoServicoEmpresaHistoricoAlteracaoPrecoDto
    {
        private string _codigoInterno = string.Empty;
        private string _codigoBarras = string.Empty;
        private string _descricao = string.Empty;
        /// <summary>
        /// ItensPreco is an IEnumerable, so if a deferred LINQ query is assigned, it runs again on
        /// each enumeration.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresaHistoricoAlteracaoPrecoItemDto> _itensPreco = Enumerable.Empty<ProdutoServicoEmpresaHistoricoAlteracaoPrecoItemDto>();

        public string CodigoInterno
        {
            get => _codigoInterno;
            set => _codigoInterno = value;
        }

        public string CodigoBarras
        {
            get => _codigoBarras;
            set => _codigoBarras = value;
        }

        public string Descricao
        {
            get => _descricao;
            set => _descricao = value;
        }

        public IEnumerable<ProdutoServicoEmpresaHistoricoAlteracaoPrecoItemDto> ItensPreco
        {
            get => _itensPreco;
            set => _itensPreco = value;
        }
    }

    public class ProdutoServicoEmpresaHistoricoAlteracaoPrecoItemDto
    {
        private string _nomeUsuario = string.Empty;

        public string NomeUsuario
        {
            get => _nomeUsuario;
            set => _nomeUsuario = value;
        }

        public decimal PrecoVenda { get; set; }
        /// <summary>
        /// DateTime is a struct, so MinValue, which is also its default, stands for a date that was
        /// never assigned.
        /// </summary>
        public DateTime Data { get; set; } = DateTime.MinValue;
    }
}
