/*
 * Builds one Registro3020 with the ISS totals of a service invoice. The rate, the base reduction
 * and the tax value come from the first item whose ISS is ISSNormal. Net totals of exempt items go
 * to ValorIsentas, and those of retained or substitute items go to ValorOutras. The base and the
 * accounting value are taken from the invoice totals, and both codes are left null.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public partial class Registro3020Builder
    {
        public virtual IEnumerable<Registro3020> CriarRegistro3020()
        {
            // Items that don't implement IItemDocumentoFiscalServico are skipped, and this lazy
            // query is enumerated again by FirstOrDefault and by each Sum below.
            var itens = NotaFiscal.Itens.OfType<IItemDocumentoFiscalServico>();

            // Only the first ISSNormal item counts: with items at 5% and then 2%, the record shows
            // 5% and that item's ValorIss alone, not a sum.
            var item = itens.FirstOrDefault(e => e.ISS.Is<ISSNormal>());
            // With no ISSNormal item this is null, and the reduction, rate and tax value below
            // fall back to 0.
            var issNormal = item?.ISS.To<ISSNormal>();

            var registros = new List<Registro3020>();

            // For example, exempt items with net totals 100 and 50 give ValorIsentas 150, and with
            // no matching items Sum returns 0.
            registros.Add(Registro3020.Criar()
                .ComCodigoImposto(null)
                .ComPercentualReducaoBaseCalculo(issNormal != null ? issNormal.PercentualReducaoBaseCalculo : 0)
                .ComBaseCalculo(NotaFiscal.TotalBaseCalculoIss)
                .ComAliquota(issNormal != null ? issNormal.Percentual : 0)
                .ComValorImposto(issNormal != null ? issNormal.ValorIss : 0)
                .ComValorIsentas(itens
                    .Where(e => e.ISS.Is<ISSIsento>())
                    .Sum(itemDocumentoFiscalServico => itemDocumentoFiscalServico.TotalLiquido))
                .ComValorOutras(itens
                    .Where(e => (e.ISS.Is<ISSRetido>() || e.ISS.Is<ISSSubstituto>()))
                    .Sum(itemDocumentoFiscalServico => itemDocumentoFiscalServico.TotalLiquido))
                .ComValorContabil(NotaFiscal.TotalFinanceiro)
                .ComCodigoRecolhimentoImposto(null));

            // The list always holds exactly one record, even when the invoice has no service
            // items.
            return registros;
        }
    }
}
