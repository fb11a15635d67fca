/*
 * Holds a Tanque with its capacity, current Quantidade and the Bombas fed from it, and derives
 * text levels from these. NivelPercentual uses the stored Quantidade, which is set directly or
 * through SetarQuantidade. NivelPercentualEstoque instead uses stock summed over the products
 * reached through the Bombas and their Bicos. TanqueDtoNull returns zero or empty text for all of
 * these.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis
{
    [KnownType(typeof(TanqueDtoNull))]
    public class TanqueDto : EntityDto
    {
        public virtual int Numero { get; set; }
        public virtual string Descricao { get; set; } = string.Empty;
        public virtual decimal CapacidadeNominal { get; set; }
        public virtual IEnumerable<BombaDto> Bombas { get; set; } = Enumerable.Empty<BombaDtoNull>();
        /// <summary>
        /// Bomba layouts are nested after the tank number: Numero 1 with one Bomba "21A1" gives
        /// "121A1".
        /// </summary>
        public string Layout => $@"{Numero}{string.Join(string.Empty, Bombas.Select(x => x.Layout))}";
        public virtual decimal Quantidade { get; set; }

        /// <summary>
        /// A zero capacity is replaced by one so the division cannot throw; Quantidade 30 then
        /// yields 3000 before ArredondarParaDuasCasasDecimais, while 7500 of 15000 yields 50.
        /// </summary>
        public virtual string NivelPercentual =>
            $"{(Quantidade * 100 / (CapacidadeNominal == decimal.Zero ? decimal.One : CapacidadeNominal)).ArredondarParaDuasCasasDecimais()} %";

        public void SetarQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
        }

        /// <summary>
        /// A product shared by several Bicos is summed once, because DistinctBy keeps only the
        /// first per Id; two Bicos on one product with stock 400 add 400, not 800.
        /// </summary>
        public virtual decimal QuantidadeEstoque
            =>
                Bombas.SelectMany(x => x.Bicos.Select(y => y.ProdutoServicoEmpresa)).DistinctBy(x => x.Id)
                    .Sum(y => y.ProdutoEmpresa.Estoque.Quantidade);

        public virtual string
            NivelPercentualEstoque =>
                $"{(QuantidadeEstoque * 100 / (CapacidadeNominal == decimal.Zero ? decimal.One : CapacidadeNominal)).ArredondarParaDuasCasasDecimais()} %";
    }

    public class TanqueDtoNull : TanqueDto
    {
        public override int Numero => 0;
        public override string Descricao => string.Empty;
        public override decimal CapacidadeNominal => decimal.Zero;
        public override IEnumerable<BombaDto> Bombas => Enumerable.Empty<BombaDtoNull>();
        public override decimal Quantidade => decimal.Zero;
        public override string NivelPercentual => string.Empty;
        public override decimal QuantidadeEstoque => decimal.Zero;
        public override string NivelPercentualEstoque => string.Empty;
        public override bool Ativo => false;
        public override TimeSpan Versao => TimeSpan.MaxValue;
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
    }
}
