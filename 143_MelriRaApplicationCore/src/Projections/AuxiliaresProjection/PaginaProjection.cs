/*
 * Maps Pagina to PaginaDto and to PaginaMobileDto and back, copying height, width, column count
 * and the four margins. On the DTO side, a missing Pagina is represented by the null-object types
 * PaginaDtoNull and PaginaMobileDtoNull. Each Morfar turns that marker back into null, so a null
 * page survives a round trip in either form.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class PaginaProjection
    {
        public static PaginaDto ProjectedAsDto(this Pagina pagina)
        {
            // A null page gives a PaginaDtoNull instance rather than null, so callers can read the
            // result without a null check.
            if (pagina.IsNotNull())
            {
                return new PaginaDto()
                {
                    Altura = pagina.Altura,
                    Colunas = pagina.Colunas,
                    Largura = pagina.Largura,
                    MargemDireita = pagina.MargemDireita,
                    MargemEsquerda = pagina.MargemEsquerda,
                    MargemInferior = pagina.MargemInferior,
                    MargemSuperior = pagina.MargemSuperior,
                };
            }

            return new PaginaDtoNull();
        }

        public static Pagina Morfar(this PaginaDto paginaDto)
        {
            // Only the PaginaDtoNull marker maps back to null. Any other PaginaDto, even one whose
            // sizes and margins are all zero, goes through PaginaFactory.
            if (!paginaDto.Is<PaginaDtoNull>())
            {
                return FluentFactory<PaginaFactory>.Init()
                    .SetarLargura(paginaDto.Largura)
                    .SetarAltura(paginaDto.Altura)
                    .SetarColunas(paginaDto.Colunas)
                    .SetarMargemDireita(paginaDto.MargemDireita)
                    .SetarMargemEsquerda(paginaDto.MargemEsquerda)
                    .SetarMargemInferior(paginaDto.MargemInferior)
                    .SetarMargemSuperior(paginaDto.MargemSuperior)
                    .Criar();
            }

            return null;
        }

        /// <summary>
        /// Does the same mapping as ProjectedAsDto, but to the mobile DTO, with PaginaMobileDtoNull
        /// as the marker for a null page.
        /// </summary>
        public static PaginaMobileDto ProjectedAsMobileDto(this Pagina pagina)
        {
            if (pagina.IsNotNull())
            {
                return new PaginaMobileDto()
                {
                    Altura = pagina.Altura,
                    Colunas = pagina.Colunas,
                    Largura = pagina.Largura,
                    MargemDireita = pagina.MargemDireita,
                    MargemEsquerda = pagina.MargemEsquerda,
                    MargemInferior = pagina.MargemInferior,
                    MargemSuperior = pagina.MargemSuperior,
                };
            }

            return new PaginaMobileDtoNull();
        }

        public static Pagina Morfar(this PaginaMobileDto paginaDto)
        {
            // Mirrors the PaginaDto overload. C# picks between the overloads by the static type of
            // the argument, so a PaginaMobileDto is checked against PaginaMobileDtoNull, not
            // PaginaDtoNull.
            if (!paginaDto.Is<PaginaMobileDtoNull>())
            {
                return FluentFactory<PaginaFactory>.Init()
                    .SetarLargura(paginaDto.Largura)
                    .SetarAltura(paginaDto.Altura)
                    .SetarColunas(paginaDto.Colunas)
                    .SetarMargemDireita(paginaDto.MargemDireita)
                    .SetarMargemEsquerda(paginaDto.MargemEsquerda)
                    .SetarMargemInferior(paginaDto.MargemInferior)
                    .SetarMargemSuperior(paginaDto.MargemSuperior)
                    .Criar();
            }

            return null;
        }
    }
}
