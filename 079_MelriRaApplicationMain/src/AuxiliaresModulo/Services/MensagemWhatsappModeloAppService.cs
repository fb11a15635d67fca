/*
 * Adds, updates, fetches and pages WhatsApp message templates. Adicionar and Atualizar check the
 * DTO and its transient state, map it to the entity with Morfar, hand the entity to the write
 * repository, and return a DTO projected from that same in-memory entity. ObterPorReferencia
 * parses a string id before reading. Both searches route through the private Pesquisar and differ
 * only in the active or inactive specification they pass.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.MensagensWhatsappModelo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services;

public class MensagemWhatsappModeloAppService(
    IRepositoryRead<MensagemWhatsappModelo> mensagemWhatsappModeloRepositoryRead,
    IRepositoryWrite<MensagemWhatsappModelo> mensagemWhatsappModeloRepositoryWrite)
    : IMensagemWhatsappModeloAppService
{
    #region Crud

    public async Task<MensagemWhatsappModeloDto> Adicionar(MensagemWhatsappModeloDto mensagemModeloDto)
    {
        // A null DTO fails the assertion before the transient check, which would otherwise
        // dereference it.
        AssertionConcern.AssertArgumentNotNull(mensagemModeloDto, "mensagemModeloDto");
        // A new template must be transient; a DTO that already carries an identity is rejected
        // with the formatted invalid-argument message.
        AssertionConcern.AssertArgumentTrue(mensagemModeloDto.IsTransient(), string.Format(Messages.exception_Invalido, "mensagemModeloDto"));
            
        var mensagemModelo = MensagemWhatsappModeloProjection.Morfar(mensagemModeloDto);
            
        mensagemWhatsappModeloRepositoryWrite.Add(mensagemModelo);
            
        // The returned DTO is projected from the entity just added, not re-read from the
        // repository.
        return await Task.Factory.StartNew(() => MensagemWhatsappModeloProjection.ProjectedAsDto(mensagemModelo));
    }

    public async Task<MensagemWhatsappModeloDto> Atualizar(MensagemWhatsappModeloDto mensagemModeloDto)
    {
        AssertionConcern.AssertArgumentNotNull(mensagemModeloDto, "mensagemModeloDto");
        // Update requires the opposite of Adicionar: a transient DTO is rejected.
        AssertionConcern.AssertArgumentFalse(mensagemModeloDto.IsTransient(), string.Format(Messages.exception_Invalido, "mensagemModeloDto"));           

        var mensagemModelo = MensagemWhatsappModeloProjection.Morfar(mensagemModeloDto);
            
        mensagemWhatsappModeloRepositoryWrite.Update(mensagemModelo);

        return await Task.Factory.StartNew(() => MensagemWhatsappModeloProjection.ProjectedAsDto(mensagemModelo));
    }

    #endregion
        

        

    public async Task<MensagemWhatsappModeloDto?> ObterPorReferencia(string referencia)
    {
        // ObjectId.Parse throws on a malformed reference; GetById may yield nothing, which is why
        // the result type is nullable.
        var resultado = mensagemWhatsappModeloRepositoryRead.GetById(MongoDB.Bson.ObjectId.Parse(referencia));

        return await Task.Factory.StartNew(() => MensagemWhatsappModeloProjection.ProjectedAsDto(resultado));
    }

    /// <summary>
    /// Defaults are page 1 with 30 items per page.
    /// </summary>
    public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30)
    {
        return await Pesquisar(EntitySpecification<MensagemWhatsappModelo>.Inativo(), informacao, pagina, tamanho);
    }

    private async Task<PaginaEntityDto> Pesquisar(ISpecification<MensagemWhatsappModelo> specification, string informacao,
        short pagina = 1, short tamanho = 30)
    {
        // The repository applies the specification, the free-text informacao and the paging
        // together. Only the page's Lista is projected, then wrapped with the paging data by
        // PaginaProjection.
        var resultado =
            await mensagemWhatsappModeloRepositoryRead.Find(specification, informacao, pagina, tamanho);

        return PaginaProjection.ProjectedAsDto(resultado, MensagemWhatsappModeloProjection.ProjectedAsCollectionDto(resultado.Lista));
    }

    /// <summary>
    /// Same defaults as PesquisarInativos, filtered by the active specification instead.
    /// </summary>
    public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30)
    {
        return await Pesquisar(EntitySpecification<MensagemWhatsappModelo>.Ativo(), informacao, pagina, tamanho);
    }
}
