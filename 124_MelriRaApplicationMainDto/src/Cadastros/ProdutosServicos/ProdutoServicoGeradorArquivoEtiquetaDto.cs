/*
 * Flat carrier for the values one product contributes to a generated label file: barcode and extra
 * codes, description, regular and promotional prices with their reference prices, subgroup,
 * reference unit and stock. String and sequence properties start empty and reject null in both
 * directions, while decimals and flags default to zero and false. No member computes or
 * cross-checks anything, so deciding which price pair applies is left to whoever reads the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    public class ProdutoServicoGeradorArquivoEtiquetaDto
    {
        /// <summary>
        /// Starts as an empty string so a fresh instance reads without throwing. The getter throws
        /// InvalidOperationException on a null field, and the setter throws ArgumentNullException
        /// on null; the other string properties below follow the same pattern.
        /// </summary>
        private string _codigoBarra = string.Empty;

        /// <summary>
        /// Set independently of CodigoBarra; nothing here checks that the two agree.
        /// </summary>
        public bool PossuiEan { get; set; }

        public string CodigoBarra
        {
            get => _codigoBarra ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoGeradorArquivoEtiquetaDto::CodigoBarra()' is null.");
            set => _codigoBarra = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoGeradorArquivoEtiquetaDto::CodigoBarra()' to null.");
        }

        /// <summary>
        /// Defaults to the shared empty sequence, so a product with no extra codes enumerates zero
        /// items rather than failing.
        /// </summary>
        private System.Collections.Generic.IEnumerable<string> _codigosAdicionais = System.Linq.Enumerable.Empty<string>();

        public System.Collections.Generic.IEnumerable<string> CodigosAdicionais
        {
            get => _codigosAdicionais ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoGeradorArquivoEtiquetaDto::CodigosAdicionais()' is null.");
            set => _codigosAdicionais = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.Collections.Generic.IEnumerable`1<System.String> MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoGeradorArquivoEtiquetaDto::CodigosAdicionais()' to null.");
        }

        private string _descricao = string.Empty;

        public string Descricao
        {
            get => _descricao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoGeradorArquivoEtiquetaDto::Descricao()' is null.");
            set => _descricao = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoGeradorArquivoEtiquetaDto::Descricao()' to null.");
        }

        /// <summary>
        /// The two plain price and reference fields pair with the two promotional ones below. All
        /// four default to zero until a caller fills them.
        /// </summary>
        public decimal PrecoVenda { get; set; }

        public decimal PrecoReferencia { get; set; }

        public decimal PrecoVendaPromocional { get; set; }

        public decimal PrecoReferenciaPromocional { get; set; }

        /// <summary>
        /// Not derived from the promotional prices, so EmPromocao can be true while
        /// PrecoVendaPromocional is still 0.
        /// </summary>
        public bool EmPromocao { get; set; }

        private string _subGrupoDescricao = string.Empty;

        public string SubGrupoDescricao
        {
            get => _subGrupoDescricao ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoGeradorArquivoEtiquetaDto::SubGrupoDescricao()' is null.");
            set => _subGrupoDescricao = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoGeradorArquivoEtiquetaDto::SubGrupoDescricao()' to null.");
        }

        private string _unidadeReferencia = string.Empty;

        public string UnidadeReferencia
        {
            get => _unidadeReferencia ?? throw new InvalidOperationException("[NullGuard] Return value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoGeradorArquivoEtiquetaDto::UnidadeReferencia()' is null.");
            set => _unidadeReferencia = value ?? throw new ArgumentNullException("value", "[NullGuard] Cannot set the value of property 'System.String MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos.ProdutoServicoGeradorArquivoEtiquetaDto::UnidadeReferencia()' to null.");
        }

        /// <summary>
        /// Held as decimal, so fractional stock quantities pass through unchanged.
        /// </summary>
        public decimal Estoque { get; set; }
    }
}
