/*
 * Holds one Bico: its number, concentrator code, return position, linked product and price table,
 * and two text forms built from these. BicoDtoNull overrides the getters with constants, so code
 * can read a missing Bico without null checks.
 */
using System;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;

namespace MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis
{
    [KnownType(typeof(BicoDtoNull))]
    public class BicoDto : EntityDto
    {
        public virtual int Numero { get; set; }
        public virtual string BicoConcentrador { get; set; } = string.Empty;
        public virtual int PosicaoRetorno { get; set; }
        public virtual ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get; set; } = new ProdutoServicoEmpresaDtoNull();
        public virtual TabelaPrecoDto TabelaPreco { get; set; } = new TabelaPrecoDtoNull();
        /// <summary>
        /// Numero is padded to two digits, so Numero 7 with product description X gives "07 - X".
        /// </summary>
        public override string ToText => $@"{Numero:00} - {ProdutoServicoEmpresa.ProdutoServico.Descricao}";

        /// <summary>
        /// The fields are joined with no separator: Numero 3, BicoConcentrador "A" and
        /// PosicaoRetorno 1 give "3A1".
        /// </summary>
        public string Layout => $@"{Numero}{BicoConcentrador}{PosicaoRetorno}";
    }

    public class BicoDtoNull : BicoDto
    {
        public override int Numero => 0;
        public override string BicoConcentrador => string.Empty;
        public override int PosicaoRetorno => 0;
        /// <summary>
        /// Each read returns a new null instance rather than a stored one.
        /// </summary>
        public override ProdutoServicoEmpresaDto ProdutoServicoEmpresa => new ProdutoServicoEmpresaDtoNull();
        public override TabelaPrecoDto TabelaPreco => new TabelaPrecoDtoNull();
        public override bool Ativo => false;
        public override TimeSpan Versao => TimeSpan.MinValue;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
    }
}
