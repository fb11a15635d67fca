/*
 * Null-object department whose getters return fixed blank values; only the getters are overridden,
 * so values assigned through the inherited setters never show.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Departamento
{
    public class DepartamentoDtoNull : DepartamentoDto
    {
        public override string Descricao { get { return string.Empty; } }
        public override bool Ativo { get { return false; } }
        public override string Id { get { return string.Empty; } }
        public override DateTime DataInclusao { get { return DateTime.MinValue; } }
        public override TimeSpan Versao { get { return TimeSpan.Zero; } }
    }
}
