/*
 * Pairs a municipal tax setup's description with its ISS settings, which start as an ISSDtoNull so
 * Iss reads non-null until reassigned.
 */
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto;

namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesMunicipal
{
    [KnownType(typeof(TributacaoMunicipalDtoNull))]
    public class TributacaoMunicipalDto : EntityDto
    {
        public virtual string Descricao
        {
            get => descricao;
            set => descricao = value;
        }

        public virtual ISSDto Iss
        {
            get => iss;
            set => iss = value;
        }

        /// <summary>
        /// Display text is the description alone.
        /// </summary>
        public override string ToText => Descricao;
        private string descricao = string.Empty;
        private ISSDto iss = new ISSDtoNull();
    }
}
