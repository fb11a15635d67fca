/*
 * Maps the two base-calculation modality models, the normal one and the ST one, to their DTOs by
 * copying code and description.
 */
namespace MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos
{
    using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
    using MelriRa.Infrastructure.Crosscutting.Helper;

    using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
    using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;

    public static class ModalidadeBaseCalculoProjection
    {

        /// <summary>
        /// A null input returns the ModalidadeBaseCalculoDtoNull subtype instead of null.
        /// </summary>
        public static ModalidadeBaseCalculoDto ProjectedAsDto(this ModalidadeBaseCalculo modalidadeBaseCalculo)
        {
            if (modalidadeBaseCalculo.IsNull())
                return new ModalidadeBaseCalculoDtoNull();

            return new ModalidadeBaseCalculoDto()
            {
                Codigo = modalidadeBaseCalculo.Codigo,
                Descricao = modalidadeBaseCalculo.Descricao
            };
        }
    }

    public static class ModalidadeBaseCalculoStProjection
    {

        /// <summary>
        /// Uses the same pattern as above: a null ST modality returns a
        /// ModalidadeBaseCalculoSTDtoNull rather than null.
        /// </summary>
        public static ModalidadeBaseCalculoSTDto ProjectedAsDto(this ModalidadeBaseCalculoST modalidadeBaseCalculoSt)
        {
            if (modalidadeBaseCalculoSt.IsNull())
                return new ModalidadeBaseCalculoSTDtoNull();

            return new ModalidadeBaseCalculoSTDto()
            {
                Codigo = modalidadeBaseCalculoSt.Codigo,
                Descricao = modalidadeBaseCalculoSt.Descricao
            };
        }
    }
}
