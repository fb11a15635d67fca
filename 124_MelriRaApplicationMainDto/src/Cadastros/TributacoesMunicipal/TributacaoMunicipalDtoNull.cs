/*
 * Null object for a municipal tax setup: getters return fixed empty values, and Iss builds a new
 * ISSDtoNull on every read.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal
{
    public class TributacaoMunicipalDtoNull : TributacaoMunicipalDto
    {
        public override bool Ativo => false;
        public override string Descricao => string.Empty;
        public override ISSDto Iss => new ISSDtoNull();
        public override string Id => string.Empty;
        public override DateTime DataInclusao => DateTime.MinValue;
        public override TimeSpan Versao => TimeSpan.Zero;
    }
}
