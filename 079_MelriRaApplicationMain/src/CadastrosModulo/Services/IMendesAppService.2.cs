/*
 * Deletes saneamento-grade records whose tax configuration is not reported as in use, along with
 * the configuration each one points to, and looks up a single grade by the reference of its
 * configuration. The cleanup reads the full grade list once and makes one pass per grade subtype:
 * state, federal, IBS/CBS and IS. While deleting federal configurations it collects their IPI and
 * PIS/COFINS references, and only afterwards checks those against the references still in use. The
 * four lookup methods each build a field-equality specification, cast the single match to the
 * expected subtype and project it, returning a null-object DTO when nothing fits.
 */
using System;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.SaneamentoGrades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Projections.CadastrosProjection.IMendes.SaneamentoGrades;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class IMendesAppService : IIMendesAppService
    {
        /// <summary>
        /// Returns a text summary of how many tax configurations were deleted per kind. Deleted
        /// grade records are not counted, because each counter only grows when the linked
        /// configuration was actually found and removed.
        /// </summary>
        public string LimparTributacoesOrfasSaneamentoGradeIMendes()
        {
            // Loaded once into a HashSet before any delete, so every loop below checks against the
            // same snapshot with constant-time lookups.
            var referenciasEmUso = new HashSet<ObjectId>(_produtoServicoEmpresaRepositoryRead.ObterReferenciasTributacoesEmUso());
            // Loads grades of every subtype in one query; a null result becomes an empty list, so
            // all loops then run zero times and the summary reports zeros.
            var grades = _tributacaoIMendesSaneamentoGradeRepositoryRead
                .Find(EntityBaseSpecification<TributacaoIMendesSaneamentoGradeBase>.All())
                .ToListEmptyWhenNull();

            // A set, so an IPI or PIS/COFINS reference shared by several deleted federal
            // configurations is checked and deleted only once.
            var referenciasIpiPisCofinsParaVerificar = new HashSet<ObjectId>();

            int estadualRemovidas = 0;
            int federalRemovidas = 0;
            int ibsCbsRemovidas = 0;
            int isRemovidas = 0;
            int ipiRemovidas = 0;
            int pisCofinsRemovidas = 0;

            // OfType picks out one subtype per loop, and a grade whose reference is in the in-use
            // set is kept untouched.
            foreach (var estadual in grades.OfType<TributacaoIMendesSaneamentoGradeEstadual>())
            {
                if (referenciasEmUso.Contains(estadual.TributacaoEstadualReferencia))
                    continue;

                // The grade is deleted before its configuration is looked up, so a grade pointing
                // to a missing configuration is still removed, just not counted.
                _tributacaoIMendesSaneamentoGradeRepositoryWrite.Delete(estadual);
                var tributacaoEstadual = _tributacaoEstadualRepositoryRead.GetById(estadual.TributacaoEstadualReferencia);
                if (!tributacaoEstadual.IsNull())
                {
                    _tributacaoEstadualRepositoryWrite.Delete(tributacaoEstadual);
                    estadualRemovidas++;
                }
            }

            foreach (var federal in grades.OfType<TributacaoIMendesSaneamentoGradeFederal>())
            {
                if (referenciasEmUso.Contains(federal.TributacaoFederalReferencia))
                    continue;

                _tributacaoIMendesSaneamentoGradeRepositoryWrite.Delete(federal);
                var tributacaoFederal = _tributacaoFederalRepositoryRead.GetById(federal.TributacaoFederalReferencia);
                if (!tributacaoFederal.IsNull())
                {
                    // Both references go into the same set, so the later loop cannot tell them
                    // apart and tries each one as IPI first, then as PIS/COFINS.
                    referenciasIpiPisCofinsParaVerificar.Add(tributacaoFederal.TributacaoIpiReferencia);
                    referenciasIpiPisCofinsParaVerificar.Add(tributacaoFederal.TributacaoPisCofinsReferencia);
                    _tributacaoFederalRepositoryWrite.Delete(tributacaoFederal);
                    federalRemovidas++;
                }
            }

            foreach (var ibsCbs in grades.OfType<TributacaoIMendesSaneamentoGradeIbsCbs>())
            {
                if (referenciasEmUso.Contains(ibsCbs.TributacaoIbsCbsReferencia))
                    continue;

                _tributacaoIMendesSaneamentoGradeRepositoryWrite.Delete(ibsCbs);
                var tributacaoIbsCbs = _tributacaoIbsCbsRepositoryRead.GetById(ibsCbs.TributacaoIbsCbsReferencia);
                if (!tributacaoIbsCbs.IsNull())
                {
                    _tributacaoIbsCbsRepositoryWrite.Delete(tributacaoIbsCbs);
                    ibsCbsRemovidas++;
                }
            }

            foreach (var impostoSeletivo in grades.OfType<TributacaoIMendesSaneamentoGradeIs>())
            {
                if (referenciasEmUso.Contains(impostoSeletivo.TributacaoIsReferencia))
                    continue;

                _tributacaoIMendesSaneamentoGradeRepositoryWrite.Delete(impostoSeletivo);
                var tributacaoIs = _tributacaoIsRepositoryRead.GetById(impostoSeletivo.TributacaoIsReferencia);
                if (!tributacaoIs.IsNull())
                {
                    _tributacaoIsRepositoryWrite.Delete(tributacaoIs);
                    isRemovidas++;
                }
            }

            // Skips the extra in-use query entirely when no federal configuration was deleted.
            if (referenciasIpiPisCofinsParaVerificar.Any())
            {
                // This in-use set is fetched only here, after the federal loop has issued its
                // deletes.
                var referenciasIpiPisCofinsEmUso = new HashSet<ObjectId>(_tributacaoFederalRepositoryRead.ObterReferenciasIpiPisCofinsEmUso());

                foreach (var referencia in referenciasIpiPisCofinsParaVerificar)
                {
                    if (referenciasIpiPisCofinsEmUso.Contains(referencia))
                        continue;

                    var ipi = _tributacaoIpiRepositoryRead.GetById(referencia);
                    // Only IPI records whose description contains IMENDES in any letter case are
                    // removed; a null description becomes empty and never matches. For example,
                    // "Ipi iMendes 5%" upper-cases to "IPI IMENDES 5%" and is deleted.
                    if (ipi.IsNotNull() && ipi.Descricao.ToStringEmptyWhenNull().ToUpperInvariant().Contains("IMENDES"))
                    {
                        _tributacaoIpiRepositoryWrite.Delete(ipi);
                        ipiRemovidas++;
                        // Once the reference matched as IPI, the PIS/COFINS lookup for it is
                        // skipped.
                        continue;
                    }

                    // Reached when the reference is not a matching IPI record, so the same id is
                    // tried as PIS/COFINS under the same description rule.
                    var pisCofins = _tributacaoPisCofinsRepositoryRead.GetById(referencia);
                    if (pisCofins.IsNotNull() && pisCofins.Descricao.ToStringEmptyWhenNull().ToUpperInvariant().Contains("IMENDES"))
                    {
                        _tributacaoPisCofinsRepositoryWrite.Delete(pisCofins);
                        pisCofinsRemovidas++;
                    }
                }
            }

            // For example, two state and one federal deletion give "Estadual=2, Federal=1,
            // IBS/CBS=0, IS=0, IPI=0, PIS/COFINS=0".
            return $"Estadual={estadualRemovidas}, Federal={federalRemovidas}, IBS/CBS={ibsCbsRemovidas}, IS={isRemovidas}, IPI={ipiRemovidas}, PIS/COFINS={pisCofinsRemovidas}";
        }

        public Task<SaneamentoGradeGrupoDto> ObterTributacaoEstadualIMendes(string tributacaoEstadualReferencia)
        {
            // The string is parsed with TryParseReferencia and matched against the stored field
            // named "TributacaoEstadualReferencia".
            var specification = EspecificacaoMongo
                .PorCampoIgual<TributacaoIMendesSaneamentoGradeBase>("TributacaoEstadualReferencia", tributacaoEstadualReferencia.TryParseReferencia());

            // The as cast yields null when the match is some other grade subtype, which then falls
            // through to the null-object result.
            var resultado = _tributacaoIMendesSaneamentoGradeRepositoryRead.FindOne(specification) as TributacaoIMendesSaneamentoGradeEstadual;
            // Nothing is awaited; the value is computed synchronously and wrapped in a completed
            // task.
            return Task.FromResult(resultado?.Grupo.ProjectedAsDto() ?? new SaneamentoGradeGrupoDtoNull());
        }

        public Task<SaneamentoGradePeriodoDto> ObterTributacaoIbsCbsIMendes(string tributacaoIbsCbsReferencia)
        {
            var specification = EspecificacaoMongo
                .PorCampoIgual<TributacaoIMendesSaneamentoGradeBase>("TributacaoIbsCbsReferencia", tributacaoIbsCbsReferencia.TryParseReferencia());

            var resultado = _tributacaoIMendesSaneamentoGradeRepositoryRead.FindOne(specification) as TributacaoIMendesSaneamentoGradeIbsCbs;
            // Picks the period in force now, with both bounds inclusive, taking the earliest start
            // if several overlap. For example, with periods January to June and July to December,
            // a call on 10 August returns the July period.
            var periodoAtual = resultado?.Grupo?.dadosRt.periodos
                .OrderBy(x => x.vigenciaInicial)
                .FirstOrDefault(x => x.vigenciaInicial <= DateTime.Now && x.vigenciaFinal >= DateTime.Now);

            // When no period covers the current time, because all are past or future, the one with
            // the earliest start is used instead.
            var periodo = periodoAtual ?? resultado?.Grupo?.dadosRt.periodos
                .OrderBy(x => x.vigenciaInicial)
                .FirstOrDefault();

            // A missing grade or an empty period list yields the null-object period DTO.
            return Task.FromResult((periodo?.ProjectedAsDto() ?? new SaneamentoGradePeriodoDtoNull()));
        }

        public Task<SaneamentoGradePeriodoDto> ObterTributacaoIsIMendes(string tributacaoIsReferencia)
        {
            var specification = EspecificacaoMongo
                .PorCampoIgual<TributacaoIMendesSaneamentoGradeBase>("TributacaoIsReferencia", tributacaoIsReferencia.TryParseReferencia());

            // Uses the same period selection as the IBS/CBS lookup, applied to the IS grade
            // subtype.
            var resultado = _tributacaoIMendesSaneamentoGradeRepositoryRead.FindOne(specification) as TributacaoIMendesSaneamentoGradeIs;
            var periodoAtual = resultado?.Grupo?.dadosRt.periodos
                .OrderBy(x => x.vigenciaInicial)
                .FirstOrDefault(x => x.vigenciaInicial <= DateTime.Now && x.vigenciaFinal >= DateTime.Now);

            var periodo = periodoAtual ?? resultado?.Grupo?.dadosRt.periodos
                .OrderBy(x => x.vigenciaInicial)
                .FirstOrDefault();

            return Task.FromResult((periodo?.ProjectedAsDto() ?? new SaneamentoGradePeriodoDtoNull()));
        }

        public Task<SaneamentoGradeGrupoDto> ObterTributacaoFederalIMendes(string tributacaoFederalReferencia)
        {
            var specification = EspecificacaoMongo
                .PorCampoIgual<TributacaoIMendesSaneamentoGradeBase>("TributacaoFederalReferencia", tributacaoFederalReferencia.TryParseReferencia());

            var resultado = _tributacaoIMendesSaneamentoGradeRepositoryRead.FindOne(specification) as TributacaoIMendesSaneamentoGradeFederal;
            // Unlike the IBS/CBS and IS lookups, the federal lookup projects the whole group
            // rather than a single period.
            var dto = resultado?.Grupo.ProjectedAsDto();
            return Task.FromResult(dto ?? new SaneamentoGradeGrupoDtoNull());
        }

    }
}
