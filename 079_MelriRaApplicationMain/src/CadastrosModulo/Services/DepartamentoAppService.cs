/*
 * Application service for Departamento, wired into the generic CRUD and activate/deactivate base
 * with the same read and write repositories. The overrides map between Departamento and
 * DepartamentoDto through DepartamentoProjection. Two mobile reads query the read repository
 * directly and return DepartamentoMobileDto lists inside ApiData. Errors are reported through
 * ApiData and are not thrown.
 */
using System;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Departamento;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Departamentos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class DepartamentoAppService : CrudAtivarDesativarAppService<Departamento, DepartamentoDto>,
                                          IDepartamentoAppService
    {
        /// <summary>
        /// Kept alongside the base class's copy so the mobile methods can call Find directly.
        /// </summary>
        private readonly IRepositoryRead<Departamento> _departamentoRepositoryRead;

        public DepartamentoAppService(IRepositoryRead<Departamento> departamentoRepositoryRead, 
                                      IRepositoryWrite<Departamento> departamentoRepositoryWrite)
            : base(departamentoRepositoryRead, departamentoRepositoryWrite)
        {
            _departamentoRepositoryRead = departamentoRepositoryRead;
        }

        protected override Departamento Morfar(DepartamentoDto dto)
        {
            return DepartamentoProjection.Morfar(dto);
        }

        protected override DepartamentoDto Projetar(Departamento objeto)
        {
            return DepartamentoProjection.ProjectedAsDto(objeto);
        }

        protected override System.Collections.Generic.IEnumerable<DepartamentoDto> Projetar(
                                                                                System.Collections.Generic.IEnumerable
                                                                                        <Departamento> lista)
        {
            return DepartamentoProjection.ProjectedAsCollectionDto(lista);
        }


        /// <summary>
        /// Paging arrives as strings and is converted with Convert.ToInt16. For example, "abc"
        /// throws FormatException and "40000" throws OverflowException, and both end in the catch
        /// below.
        /// </summary>
        public async Task<ApiData<System.Collections.Generic.IEnumerable<DepartamentoMobileDto>>> Obter(string pagina,
                                                                                                         string tamanho,
                                                                                                         IUsuarioIdentity
                                                                                                             usuarioIdentity)
        {
            var result = new ApiData<System.Collections.Generic.IEnumerable<DepartamentoMobileDto>>();

            try
            {
                // Uses the plain active filter and not the company-scoped one, so this query does
                // not use usuarioIdentity.
                var query = EntitySpecification<Departamento>.Ativo();
                
                // An empty search term is passed, so only the specification and paging restrict
                // the results.
                var paginaQuery = await
                    _departamentoRepositoryRead.Find(query, string.Empty, System.Convert.ToInt16(pagina),
                        System.Convert.ToInt16(tamanho));

                var lista = DepartamentoProjection.ProjectedAsCollectionMobileDto(paginaQuery.Lista);
                
                result.Data = lista;

            }
            catch (Exception e)
            {
                // Only the message is kept and Data stays unset, so callers must check Exception
                // and not assume Data is filled.
                result.Exception = e.Message;
            }

            return result;
        }

        /// <summary>
        /// Incremental sync read: a zero lastTs means a full read of active departments, and any
        /// other value asks only for records whose version is newer than lastTs.
        /// </summary>
        public async Task<ApiData<System.Collections.Generic.IEnumerable<DepartamentoMobileDto>>> ObterMobile(
            short pagina,
            int registros, TimeSpan lastTs)
        {
            var result = new ApiData<System.Collections.Generic.IEnumerable<DepartamentoMobileDto>>();

            try
            {
                //Só exibir o que está ativado
                var query = EntitySpecification<Departamento>.Ativo();


                if (lastTs != TimeSpan.Zero)
                {
                    // This assignment replaces the active filter and does not combine with it, so
                    // a sync with lastTs returns newer records whatever their active state.
                    query = EntitySpecification<Departamento>.VersaoMaiorQue(lastTs);
                }

                // registros is an int, unlike the short used by Obter, and is passed to Find
                // together with the page number.
                var paginaQuery = await
                    _departamentoRepositoryRead.Find(query, string.Empty, pagina, registros);

                var lista = DepartamentoProjection.ProjectedAsCollectionMobileDto(paginaQuery.Lista);

                result.Data = lista;

            }
            catch (Exception e)
            {
                result.Exception = e.Message;
            }

            return result;
        }
    }
}
