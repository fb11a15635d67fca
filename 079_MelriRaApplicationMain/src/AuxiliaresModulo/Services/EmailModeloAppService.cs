/*
 * Application service that maps EmailModelo DTOs to entities and back around calls to separate
 * read and write repositories. Adicionar and Atualizar validate the DTO, convert it with
 * EmailModeloProjection.Morfar, pass it to the write repository and return the entity projected
 * back to a DTO. ObterPorReferencia fetches one record by its ObjectId text. Both public searches
 * go through the private Pesquisar and differ only in the active or inactive specification they
 * pass.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.EmailsModelo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using IEmailModeloAppService = MelriRa.Application.Core.Contracts.AuxiliaresModulo.IEmailModeloAppService;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class EmailModeloAppService : IEmailModeloAppService
    {
        readonly IRepositoryRead<EmailModelo> _emailModeloRepositoryRead;
        readonly IRepositoryWrite<EmailModelo> _emailModeloRepositoryWrite;

        public EmailModeloAppService(IRepositoryRead<EmailModelo> emailModeloRepositoryRead, IRepositoryWrite<EmailModelo> emailModeloRepositoryWrite)
        {
            _emailModeloRepositoryRead = emailModeloRepositoryRead;
            _emailModeloRepositoryWrite = emailModeloRepositoryWrite;
        }

        /// <summary>
        /// Accepts only a DTO that is still transient, so adding an already identified record fails
        /// the assertion before any mapping happens.
        /// </summary>
        public async Task<EmailModeloDto> Adicionar(EmailModeloDto emailModeloDto)
        {
            AssertionConcern.AssertArgumentNotNull(emailModeloDto, "emailModeloDto");
            AssertionConcern.AssertArgumentTrue(emailModeloDto.IsTransient(), string.Format(Messages.exception_Invalido, "emailModeloDto"));

            var emailModelo = EmailModeloProjection.Morfar(emailModeloDto);

            _emailModeloRepositoryWrite.Add(emailModelo);

            // The result is projected from the entity handed to Add rather than echoing the input
            // DTO.
            return await Task.Factory.StartNew(() => EmailModeloProjection.ProjectedAsDto(emailModelo));
        }

        public async Task<EmailModeloDto> Atualizar(EmailModeloDto emailModeloDto)
        {
            AssertionConcern.AssertArgumentNotNull(emailModeloDto, "emailModeloDto");
            // Mirror of Adicionar: an update needs an existing identity, so a transient DTO fails
            // this check.
            AssertionConcern.AssertArgumentFalse(emailModeloDto.IsTransient(), string.Format(Messages.exception_Invalido, "emailModeloDto"));

            var emailModelo = EmailModeloProjection.Morfar(emailModeloDto);

            _emailModeloRepositoryWrite.Update(emailModelo);

            return await Task.Factory.StartNew(() => EmailModeloProjection.ProjectedAsDto(emailModelo));
        }

        public async Task<EmailModeloDto> ObterPorReferencia(string referencia)
        {
            // referencia must be the text form of a MongoDB ObjectId; ObjectId.Parse throws on any
            // other string before the repository is reached.
            var resultado = _emailModeloRepositoryRead.GetById(MongoDB.Bson.ObjectId.Parse(referencia));

            return await Task.Factory.StartNew(() => EmailModeloProjection.ProjectedAsDto(resultado));
        }

        public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<EmailModelo>.Inativo(), informacao, pagina, tamanho);
        }

        /// <summary>
        /// The specification chooses active or inactive records, informacao goes unchanged to Find,
        /// results are sorted ascending, and the defaults ask for page 1 with 30 items.
        /// </summary>
        async Task<PaginaEntityDto> Pesquisar(ISpecification<EmailModelo> specification, string informacao, short pagina = 1, short tamanho = 30)
        {
            var pagePessoas = await _emailModeloRepositoryRead.Find(specification, informacao, pagina, tamanho, SortType.Ascending);

            // Paging data comes from the repository page, while its Lista is mapped separately
            // into the item DTOs.
            return PaginaProjection.ProjectedAsDto(pagePessoas, EmailModeloProjection.ProjectedAsCollectionDto(pagePessoas.Lista));
        }

        /// <summary>
        /// Same path as PesquisarInativos, with only the active specification swapped in.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<EmailModelo>.Ativo(), informacao, pagina, tamanho);
        }
    }
}
