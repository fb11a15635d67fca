/*
 * Describes a Bomba with its Lacres, Bicos and printer, plus null variants for Bomba and Lacre
 * whose getters return constants. Unlike Bico and Tanque, it does not derive from EntityDto and
 * declares its own Id and Ativo. Its Layout is built from each Bico's Layout, and TanqueDto in
 * turn builds its own Layout from this one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Grupos;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis
{
    [KnownType(typeof(BombaDtoNull))]
    public class BombaDto
    {
        public virtual string Id { get; set; } = string.Empty;
        /// <summary>
        /// New instances count as active, while the null variant always reports false.
        /// </summary>
        public virtual bool Ativo { get; set; } = true;
        public virtual int Numero { get; set; }
        public virtual string NumeroSerie { get; set; } = string.Empty;
        public virtual PessoaDto Fabricante { get; set; } = new PessoaDtoNull();
        public virtual string Modelo { get; set; } = string.Empty;
        public virtual TipoMedicao Tipo { get; set; } = TipoMedicao.Analogica;
        /// <summary>
        /// IEnumerable covariance lets an empty sequence of the null subtype serve as the default
        /// for the base element type.
        /// </summary>
        public virtual IEnumerable<LacreBombaDto> Lacres { get; set; } = Enumerable.Empty<LacreBombaDtoNull>();
        public virtual IEnumerable<BicoDto> Bicos { get; set; } = Enumerable.Empty<BicoDtoNull>();
        /// <summary>
        /// Numero is followed by each Bico Layout in order with no separators: Numero 2 with Bicos
        /// "1A1" and "2B2" gives "21A12B2", and with no Bicos it is just "2".
        /// </summary>
        public string Layout => $@"{Numero}{string.Join(string.Empty, Bicos.Select(bico => bico.Layout))}";
        public virtual ImpressoraDto Impressora { get; set; } = new ImpressoraDtoNull();
    }

    public class BombaDtoNull : BombaDto
    {
        /// <summary>
        /// Only the getters are overridden, so a value assigned through the inherited setter is
        /// stored but never read back.
        /// </summary>
        public override string Id => string.Empty;
        public override bool Ativo => false;
        public override int Numero => 0;
        public override string NumeroSerie => string.Empty;
        public override PessoaDto Fabricante => new PessoaDtoNull();
        public override string Modelo => string.Empty;
        public override TipoMedicao Tipo => TipoMedicao.Analogica;
        public override IEnumerable<LacreBombaDto> Lacres => Enumerable.Empty<LacreBombaDtoNull>();
        public override IEnumerable<BicoDto> Bicos => Enumerable.Empty<BicoDtoNull>();
        public override ImpressoraDto Impressora => new ImpressoraDtoNull();
    }

    public class LacreBombaDto
    {
        public virtual string Numero { get; set; } = string.Empty;
        public virtual DateTime DataAplicacao { get; set; } = DateTime.MinValue;
    }

    public class LacreBombaDtoNull : LacreBombaDto
    {
        public override string Numero => string.Empty;
        public override DateTime DataAplicacao => DateTime.MinValue;
    }
}
