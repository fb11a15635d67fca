/*
 * Null-object counterpart of TributacaoIsDto: each override returns a constant blank value or a
 * new null-object instance, so reading any of these members never yields null.
 */
using System;
using System.Collections.Generic;

namespace MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias
{
    public class TributacaoIsDtoNull : TributacaoIsDto
    {
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => TimeSpan.Zero;
        public override bool Ativo => false;
        /// <summary>
        /// Only the getter is overridden; the inherited setter still writes the base field, but
        /// reads here ignore that field and return an empty string.
        /// </summary>
        public override string Descricao => string.Empty;
        public override IEnumerable<UFTributacaoReformaTributariaDto> UfTributacoes => new HashSet<UFTributacaoReformaTributariaDtoNull>();
        public override Infrastructure.Crosscutting.Dto.Cadastros.UFs.UFDto UFEmitente => new Infrastructure.Crosscutting.Dto.Cadastros.UFs.UFDtoNull();
        public override Cadastros.Pessoas.RegimeTributarioDto RegimeTributarioEmitente => new Cadastros.Pessoas.RegimeTributarioDtoNull();
        public override string ChaveTributacaoIs => string.Empty;
    }
}
