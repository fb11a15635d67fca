/*
 * Manages Grade records through the generic CRUD base while also writing to a separate LinhaColuna
 * repository. Adicionar and Atualizar first store any new LinhaColuna entries carried by the DTO,
 * and only then hand the grade to the base class. PreencherDto loads every stored LinhaColuna into
 * a DTO, and ObterDto uses it to build a fresh one. AdicionarLinhasColunas bulk-inserts entries on
 * its own, without any grade.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.Grades;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Core= MelriRa.Application.Core;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class GradeAppService : CrudAppService<Grade, GradeDto>, IGradeAppService
    {
        private readonly IRepositoryBaseWrite<LinhaColuna> _linhaColunaRepositoryWrite;
        private readonly IRepositoryRead<LinhaColuna> _linhaColunaRepositoryRead;

        public GradeAppService(IRepositoryWrite<Grade> gradeRepositoryWrite, 
            IRepositoryRead<Grade> gradeRepositoryRead,
            IRepositoryBaseWrite<LinhaColuna> linhaColunaRepositoryWrite,
            IRepositoryRead<LinhaColuna> linhaColunaRepositoryRead) : base(gradeRepositoryRead, gradeRepositoryWrite)
        {
            _linhaColunaRepositoryWrite = linhaColunaRepositoryWrite;
            _linhaColunaRepositoryRead = linhaColunaRepositoryRead;
        }

        /// <summary>
        /// The transient line-column entries are added through their own repository before the base
        /// class saves the grade.
        /// </summary>
        public override async Task<GradeDto> Adicionar(GradeDto gradeDto)
        {
            SalvarLinhasColunas(gradeDto);

            return await base.Adicionar(gradeDto);
        }

        public override async Task<GradeDto> Atualizar(GradeDto gradeDto)
        {
            SalvarLinhasColunas(gradeDto);

            return await base.Atualizar(gradeDto);
        }

        private void SalvarLinhasColunas(GradeDto gradeDto)
        {
            // Only entries whose IsTransient() returns true are added, and already-stored entries
            // are skipped. Example: a DTO with three entries, one of them transient, produces a
            // single Add call.
            foreach (var linhaColunaDto in gradeDto.LinhasColunas.Where(x=>x.IsTransient()))
            {
                _linhaColunaRepositoryWrite.Add(Core.Projections.CadastrosProjection.Grades.LinhaColunaProjection.Morfar(linhaColunaDto));
            }
        }

        public Task<GradeDto> ObterDto()
        {
            return PreencherDto(new GradeDto());
        }

        public async Task<GradeDto> PreencherDto(GradeDto dto)
        {
            // Reads every LinhaColuna through the All specification with no filter, and replaces
            // whatever LinhasColunas the DTO already held.
            IEnumerable<LinhaColuna> lista = _linhaColunaRepositoryRead.Find(EntityBaseSpecification<LinhaColuna>.All());

            dto.LinhasColunas = Core.Projections.CadastrosProjection.Grades.LinhaColunaProjection.ProjectedAsCollectionDto(lista);

            return await Task.Factory.StartNew(() => dto);
        }

        public async Task<IEnumerable<LinhaColunaDto>> AdicionarLinhasColunas(IEnumerable<LinhaColunaDto> dtos)
        {
            var lista = Core.Projections.CadastrosProjection.Grades.LinhaColunaProjection.MorfarCollection(dtos);

            foreach (var linhaColuna in lista)
            {
                // Each entity is added on its own. An exception from one Add is caught and the
                // loop moves on to the next, yet the returned DTOs are projected from the full
                // mapped list, including any entity whose Add threw.
                try
                {
                    _linhaColunaRepositoryWrite.Add(linhaColuna);
                }
                catch (Exception)
                {

                }
            }

            return await Task.Factory.StartNew(() => Core.Projections.CadastrosProjection.Grades.LinhaColunaProjection.ProjectedAsCollectionDto(lista));
        }

        protected override Grade Morfar(GradeDto dto)
        {
            return Core.Projections.CadastrosProjection.Grades.GradeProjection.Morfar(dto);
        }

        protected override GradeDto Projetar(Grade objeto)
        {
            return Core.Projections.CadastrosProjection.Grades.GradeProjection.ProjectedAsDto(objeto);
        }

        protected override System.Collections.Generic.IEnumerable<GradeDto> Projetar(System.Collections.Generic.IEnumerable<Grade> lista)
        {
            return Core.Projections.CadastrosProjection.Grades.GradeProjection.ProjectedAsCollectionDto(lista);
        }
    }
}
