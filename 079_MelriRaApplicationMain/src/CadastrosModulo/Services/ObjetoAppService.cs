/*
 * Application service for the Objeto register. It extends the generic CRUD base by supplying the
 * conversions between entity and DTO, and it also serves lookup-filled DTOs, history queries, a
 * paged mobile feed, mobile saving and vehicle plate lookups. Entities are read through
 * repositories and turned into DTOs by static projection classes. The linked person name, plan of
 * accounts and cost center are then attached by their references or codes. The mobile and plate
 * methods never throw: they wrap results in ApiData and put any exception message in its Exception
 * field.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection.Objetos;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Domain.Core;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Objetos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TiposPersonalizado;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CentrosCusto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Data.Core.Specification;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ConsultaPlaca;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// Create, read, update and delete come from CrudAppService, which receives the read and write
    /// repositories in the constructor; this class only supplies the conversions through the
    /// overrides below.
    /// </summary>
    public class ObjetoAppService : CrudAppService<Objeto, ObjetoDto>, IObjetoAppService
    {
        private readonly IRepositoryRead<TipoPersonalizado> _tipoPersonalizadoRepositoryRead;
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeRead<CentroCusto> _centroCustoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IObjetoRepositoryRead _objetoRepositoryRead;
        /// <summary>
        /// Second write repository for Objeto, used only by AdicionarMobile and AtualizarMobile,
        /// next to the IRepositoryWrite handed to the base class.
        /// </summary>
        private readonly IRepositoryBaseWrite<Objeto> _objetoRepositoryBaseWrite;
        /// <summary>
        /// Not injected: the constructor builds it with ConsultaPlacaServiceFactory.Create, so it
        /// cannot be replaced through constructor arguments.
        /// </summary>
        private readonly IConsultaPlacaService _consultaPlacaService;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        /// <summary>
        /// objetoRepositoryRead goes to the base and is also kept in a field, so the
        /// Objeto-specific queries of IObjetoRepositoryRead stay reachable here.
        /// </summary>
        public ObjetoAppService(
            IObjetoRepositoryRead objetoRepositoryRead,
            IRepositoryWrite<Objeto> objetoRepositoryWrite,
            IRepositoryRead<TipoPersonalizado> tipoPersonalizadoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead,
            IRepositoryTreeRead<CentroCusto> centroCustoRepositoryRead,
            IRepositoryBaseWrite<Objeto> objetoRepositoryBaseWrite,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead) : base(objetoRepositoryRead, objetoRepositoryWrite)
        {
            _objetoRepositoryRead = objetoRepositoryRead;
            _tipoPersonalizadoRepositoryRead = tipoPersonalizadoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _centroCustoRepositoryRead = centroCustoRepositoryRead;
            _objetoRepositoryBaseWrite = objetoRepositoryBaseWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _consultaPlacaService = ConsultaPlacaServiceFactory.Create();
        }

        #region CrudAppService
        /// <summary>
        /// Hook the base class calls to turn an incoming DTO into an entity before writing.
        /// </summary>
        protected override Objeto Morfar(ObjetoDto dto)
        {
            return ObjetoProjection.Morfar(dto);
        }

        /// <summary>
        /// Single-entity projection hook used by the base class when returning results.
        /// </summary>
        protected override ObjetoDto Projetar(Objeto objeto)
        {
            return ObjetoProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<ObjetoDto> Projetar(IEnumerable<Objeto> lista)
        {
            return ObjetoProjection.ProjectedAsCollectionDto(lista);
        }
        #endregion

        /// <summary>
        /// Prepares a DTO for an edit screen by filling in its lookup data. The work runs
        /// synchronously before the return; the Task only wraps the already-filled dto, which is
        /// the same instance that was passed in.
        /// </summary>
        public Task<ObjetoDto> PreencherDto(ObjetoDto dto)
        {
            // PersonalizadoDtoNull is a placeholder type; replacing it gives Tipos below a real
            // object to be set on.
            if (dto.Personalizado.Is<PersonalizadoDtoNull>())
                dto.Personalizado = new PersonalizadoDto();

            // Filter reads as Ativo AND (module Objetos OR module Geral), so types shared by every
            // module are offered too.
            dto.Personalizado.Tipos = TipoPersonalizadoProjection.ProjectedAsCollectionDto(_tipoPersonalizadoRepositoryRead.Find(TipoPersonalizadoSpecification.And(EntitySpecification<TipoPersonalizado>.Ativo(), TipoPersonalizadoSpecification.Or(TipoPersonalizadoSpecification.PorModulo((int)EnumAuxiliarModuloTela.Objetos), TipoPersonalizadoSpecification.PorModulo((int)EnumAuxiliarModuloTela.Geral)))));

            // An empty or unparsable reference gives a default value, which skips the person read.
            var pessoa = dto.PessoaReferencia.TryParseReferencia();
            if (!pessoa.IsDefaultOrEmpty()) dto.PessoaNome = _pessoaRepositoryRead.GetById(pessoa).Nome;

            if (!dto.PlanoContaCodigoUnico.IsNullOrEmpty())
            {
                // The same code is used twice: once to query the tree repository and once in Obter
                // on its result, before the projection.
                dto.PlanoConta = PlanoContaProjection.ProjectedAsDto(_planoContaRepositoryRead.GetByCodigoUnico(dto.PlanoContaCodigoUnico).Obter(dto.PlanoContaCodigoUnico));
            }

            if (!dto.CentroCustoCodigoUnico.IsNullOrEmpty())
            {
                dto.CentroCusto = CentroCustoProjection.ProjectedAsDto(_centroCustoRepositoryRead.GetByCodigoUnico(dto.CentroCustoCodigoUnico).Obter(dto.CentroCustoCodigoUnico));
            }

            return Task.Factory.StartNew(() => dto);

        }

        /// <summary>
        /// Blank DTO for a new record, carrying the same custom type list as an edit.
        /// </summary>
        public Task<ObjetoDto> ObterDto()
        {
            return PreencherDto(new ObjetoDto());
        }

        /// <summary>
        /// Each history method parses objetoDto.Id with ObjectId.Parse, which throws on a malformed
        /// Id, and passes the date range and company id to the repository unchanged.
        /// </summary>
        public IEnumerable<HistoricoTecnicoObjetoDto> ObterHistoricosTecnicoObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            return HistoricoTecnicoObjetoProjection.ProjectedAsCollectionDto(_objetoRepositoryRead.ObterHistoricosTecnicoObjeto(ObjectId.Parse(objetoDto.Id), dataInicial, dataFinal, idEmpresa));
        }

        public IEnumerable<HistoricoProdutoServicoObjetoDto> ObterHistoricosServicoObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            return HistoricoProdutoServicoObjetoProjection.ProjectedAsCollectionDto(_objetoRepositoryRead.ObterHistoricosServicoObjeto(ObjectId.Parse(objetoDto.Id), dataInicial, dataFinal, idEmpresa));
        }

        /// <summary>
        /// Reuses the service history projection type, fed from the product query.
        /// </summary>
        public IEnumerable<HistoricoProdutoServicoObjetoDto> ObterHistoricosProdutoObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            return HistoricoProdutoServicoObjetoProjection.ProjectedAsCollectionDto(_objetoRepositoryRead.ObterHistoricosProdutoObjeto(ObjectId.Parse(objetoDto.Id), dataInicial, dataFinal, idEmpresa));
        }

        public IEnumerable<HistoricoDavOsObjetoDto> ObterHistoricosDavOsObjeto(ObjetoDto objetoDto, DateTime dataInicial, DateTime dataFinal, string idEmpresa)
        {
            return HistoricoDavOsObjetoProjection.ProjectedAsCollectionDto(_objetoRepositoryRead.ObterHistoricosDavOsObjeto(ObjectId.Parse(objetoDto.Id), dataInicial, dataFinal, idEmpresa));
        }

        /// <summary>
        /// A null or empty pessoaReferencia selects every Objeto through TrueSpecification;
        /// otherwise only the objects of that person are selected.
        /// </summary>
        public async Task<IEnumerable<ObjetoDto>> ObterObjetosPorPessoa(string pessoaReferencia)
        {
            var specification = string.IsNullOrEmpty(pessoaReferencia) ? new TrueSpecification<Objeto>() : ObjetoSpecification.PorPessoa(pessoaReferencia);

            var objetos = await _objetoRepositoryRead.FindAsync(specification);

            if (objetos.IsEmpty()) return Enumerable.Empty<ObjetoDto>();

            // Distinct references lead to one batch GetIn read for all owners instead of one
            // person read per object.
            var referenciasPessoas = objetos.Select(x => x.PessoaReferencia).Distinct();

            var pessoas = _pessoaRepositoryRead.GetIn(x => x.Id, referenciasPessoas);

            // Materializing the list means the names set in the loop stay on the same instances
            // that are returned.
            var objetosDto = ObjetoProjection.ProjectedAsCollectionDto(objetos).ToListEmptyWhenNull();

            foreach (var objeto in objetosDto)
            {
                // Names are matched in memory against the batch; an owner missing from it leaves
                // PessoaNome as an empty string, not null.
                if (!objeto.PessoaReferencia.IsObjectIdDefaultOrEmpty())
                    objeto.PessoaNome = pessoas.FirstOrDefault(x => x.Id.Equals(objeto.PessoaReferencia.TryParseReferencia()))?.Nome ?? string.Empty;

                // Unlike the person names, plans of accounts and cost centers are read separately
                // for each object that has a code.
                if (!objeto.PlanoContaCodigoUnico.IsNullOrEmpty())
                {
                    objeto.PlanoConta = PlanoContaProjection.ProjectedAsDto(_planoContaRepositoryRead.GetByCodigoUnico(objeto.PlanoContaCodigoUnico).Obter(objeto.PlanoContaCodigoUnico));
                }

                if (!objeto.CentroCustoCodigoUnico.IsNullOrEmpty())
                {
                    objeto.CentroCusto = CentroCustoProjection.ProjectedAsDto(_centroCustoRepositoryRead.GetByCodigoUnico(objeto.CentroCustoCodigoUnico).Obter(objeto.CentroCustoCodigoUnico));
                }

            }

            return objetosDto;
        }

        /// <summary>
        /// Paged sync feed for mobile, ordered by ascending Ts. With lastTs zero or negative, only
        /// active objects are returned; with a positive lastTs, all objects whose version is
        /// greater are returned, inactive ones included. For example, lastTs = 0 uses Ativo(),
        /// while lastTs = 5 s uses All() filtered by VersaoMaiorQue.
        /// </summary>
        public async Task<ApiData<IEnumerable<ObjetoMobileDto>>> ObterMobile(short pagina, int registros, TimeSpan lastTs)
        {
            var result = new ApiData<IEnumerable<ObjetoMobileDto>>();

            try
            {
                ISpecification<Objeto> specification = EntitySpecification<Objeto>.Ativo();

                if (lastTs > TimeSpan.Zero)
                {
                    specification = ObjetoSpecification.VersaoMaiorQue(EntitySpecification<Objeto>.All(), lastTs);
                }

                // campoOrdenacao is empty, so the order comes from SortType.TsAsc alone.
                var page = await _objetoRepositoryRead.Find(specification: specification,
                                                            campoOrdenacao: string.Empty,
                                                            pagina: pagina,
                                                            registros: registros,
                                                            ordemClassificacao: SortType.TsAsc);

                result.Data = ObjetoProjection.ProjectedAsMobileCollectionDto(page.Lista);
            }
            catch (Exception e)
            {
                // Only the message is kept; Data stays unset, because the assignment above comes
                // last.
                result.Exception = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Makes one GetById call per reference, in input order, so duplicate references give
        /// duplicate entries. ToList runs the reads now rather than when the result is enumerated.
        /// </summary>
        public IEnumerable<MovimentacaoObjetoDto> ObterObjetosParaMovimentacao(IEnumerable<string> objetosReferencia)
        {
            return objetosReferencia.Select(objetoReferencia => _objetoRepositoryRead.GetById(objetoReferencia.TryParseReferencia())).Select(objeto => new MovimentacaoObjetoDto {
                Objeto = ObjetoProjection.ProjectedAsDto(objeto)
            }).ToList();
        }

        /// <summary>
        /// Active objects flagged for rental, returned without the person, plan or cost center
        /// enrichment.
        /// </summary>
        public IEnumerable<ObjetoDto> ObterObjetosAtivosLocacao()
        {
            return ObjetoProjection.ProjectedAsCollectionDto(_objetoRepositoryRead.Find(ObjetoSpecification.PorAtivo(ObjetoSpecification.PorTipoLocacao(true))));
        }

        public ObjetoDto ObterObjetoPorReferencia(string objetoReferencia)
        {
            var objetoDto = ObjetoProjection.ProjectedAsDto(_objetoRepositoryRead.GetById(objetoReferencia.TryParseReferencia()));
            // The person is read before the reference check; PessoaNome is copied only when the
            // reference is not a default or empty id.
            var pessoa = _pessoaRepositoryRead.GetById(objetoDto.PessoaReferencia.TryParseReferencia());

            if (!objetoDto.PessoaReferencia.IsObjectIdDefaultOrEmpty()) objetoDto.PessoaNome = pessoa.Nome;

            if (!objetoDto.PlanoContaCodigoUnico.IsNullOrEmpty())
            {
                objetoDto.PlanoConta = PlanoContaProjection.ProjectedAsDto(_planoContaRepositoryRead.GetByCodigoUnico(objetoDto.PlanoContaCodigoUnico).Obter(objetoDto.PlanoContaCodigoUnico));
            }

            if (!objetoDto.CentroCustoCodigoUnico.IsNullOrEmpty())
            {
                objetoDto.CentroCusto = CentroCustoProjection.ProjectedAsDto(_centroCustoRepositoryRead.GetByCodigoUnico(objetoDto.CentroCustoCodigoUnico).Obter(objetoDto.CentroCustoCodigoUnico));
            }

            return objetoDto;
        }

        /// <summary>
        /// Upsert for mobile. An empty Id adds a new object. Otherwise the stored object is looked
        /// up by Id and updated if found, or added if not. The entity that was written is returned
        /// as a mobile DTO.
        /// </summary>
        public async Task<ApiData<ObjetoMobileDto>> Salvar(ObjetoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var result = new ApiData<ObjetoMobileDto>();

            try
            {
                if (string.IsNullOrEmpty(dto.Id))
                    result.Data = ObjetoProjection.ProjectedAsMobileDto(await AdicionarMobile(dto));
                else
                {
                    var objeto = _objetoRepositoryRead.GetById(dto.Id.TryParseReferencia());

                    result.Data = HelperObject.IsNotNull(objeto)
                        ? ObjetoProjection.ProjectedAsMobileDto(await AtualizarMobile(dto))
                        : ObjetoProjection.ProjectedAsMobileDto(await AdicionarMobile(dto));
                }
            }
            catch (Exception e)
            {
                result.Exception = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Reads the configuration for the user to get the plate lookup token and queries the
        /// external plate service. Its text fields are copied with nulls turned into empty strings,
        /// and AnoFabricacao is copied as is. Any failure, including a missing configuration,
        /// returns only the message.
        /// </summary>
        public ApiData<PlacaDto> ObterDadosPlaca(string placa, IUsuarioIdentity usuarioIdentity)
        {
            var resultado = new ApiData<PlacaDto>();

            try
            {
                var configuracao = _configuracaoRepositoryRead.Get(usuarioIdentity);

                var informacoes = _consultaPlacaService.RetornarInformacaoPlaca(placa, configuracao.Geral.TokenPlacaFipe.Valor);

                resultado.Data = new PlacaDto
                {
                    AnoFabricacao = informacoes.AnoFabricacao,
                    Chassi = informacoes.Chassi.ToStringEmptyWhenNull(),
                    Cor = informacoes.Cor.ToStringEmptyWhenNull(),
                    Combustivel = informacoes.Combustivel.ToStringEmptyWhenNull(),
                    Marca = informacoes.Marca.ToStringEmptyWhenNull(),
                    Modelo = informacoes.Modelo.ToStringEmptyWhenNull(),
                    Cilindrada = informacoes.Cilindrada.ToStringEmptyWhenNull(),
                    Potencia = informacoes.Potencia.ToStringEmptyWhenNull(),
                    Motor = informacoes.Motor.ToStringEmptyWhenNull(),
                    Segmento = informacoes.Segmento.ToStringEmptyWhenNull()
                };
            }
            catch (Exception e)
            {
                resultado.Exception = e.Message;
            }

            return resultado;
        }

        #region Métodos Privados
        /// <summary>
        /// Both mobile helpers return the entity built from the DTO, not a copy read back from
        /// storage.
        /// </summary>
        private async Task<Objeto> AdicionarMobile(ObjetoDto dto)
        {
            var objeto = ObjetoProjection.Morfar(dto);

            await _objetoRepositoryBaseWrite.AddAsync(objeto);

            return objeto;
        }

        private async Task<Objeto> AtualizarMobile(ObjetoDto dto)
        {
            var atualizado = ObjetoProjection.Morfar(dto);

            // The update sends an entity built only from the DTO; it is not merged with the stored
            // record.
            await _objetoRepositoryBaseWrite.UpdateAsync(atualizado);

            return atualizado;
        }

        /// <summary>
        /// Searches active objects by the plate in upper case; a null placa throws at ToUpper. When
        /// objetoReferencia is given, that object itself is ignored, so re-saving it is not
        /// reported as a duplicate. For example, with plate ABC stored only on object A: a call for
        /// A gives false, a call for B gives true, and a call with no reference gives true.
        /// </summary>
        public bool VerificarPlacaJaCadastrada(string placa, string objetoReferencia)
        {
            var objetos = _objetoRepositoryRead.Find(ObjetoSpecification.PorPlaca(ObjetoSpecification.Ativo(), placa.ToUpper()));

            if (!objetoReferencia.IsNullOrEmpty()) return objetos.Any(x => !x.Id.Equals(objetoReferencia.TryParseReferencia()));

            return objetos.Any();
        }
        #endregion
    }
}
