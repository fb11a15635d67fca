/*
 * Runs read-only queries for PBM transactions, scoped to one company, an inclusion-date window and
 * a PBM type. Each method builds a specification by nesting filter calls, with every call wrapping
 * the previous one. It fetches the matches through the injected repository and projects them to
 * DTOs. The two methods differ only in the filters they add and the projection they use for the
 * result.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using MelriRa.Application.Main.Dto.Financeiros.TransacoesPbm;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Pbms;
using MelriRa.Infrastructure.Crosscutting.Farmacia.Pbms;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class TransacaoPbmAppService : ITransacaoPbmAppService
    {
        private readonly IRepositoryRead<TransacaoPbm> _transacaoPbmRepositoryRead;

        public TransacaoPbmAppService(IRepositoryRead<TransacaoPbm> transacaoPbmRepositoryRead)
        {
            _transacaoPbmRepositoryRead = transacaoPbmRepositoryRead;
        }
        
        public async Task<System.Collections.Generic.IEnumerable<TransacaoPbmDto>> Pesquisar(DateTime dataInicial, DateTime dataFinal, TipoPbm tipoPbm, IUsuarioIdentity usuarioIdentity)
        {
            // Filters are composed from the inside out: company, then inclusion date between the
            // two dates, then PBM type, then transactions without a generated installment, then
            // non-cancelled ones. The company comes from the caller's identity.
            var specification =
                TransacaoPbmSpecification.NaoCancelados(TransacaoPbmSpecification.SemParcelaGerada(TransacaoPbmSpecification.PorTipoPbm(TransacaoPbmSpecification.PorDataInclusao(EntityBaseEmpresaSpecification<TransacaoPbm>.PorEmpresa(usuarioIdentity.IdEmpresa), dataInicial, dataFinal), tipoPbm)));


            var listaTransacaoPbm = await _transacaoPbmRepositoryRead.FindAsync(specification);

            // The repasse check runs in memory after the query, so transactions whose total
            // transfer value is zero or negative are dropped. For example, of values 10, 0 and -5,
            // only the 10 is kept.
            return TransacaoPbmProjection.ProjectedAsCollectionDto(listaTransacaoPbm.Where(x => x.ValorTotalRepasse > 0));
        }

        public async Task<System.Collections.Generic.IEnumerable<TransacaoPbmDto>> ObterRelatorioTransacoesPbm(DateTime dataInicial, DateTime dataFinal, TipoPbm tipoPbm, string idEmpresa)
        {
            // The report takes the company id directly and omits the installment and repasse
            // filters, so it also lists transactions that already have installments or have no
            // positive transfer value.
            var specification =
                TransacaoPbmSpecification.NaoCancelados(TransacaoPbmSpecification.PorTipoPbm(TransacaoPbmSpecification.PorDataInclusao(EntityBaseEmpresaSpecification<TransacaoPbm>.PorEmpresa(idEmpresa), dataInicial, dataFinal), tipoPbm));


            var listaTransacaoPbm = await _transacaoPbmRepositoryRead.FindAsync(specification);

            return TransacaoPbmProjection.ProjectedAsCollectionRelatorioDto(listaTransacaoPbm);
        }
    }
}
