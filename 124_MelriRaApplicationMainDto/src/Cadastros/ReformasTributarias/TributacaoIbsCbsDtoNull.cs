/*
 * Null-object form of TributacaoIbsCbsDto: every overridden member returns a fixed blank value
 * (empty string, DateTime.MinValue, TimeSpan.Zero, false) or a fresh null-object instance, so
 * callers can read nested members without null checks.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias
{
    public class TributacaoIbsCbsDtoNull : TributacaoIbsCbsDto
    {
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => TimeSpan.Zero;
        public override bool Ativo => false;
        public override string Descricao => string.Empty;
        /// <summary>
        /// A new empty set is built on each read, so items added to the returned collection are not
        /// kept; a set of the Null element type fits here because IEnumerable is covariant.
        /// </summary>
        public override IEnumerable<UFTributacaoReformaTributariaDto> UfTributacoes => new HashSet<UFTributacaoReformaTributariaDtoNull>();
        public override Infrastructure.Crosscutting.Dto.Cadastros.UFs.UFDto UFEmitente => new Infrastructure.Crosscutting.Dto.Cadastros.UFs.UFDtoNull();
        public override Cadastros.Pessoas.RegimeTributarioDto RegimeTributarioEmitente => new Cadastros.Pessoas.RegimeTributarioDtoNull();
        public override string ChaveTributacaoIbsCbs => string.Empty;
    }
}
