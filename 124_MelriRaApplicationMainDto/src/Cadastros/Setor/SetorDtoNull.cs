/*
 * Null-object SetorDto: besides Descricao, it overrides the inherited Id, Ativo, DataInclusao and
 * Versao getters to return the empty string, false, DateTime.MinValue and TimeSpan.Zero, so every
 * read gives those fixed values.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.Setor
{
    using System;
    using MelriRa.Application.Main.Dto;

    public class SetorDtoNull : SetorDto
    {
        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override bool Ativo
        {
            get { return false; }
        }

        public override string Id
        {
            get { return string.Empty; }
        }

        public override DateTime DataInclusao
        {
            get { return DateTime.MinValue; }
        }

        public override TimeSpan Versao
        {
            get { return TimeSpan.Zero; }
        }
    }
}
