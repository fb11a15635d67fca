/*
 * Describes a quotation item as sent out, with its product reference, codes, brand, unit and
 * quantity. It also carries grade rows, each with its own stock reference, line, column, quantity
 * and barcode.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Compras.Cotacoes
{
    public class ItemCotacaoDto
    {
        public virtual string Id { get; set; } = string.Empty;
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual decimal Quantidade { get; set; }
        public virtual string ProdutoServicoEmpresaReferencia { get; set; } = string.Empty;
        public virtual string CodigoInterno { get; set; } = string.Empty;
        public virtual string CodigoBarras { get; set; } = string.Empty;
        public virtual string Marca { get; set; } = string.Empty;
        public virtual string UnidadeMedida { get; set; } = string.Empty;
        public virtual string Observacao { get; set; } = string.Empty;
        public virtual bool IsItemLivre { get; set; }
        /// <summary>
        /// Defaults to an empty list, so callers can enumerate it without a null check unless it is
        /// set to null.
        /// </summary>
        public virtual IEnumerable<GradeItemCotacaoDto> Grades { get; set; } = new List<GradeItemCotacaoDto>();
    }

    public class GradeItemCotacaoDto
    {
        public virtual string EstoqueReferencia { get; set; } = string.Empty;
        public virtual string Linha { get; set; } = string.Empty;
        public virtual string Coluna { get; set; } = string.Empty;
        public virtual decimal Quantidade { get; set; }
        public virtual string CodigoBarras { get; set; } = string.Empty;
        /// <summary>
        /// Joins Linha and Coluna with a space, then trims. Linha "Azul" with an empty Coluna gives
        /// "Azul", and both empty give an empty string.
        /// </summary>
        public virtual string Descricao => $"{Linha} {Coluna}".Trim();
    }
}
