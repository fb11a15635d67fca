/*
 * Maps an optical prescription entity (InformacaoOtica) and its near, far and frame parts to DTOs,
 * and back again. In the outbound direction a missing entity becomes a dedicated Null DTO subtype
 * instead of null. Most text fields pass through ToStringEmptyWhenNull, and the measurements of
 * each part are carried as strings. In the inbound direction each Morfar overload checks for that
 * Null subtype and returns null; otherwise it feeds every DTO field into a fluent factory and
 * finishes with Criar. The top-level pair delegates to the part overloads defined below and to
 * MaterialAroProjection and FormatoAroProjection, so each nested part follows the same null-object
 * convention.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.InformacoesOticas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas
{
    public static class InformacaoOticaProjection
    {
        /// <summary>
        /// Returning InformacaoOticaDtoNull rather than null gives callers an object in every case;
        /// Morfar later recognises that subtype and turns it back into null.
        /// </summary>
        public static InformacaoOticaDto ProjectedAsDto(this InformacaoOtica informacaoOtica)
        {
            return (!HelperObject.IsNull(informacaoOtica))
                ? new InformacaoOticaDto
                {
                    DataEmissao = informacaoOtica.DataEmissao,
                    DataEntrada = informacaoOtica.DataEntrada,
                    InformacaoOticaPertoEsquerdo = informacaoOtica.PertoEsquerdo.ProjectedAsDto(),
                    InformacaoOticaPertoDireito = informacaoOtica.PertoDireito.ProjectedAsDto(),
                    InformacaoOticaLongeEsquerdo = informacaoOtica.LongeEsquerdo.ProjectedAsDto(),
                    InformacaoOticaLongeDireito = informacaoOtica.LongeDireito.ProjectedAsDto(),
                    Armacao = informacaoOtica.ArmacaoOtica.ProjectedAsDto(),
                    Laboratorio = informacaoOtica.Laboratorio.ToStringEmptyWhenNull(),
                    ArmacaoDescricao = informacaoOtica.ArmacaoDescricao.ToStringEmptyWhenNull(),
                    ProdutoServicoEmpresaReferenciaArmacao = informacaoOtica.ProdutoServicoEmpresaReferenciaArmacao.ToStringEmptyWhenNull(),
                    ObservacaoPerto = informacaoOtica.ObservacaoPerto.ToStringEmptyWhenNull(),
                    ObservacaoLonge = informacaoOtica.ObservacaoLonge.ToStringEmptyWhenNull(),
                    DescricaoLenteEsquerda = informacaoOtica.DescricaoLenteEsquerda.ToStringEmptyWhenNull(),
                    ProdutoServicoEmpresaReferenciaLenteEsquerda = informacaoOtica.ProdutoServicoEmpresaReferenciaLenteEsquerda.ToStringEmptyWhenNull(),
                    DescricaoLenteDireita = informacaoOtica.DescricaoLenteDireita.ToStringEmptyWhenNull(),
                    ProdutoServicoEmpresaReferenciaLenteDireita = informacaoOtica.ProdutoServicoEmpresaReferenciaLenteDireita.ToStringEmptyWhenNull(),
                    ObjetoLenteEsquerdaDescricao = informacaoOtica.ObjetoLenteEsquerdaDescricao.ToStringEmptyWhenNull(),
                    ObjetoLenteEsquerdaReferencia = informacaoOtica.ObjetoLenteEsquerdaReferencia.ToStringEmptyWhenNull(),
                    ObjetoLenteDireitaDescricao = informacaoOtica.ObjetoLenteDireitaDescricao.ToStringEmptyWhenNull(),
                    ObjetoLenteDireitaReferencia = informacaoOtica.ObjetoLenteDireitaReferencia.ToStringEmptyWhenNull(),
                    ObjetoArmacaoDescricao = informacaoOtica.ObjetoArmacaoDescricao.ToStringEmptyWhenNull(),
                    ObjetoArmacaoReferencia = informacaoOtica.ObjetoArmacaoReferencia.ToStringEmptyWhenNull(),
                    TiposTratamento = informacaoOtica.TiposTratamento.ToStringEmptyWhenNull(),
                    MaterialAro = MaterialAroProjection.ProjectedAsDto(informacaoOtica.MaterialAro),
                    FormatoAro = FormatoAroProjection.ProjectedAsDto(informacaoOtica.FormatoAro),
                    PrescritorReferencia = informacaoOtica.PrescritorReferencia.ToStringEmptyWhenDefault(),
                    NumeroDavOsGerado = informacaoOtica.NumeroDavOsGerado.ToStringEmptyWhenNull(),
                    DavOsGeradoReferencia = informacaoOtica.DavOsGeradoReferencia.ToStringEmptyWhenDefault()
                }
                : new InformacaoOticaDtoNull();
        }

        public static IEnumerable<InformacaoOticaDto> ProjectedAsCollectionDto(this IEnumerable<InformacaoOtica> informacoesOticas)
        {
            var informacaoOticaEnumerable = informacoesOticas.ToListEmptyWhenNull();
            // ToList runs the projection once, so callers get a fixed List and not a query that
            // re-projects on every pass; null or empty input yields Enumerable.Empty.
            return (informacaoOticaEnumerable.Any())
                ? informacaoOticaEnumerable.Select(ProjectedAsDto).ToList()
                : Enumerable.Empty<InformacaoOticaDto>();
        }

        /// <summary>
        /// Reverses ProjectedAsDto. Only the InformacaoOticaDtoNull marker maps to null. Traced
        /// through: a null entity projects to InformacaoOticaDtoNull, and Morfar returns null for
        /// it, so a missing prescription survives the round trip. Any other DTO has every field
        /// handed to InformacaoOticaFactory, and Criar builds the entity.
        /// </summary>
        public static InformacaoOtica Morfar(this InformacaoOticaDto informacaoOticaDto)
        {
            return !HelperObject.Is<InformacaoOticaDtoNull>(informacaoOticaDto)
                ? FluentFactory<InformacaoOticaFactory>.Init()
                    .SetarDataEmissao(informacaoOticaDto.DataEmissao)
                    .SetarDataEntrada(informacaoOticaDto.DataEntrada)
                    .SetarDescricaoLenteEsquerda(informacaoOticaDto.DescricaoLenteEsquerda)
                    .SetarProdutoServicoEmpresaReferenciaLenteEsquerda(informacaoOticaDto.ProdutoServicoEmpresaReferenciaLenteEsquerda)
                    .SetarDescricaoLenteDireita(informacaoOticaDto.DescricaoLenteDireita)
                    .SetarProdutoServicoEmpresaReferenciaLenteDireita(informacaoOticaDto.ProdutoServicoEmpresaReferenciaLenteDireita)
                    .SetarInformacaoOticaPertoEsquerdo(Morfar(informacaoOticaDto.InformacaoOticaPertoEsquerdo))
                    .SetarInformacaoOticaLongeEsquerdo(Morfar(informacaoOticaDto.InformacaoOticaLongeEsquerdo))
                    .SetarInformacaoOticaPertoDireito(Morfar(informacaoOticaDto.InformacaoOticaPertoDireito))
                    .SetarInformacaoOticaLongeDireito(Morfar(informacaoOticaDto.InformacaoOticaLongeDireito))
                    .SetarArmacaoOtica(Morfar(informacaoOticaDto.Armacao))                   
                    .SetarLaboratorio(informacaoOticaDto.Laboratorio)                 
                    .SetarArmacaoDescricao(informacaoOticaDto.ArmacaoDescricao)
                    .SetarProdutoServicoEmpresaReferenciaArmacao(informacaoOticaDto.ProdutoServicoEmpresaReferenciaArmacao)                    
                    .SetarObservacaoLonge(informacaoOticaDto.ObservacaoLonge)
                    .SetarObservacaoPerto(informacaoOticaDto.ObservacaoPerto)
                    .SetarObjetoLenteEsquerdaDescricao(informacaoOticaDto.ObjetoLenteEsquerdaDescricao)
                    .SetarObjetoLenteEsquerdaReferencia(informacaoOticaDto.ObjetoLenteEsquerdaReferencia)
                    .SetarObjetoLenteDireitaDescricao(informacaoOticaDto.ObjetoLenteDireitaDescricao)
                    .SetarObjetoLenteDireitaReferencia(informacaoOticaDto.ObjetoLenteDireitaReferencia)
                    .SetarObjetoArmacaoDescricao(informacaoOticaDto.ObjetoArmacaoDescricao)
                    .SetarObjetoArmacaoReferencia(informacaoOticaDto.ObjetoArmacaoReferencia)
                    .SetarTiposTratamento(informacaoOticaDto.TiposTratamento)
                    .SetarMaterialAro(MaterialAroProjection.Morfar(informacaoOticaDto.MaterialAro))
                    .SetarFormatoAro(FormatoAroProjection.Morfar(informacaoOticaDto.FormatoAro))
                    .SetarPrescritorReferencia(informacaoOticaDto.PrescritorReferencia)
                    .SetarNumeroDavOsGerado(informacaoOticaDto.NumeroDavOsGerado)                    
                    .SetarDavOsGeradoReferencia(informacaoOticaDto.DavOsGeradoReferencia)
                    .Criar()
                : null;
        }

        public static IEnumerable<InformacaoOtica> MorfarCollection(this IEnumerable<InformacaoOticaDto> informacoesOticas)
        {
            // The list serves only to test for emptiness and to absorb a null input. The Select
            // below runs over the original sequence and is deferred, so Morfar is called again on
            // each enumeration.
            var informacoesOticasList = informacoesOticas.ToListEmptyWhenNull();
            return (informacoesOticasList.Any())
                ? informacoesOticas.Select(Morfar)
                : Enumerable.Empty<InformacaoOtica>();
        }

        /// <summary>
        /// Each of the six measurements passes through ToStringEmptyWhenNull, so the DTO carries
        /// text; a missing near part becomes InformacaoOticaPertoDtoNull.
        /// </summary>
        public static InformacaoOticaPertoDto ProjectedAsDto(this InformacaoOticaPerto perto)
        {
            return (!HelperObject.IsNull(perto))
                ? new InformacaoOticaPertoDto
                {
                    Esferico = perto.Esferico.ToStringEmptyWhenNull(),
                    Cilindrico = perto.Cilindrico.ToStringEmptyWhenNull(),
                    Eixo = perto.Eixo.ToStringEmptyWhenNull(),
                    Dnp = perto.Dnp.ToStringEmptyWhenNull(),
                    Altura = perto.Altura.ToStringEmptyWhenNull(),
                    Adicao = perto.Adicao.ToStringEmptyWhenNull()
                }
                : new InformacaoOticaPertoDtoNull();
        }

        /// <summary>
        /// The six strings go to InformacaoOticaPertoFactory's setters exactly as the DTO holds
        /// them; only the InformacaoOticaPertoDtoNull marker yields null.
        /// </summary>
        public static InformacaoOticaPerto Morfar(this InformacaoOticaPertoDto pertoDto)
        {
            return (!HelperObject.Is<InformacaoOticaPertoDtoNull>(pertoDto))
                ? FluentFactory<InformacaoOticaPertoFactory>.Init()
                    .SetarEsferico(pertoDto.Esferico)
                    .SetarCilindrico(pertoDto.Cilindrico)
                    .SetarEixo(pertoDto.Eixo)
                    .SetarDnp(pertoDto.Dnp)
                    .SetarAltura(pertoDto.Altura)
                    .SetarAdicao(pertoDto.Adicao)
                    .Criar()
                : null;
        }

        /// <summary>
        /// Longe has the same six fields as Perto but its own DTO, Null subtype and factory. A
        /// field added to one of them has to be added to the other in both directions by hand.
        /// </summary>
        public static InformacaoOticaLongeDto ProjectedAsDto(this InformacaoOticaLonge longe)
        {
            return (!HelperObject.IsNull(longe))
                ? new InformacaoOticaLongeDto
                {
                    Esferico = longe.Esferico.ToStringEmptyWhenNull(),
                    Cilindrico = longe.Cilindrico.ToStringEmptyWhenNull(),
                    Eixo = longe.Eixo.ToStringEmptyWhenNull(),
                    Dnp = longe.Dnp.ToStringEmptyWhenNull(),
                    Altura = longe.Altura.ToStringEmptyWhenNull(),
                    Adicao = longe.Adicao.ToStringEmptyWhenNull()
                }
                : new InformacaoOticaLongeDtoNull();
        }

        /// <summary>
        /// Same shape as the Perto Morfar; here the InformacaoOticaLongeDtoNull marker returns
        /// null, and any other DTO is built through InformacaoOticaLongeFactory.
        /// </summary>
        public static InformacaoOticaLonge Morfar(this InformacaoOticaLongeDto longeDto)
        {
            return (!HelperObject.Is<InformacaoOticaLongeDtoNull>(longeDto))
                ? FluentFactory<InformacaoOticaLongeFactory>.Init()
                    .SetarEsferico(longeDto.Esferico)
                    .SetarCilindrico(longeDto.Cilindrico)
                    .SetarEixo(longeDto.Eixo)
                    .SetarDnp(longeDto.Dnp)
                    .SetarAltura(longeDto.Altura)
                    .SetarAdicao(longeDto.Adicao)
                    .Criar()
                : null;
        }

        public static ArmacaoOticaDto ProjectedAsDto(this ArmacaoOtica armacao)
        {
            // The frame follows the same null-object rule: a null ArmacaoOtica becomes
            // ArmacaoOticaDtoNull, which the Morfar below maps back to null.
            return (!HelperObject.IsNull(armacao))
                ? new ArmacaoOticaDto
                {
                    Vertical = armacao.Vertical.ToStringEmptyWhenNull(),
                    Ponte = armacao.Ponte.ToStringEmptyWhenNull(),
                    Horizontal = armacao.Horizontal.ToStringEmptyWhenNull(),
                    Diagonal = armacao.Diagonal.ToStringEmptyWhenNull(),
                    DistanciaVertice = armacao.DistanciaVertice.ToStringEmptyWhenNull(),
                    Observacao = armacao.Observacao.ToStringEmptyWhenNull()
                }
                : new ArmacaoOticaDtoNull();
        }

        public static ArmacaoOtica Morfar(this ArmacaoOticaDto armacaoDto)
        {
            // DistanciaVertice on the DTO is sent to SetarDistancia, so renaming either side
            // requires checking this pairing along with the outbound mapping above.
            return (!HelperObject.Is<ArmacaoOticaDtoNull>(armacaoDto))
                ? FluentFactory<ArmacaoOticaFactory>.Init()
                     .SetarVertical(armacaoDto.Vertical)
                     .SetarPonte(armacaoDto.Ponte)
                     .SetarHorizontal(armacaoDto.Horizontal)
                     .SetarDiagonal(armacaoDto.Diagonal)
                     .SetarDistancia(armacaoDto.DistanciaVertice)
                     .SetarObservacao(armacaoDto.Observacao)
                    .Criar()
                : null;
        }
    }
}
