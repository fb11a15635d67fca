/*
 * Opens, closes and queries work shifts (Jornada) for one company, whose id is passed in by the
 * caller or taken from the user identity. Opening and closing both map the incoming DTO plus the
 * company id to a Jornada through JornadaProjection and persist it through the write repository.
 * Opening data for a new shift is built by walking the company's active tanks down to every
 * nozzle. The open-shift lookup and the paged search both read through specifications scoped to
 * the company.
 */
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.Turnos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.IntegrationEvents;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Jornadas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Infrastructure.Crosscutting.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class JornadaAppService : IJornadaAppService , IPesquisaAtivosEmpresaAppService
    {
        private readonly IRepositoryRead<Jornada> _jornadaRepositoryRead;
        private readonly IRepositoryBaseWrite<Jornada> _jornadaRepositoryWrite;
        private readonly ITanqueRepositoryRead _tanqueTanqueRepositoryRead;

        public JornadaAppService(IRepositoryRead<Jornada> jornadaRepositoryRead
                                             , IRepositoryBaseWrite<Jornada> jornadaRepositoryWrite
                                             , ITanqueRepositoryRead tanqueTanqueRepositoryRead)
        {
            _jornadaRepositoryRead = jornadaRepositoryRead;
            _jornadaRepositoryWrite = jornadaRepositoryWrite;
            _tanqueTanqueRepositoryRead = tanqueTanqueRepositoryRead;
        }

        public async Task Abrir(JornadaDto jornadaDto, String idEmpresa)
        {
            // Any closing time sent by the caller is discarded before mapping, so an opened shift
            // is always stored with DateTime.MinValue as its closing time.
            jornadaDto.DataHoraFechamento = DateTime.MinValue;


            Jornada jornada = JornadaProjection.Morfar(jornadaDto, idEmpresa);

            await _jornadaRepositoryWrite.UpdateAsync(jornada);
        }

        /// <summary>
        /// Unlike Abrir, the closing time carried by the DTO is mapped and stored as given.
        /// </summary>
        public async Task Fechar(JornadaDto jornadaDto, String idEmpresa)
        {
            Jornada jornada = JornadaProjection.Morfar(jornadaDto, idEmpresa);

            // Abrir and Fechar persist through the same UpdateAsync call and differ only in the
            // reset done in Abrir.
            await _jornadaRepositoryWrite.UpdateAsync(jornada);
        }

        public JornadaDto ObterDadosAberturaJornada(String idEmpresa)
        {
            // Produces one flat BicoJornadaDto per nozzle of every pump of every active tank; for
            // example, 2 tanks each with 1 pump of 3 nozzles give 6 entries.
            var tanques = _tanqueTanqueRepositoryRead.Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(idEmpresa));
            var result = new List<BicoJornadaDto>();

            foreach (var tanque in tanques)
            {
                foreach (var bomba in tanque.Bombas)
                {
                    foreach (var bico in bomba.Bicos)
                    {
                        result.Add(new BicoJornadaDto()
                        {
                            NumeroTanque = tanque.Numero,
                            NumeroBomba = bomba.Numero,
                            BicoReferencia = HelperObjectId.ToStringEmptyWhenDefault(bico.Id),
                            Numero = bico.Numero,
                            Combustivel = bico.ProdutoEmpresa.ProdutoServico.Descricao

                        });
                    }
                }
            }

            // Only Bicos is filled; every other field of the returned DTO keeps its default.
            return new JornadaDto() { Bicos = result };
        }

        public async Task<JornadaDto> ObterJornadaAberta(String idEmpresa)
        {
            // The company filter is wrapped inside the open-shift specification, so only this
            // company's shifts are considered.
            var jornadaLocal = await _jornadaRepositoryRead.FindAsync(JornadaSpecification.PorJornadaAberta(EntityBaseEmpresaSpecification<Jornada>.PorEmpresa(idEmpresa)));

            // When several shifts match, only the first returned one is projected; when none
            // match, FirstOrDefault passes null.
            return JornadaProjection.ProjectedAsDto(jornadaLocal.FirstOrDefault());
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, Int16 pagina = 1, Int16 tamanho = 30)
        {
            // Filters by the user's company and the informacao text, returning page pagina of size
            // tamanho (1 and 30 by default), ordered by Fechamento from newest to oldest.
            var page = (await _jornadaRepositoryRead.Find(
                                                   EntityBaseEmpresaSpecification<Jornada>.PorEmpresa(usuarioIdentity.IdEmpresa)
                                                   , informacao
                                                   , pagina
                                                   , tamanho
                                                   , MelriRa.Infrastructure.Crosscutting.Enum.SortType.Descending
                                                   , x => x.Fechamento)
                                            );
  
            // The page's metadata is kept, and only its Lista is projected to DTOs.
            var result = PaginaProjection.ProjectedAsDto(page, JornadaProjection.ProjectedAsCollectionDto(page.Lista));

            return result;
        }
    }
}
