/*
 * Serves a mobile client with read-only listings (users, clients, municipalities, price tables,
 * subgroups, one company product, sellers and departments), each returned inside a ResultadoDto.
 * Each listing method queries one injected read repository with a specification, projects the
 * entities into mobile DTOs and fills Pagina, Tamanho, ResultadoOk and Lista. Paged methods
 * receive page and size as strings and convert them before querying. Failures are caught, logged
 * and reported through ResultadoOk = false plus the exception message instead of being rethrown.
 * VerificarSistema is a separate edition guard, and no listing method here calls it.
 */
using MelriRa.Application.Core.Contracts.MobileDevices;
using MelriRa.Application.Core.Projections.CadastrosProjection.Mobile;
using MelriRa.Application.Main.CadastrosModulo.Services;
using MelriRa.Application.Main.Dto;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Logging;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Logging;
using MelriRa.Infrastructure.Crosscutting.ValueObject;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grupos;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.MobileDevices.Services
{
    /// <summary>
    /// Keeps only constructor-assigned, readonly dependencies, so calls do not share mutable state
    /// and each request builds its own ResultadoDto.
    /// </summary>
    public class MobileAppService : BaseAppService, IMobileAppService
    {
        protected readonly IUsuarioRepositoryRead UsuarioRepositoryRead;
        protected readonly IProdutoServicoEmpresaRepositoryRead ProdutoServicoEmpresaRepositoryRead;
        protected readonly IPessoaRepositoryRead PessoaRepositoryRead;
        protected readonly ITabelaPrecoRepositoryRead TabelaPrecoRepositoryRead;
        private readonly IParcelaRepositoryRead<Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly Infrastructure.Data.Core.Interfaces.IRepositoryRead<SubGrupo> _subGrupoRepositoryRead;
        /// <summary>
        /// The running edition; VerificarSistema checks it and ObterUsuarios passes it to the user
        /// projection.
        /// </summary>
        private readonly Sistema _sistema;
        private readonly Infrastructure.Data.Core.Interfaces.IRepositoryRead<Departamento> _departamentoRepositoryRead;

        /// <summary>
        /// Dependencies are stored without validation; a null repository shows up only when a
        /// method uses it, and inside a listing method that becomes a failed result through its
        /// catch block.
        /// </summary>
        public MobileAppService(Sistema sistema, IPessoaRepositoryRead pessoaRepositoryRead, IUsuarioRepositoryRead usuarioRepositoryRead,
                ITabelaPrecoRepositoryRead tabelaPrecoRepositoryRead, Infrastructure.Data.Core.Interfaces.IRepositoryRead<SubGrupo> subGrupoRepositoryRead,
                IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IParcelaRepositoryRead<Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
                Infrastructure.Data.Core.Interfaces.IRepositoryRead<Departamento> departamentoRepositoryRead)
        {
            _sistema = sistema;
            _subGrupoRepositoryRead = subGrupoRepositoryRead;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            PessoaRepositoryRead = pessoaRepositoryRead;
            UsuarioRepositoryRead = usuarioRepositoryRead;
            TabelaPrecoRepositoryRead = tabelaPrecoRepositoryRead;
            ProdutoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _departamentoRepositoryRead = departamentoRepositoryRead;
        }

        /// <summary>
        /// Any other edition returns normally; callers that need this guard must call it
        /// themselves.
        /// </summary>
        public void VerificarSistema()
        {
            // Rejects the Comercial and ZenriZoMEI editions by throwing; the message includes the
            // edition's Descricao.
            if (_sistema.Is<Comercial>() || _sistema.Is<ZenriZoMEI>())
                throw new Exception(string.Format("O {0} não oferece suporte a este recurso.", _sistema.Descricao));
        }

        /// <summary>
        /// Reads a static value from InformacoesSistema and, unlike the listing methods, has no
        /// try/catch around it.
        /// </summary>
        public int ObterCodigoRelease()
        {
            return InformacoesSistema.CodigoRelease;
        }

        public async System.Threading.Tasks.Task<ResultadoDto> ObterUsuarios(string pagina, string tamanho)
        {
            var resultado = new ResultadoDto();

            try
            {
                // Convert.ToInt16 throws FormatException for non-numeric text and
                // OverflowException above 32767, and both are caught below; a null string converts
                // to 0.
                var page = await UsuarioRepositoryRead.Find(UsuarioSpecifications.AtivoExcetoUsuarioSuporteERevendaEPedirMenu(), paginaInt16: Convert.ToInt16(pagina), tamanhoInt32: Convert.ToInt32(tamanho));      
                
                resultado.Pagina = Convert.ToInt16(pagina);
                // Counts the entities in the page before projection and before the Id filter, so
                // Tamanho can be larger than Lista when projected users have an empty Id.
                resultado.Tamanho = page.Lista.Count();
                resultado.ResultadoOk = true;
                // Projected users whose Id is null or empty are dropped from the list.
                resultado.Lista = UsuarioMobileProjection.ProjectAsCollectionMobileDto(page.Lista, _sistema).Where(x => !string.IsNullOrEmpty(x.Id)).ToList();
            }
            catch (Exception ex)
            {
                // Every catch block in this class installs a TraceSourceLogFactory as the current
                // factory before creating the log, so logging does not depend on earlier setup.
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError(String.Format("/ObterUsuarios/{0}/{1}", pagina, tamanho), ex);


                // Only the message is kept; any fields already assigned before the failure, such
                // as Pagina here, keep their values.
                resultado.ResultadoOk = false;
                resultado.Exception = ex.Message;
            }

            return resultado;
        }

        public async System.Threading.Tasks.Task<ResultadoDto> ObterClientes(string versao, string pagina, string tamanho)
        {
            var result = new ResultadoDto();
            try
            {
                // Clients are filtered by VersaoMaior against versao converted with ToTimeSpan,
                // then paged with the converted page and size.
                var page = await PessoaRepositoryRead.Find(PessoaSpecifications.VersaoMaior(
                        PessoaSpecifications.Clientes(EntitySpecification<Pessoa>.All()), versao.ToTimeSpan()), paginaInt16: Convert.ToInt16(pagina), tamanhoInt32: Convert.ToInt32(tamanho));

                var clientes = page.Lista.ProjectedAsClienteMobileCollectionDto().ToListEmptyWhenNull();

                // Collects the distinct parsed references of this page's clients so overdue
                // installments can be fetched in one query rather than one per client.
                var clientesIds = clientes.Select(x => x.Id.TryParseReferencia()).Distinct();
                // This lookup is synchronous and not paged, so it returns every active overdue
                // installment belonging to the listed clients.
                var parcelasAtrasadas = _parcelaRecebimentoRepositoryRead.Find(ParcelaRecebimentoSpecifications.PorPessoas(ParcelaRecebimentoSpecifications.PorSituacaoAtrasada(EntitySpecification<Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos.ParcelaRecebimento>.Ativo()), clientesIds)).ToListEmptyWhenNull();

                foreach (var cliente in clientes)
                {
                    // Sums Valor of the installments whose PessoaReferencia string equals the
                    // client's IdServidor; with none matching the sum is 0, and two matches of 100
                    // and 50.5 give 150.5. The whole list is scanned once per client.
                    cliente.ValorAtraso = parcelasAtrasadas
                        .ToListEmptyWhenNull()
                        .Where(x => x.PessoaReferencia.ToStringEmptyWhenDefault().Equals(cliente.IdServidor)).Sum(x => x.Valor);
                }

                result.Lista = clientes;
                result.Pagina = Convert.ToInt16(pagina);
                // Here Tamanho is the projected count, which equals the page size because no
                // filter follows the projection.
                result.Tamanho = clientes.Count;
                result.ResultadoOk = true;

                return result;
            }
            catch (Exception e)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError(String.Format("/ObterClientes/{0}/{1}", pagina, tamanho), e);

                result.ResultadoOk = false;
                result.Exception = e.Message;

                return result;
            }
        }

        public ResultadoDto ObterMunicipios()
        {
            var result = new ResultadoDto();

            try
            {
                // Loads every municipality without paging, so Pagina is fixed at 1 and Tamanho is
                // the full count.
                IReadOnlyCollection<Municipio> municipios = ValueObjectService<Municipio, MunicipioValueObjectRepository>.ObterTodos();

                result.Pagina = 1;
                result.Tamanho = municipios.Count;
                result.ResultadoOk = true;
                result.Lista = MinicipioMobileProjection.ProjectedAsMobileCollectionDto(municipios).ToList();

                return result;
            }
            catch (Exception e)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError(String.Format("/ObterMunicipios"), e);

                result.ResultadoOk = false;
                result.Exception = e.Message;

                return result;
            }
        }

        public async System.Threading.Tasks.Task<ResultadoDto> ObterTabelasPreco(string pagina, string tamanho)
        {
            var resultado = new ResultadoDto();

            try
            {
                var page = await TabelaPrecoRepositoryRead.Find(EntitySpecification<TabelaPreco>.Ativo(), paginaInt16: Convert.ToInt16(pagina), tamanhoInt32: Convert.ToInt32(tamanho));

                // Pagina is always 1 here regardless of the requested page, unlike ObterUsuarios,
                // ObterClientes and ObterVendedores, which echo the requested page.
                resultado.Pagina = 1;
                resultado.Tamanho = page.Lista.Count();
                resultado.ResultadoOk = true;
                resultado.Lista = TabelaPrecoMobileProjection.ProjectedAsCollectionMobileDto(page.Lista).ToList();

                return resultado;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError(String.Format("/ObterTabelasPreco/{0}/{1}", pagina, tamanho), ex);

                resultado.ResultadoOk = false;
                resultado.Exception = ex.Message;

                return resultado;
            }
        }

        public async System.Threading.Tasks.Task<ResultadoDto> ObterSubGrupos(string pagina, string tamanho)
        {
            var resultado = new ResultadoDto();

            try
            {
                // Uses All() rather than Ativo(), so subgroups are returned without the active
                // filter applied to price tables and departments.
                var page = await _subGrupoRepositoryRead.Find(EntitySpecification<SubGrupo>.All(), paginaInt16: Convert.ToInt16(pagina), tamanhoInt32: Convert.ToInt32(tamanho));

                // As in ObterTabelasPreco, Pagina is reported as 1 whatever page was asked for.
                resultado.Pagina = 1;
                resultado.Tamanho = page.Lista.Count();
                resultado.ResultadoOk = true;
                resultado.Lista = SubGrupoMobileProjection.ProjectedAsCollectionMobileDto(page.Lista).ToList();

                return resultado;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError(String.Format("/ObterSubGrupos/{0}/{1}", pagina, tamanho), ex);

                resultado.ResultadoOk = false;
                resultado.Exception = ex.Message;

                return resultado;
            }
        }

        public ResultadoDto ObterProdutoEmpresa(string produtoEmpresaReferencia, string empresaReferencia)
        {
            var resultado = new ResultadoDto();

            try
            {
                // ObjectId.Parse throws FormatException for a malformed id, which the catch turns
                // into a failed result; the lookup is scoped by empresaReferencia.
                var produtoEmpresa = ProdutoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(produtoEmpresaReferencia),empresaReferencia);

                resultado.Pagina = 1;
                resultado.Tamanho = 1;
                resultado.ResultadoOk = true;
                // Always a one-element list, matching the fixed Tamanho of 1.
                resultado.Lista = new List<ProdutoEmpresaMobileDto>()
                {
                    ProdutoEmpresaMobileProjection.ProjectedAsMobileDto(produtoEmpresa, true)
                };

                return resultado;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError(String.Format("/ObterProdutoEmpresa/{0}/{1}", produtoEmpresaReferencia, empresaReferencia), ex);

                resultado.ResultadoOk = false;
                resultado.Exception = ex.Message;

                return resultado;
            }
        }

        public async System.Threading.Tasks.Task<ResultadoDto> ObterVendedores(string pagina, string tamanho)
        {
            var resultadoDto = new ResultadoDto();
            try
            {
                // Sellers are not filtered by version, so each call returns the requested page of
                // all sellers matched by the specification.
                var page = await PessoaRepositoryRead.Find(PessoaSpecifications.Vendedores(), paginaInt16: Convert.ToInt16(pagina), tamanhoInt32: Convert.ToInt32(tamanho));

                resultadoDto.Pagina = Convert.ToInt16(pagina);
                resultadoDto.Tamanho = page.Lista.Count();
                resultadoDto.ResultadoOk = true;
                resultadoDto.Lista = page.Lista.ProjectedAsMobileCollectionDto().ToList();

                return resultadoDto;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError(String.Format("/ObterVendedores/{0}/{1}", pagina, tamanho), ex);

                resultadoDto.ResultadoOk = false;
                resultadoDto.Exception = ex.Message;

                return resultadoDto;
            }
        }

        public ResultadoDto ObterDepartamentos()
        {
            var resultado = new ResultadoDto();
            try
            {
                // Not paged and not awaited; all active departments are returned in one result.
                var departamentos = _departamentoRepositoryRead.Find(EntitySpecification<Departamento>.Ativo());

                resultado.Lista = DepartamentoProjection.ProjectedAsCollectionMobileDto(departamentos);
                resultado.Pagina = 1;
                // Tamanho counts the departments returned by the repository, not the projected
                // DTOs.
                resultado.Tamanho = departamentos.Count();
                resultado.ResultadoOk = true;

                return resultado;
            }
            catch (Exception ex)
            {
                LoggerFactory.SetCurrent(new TraceSourceLogFactory());
                LoggerFactory.CreateLog().LogError(String.Format("/ObterDepartamentos"), ex);

                // Same error contract as the other listing methods, only with the two assignments
                // in the opposite order.
                resultado.Exception = ex.Message;
                resultado.ResultadoOk = false;

                return resultado;
            }
        }
    }
}
