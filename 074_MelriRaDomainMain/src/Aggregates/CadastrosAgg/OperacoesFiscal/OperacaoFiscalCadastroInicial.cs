/*
 * Supplies a fixed catalogue of OperacaoFiscal records, each assembled by its own
 * FluentFactory<OperacaoFiscalFactory>.Init() chain that sets a numeric code and five boolean
 * flags before Criar produces the record. Obter returns the main list and calls Obter5929 for one
 * of its entries. Obter5102 and Obter5933 are separate accessors whose records are not in that
 * list. Only these three single-record methods pass an id through SetarId; the entries built
 * inline in Obter set none.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal
{
    /// <summary>
    /// Static and without fields, so no record is kept between calls: each call runs the factory
    /// chains and Criar again.
    /// </summary>
    public static class OperacaoFiscalCadastroInicial
    {
        /// <summary>
        /// Returns 36 records in the order written. Every entry passes true to SetarCompoeTotalNota
        /// and SetarGeraComissao. MovimentaEstoque and MovimentaFinanceiro are true for all but the
        /// last two entries, 5929 from Obter5929 and 6929 built inline, where both are false.
        /// GeraCreditoPisCofins is true for twelve entries: the ten from 1102 through 3652 plus
        /// 5405 and 5656. Every other entry passes false, including 3202, which sits among the true
        /// group.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IEnumerable<OperacaoFiscal> Obter()
        {
            // The list is built eagerly, so all 36 Criar calls run before Obter returns, and it
            // keeps the sequence exactly as written, which is not ascending by code: 3652 precedes
            // 3202, 1926 follows them, and 5929 comes after 7654. No code appears twice. 5102 and
            // 5933 are not in this list. 6929 near the end copies the flags of Obter5929 but sets
            // no id.
            return new List<OperacaoFiscal>
            {
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(1102)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(true)
                    .SetarGeraComissao(true)
                    .Criar(),

                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(1202)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(true)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(1403)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(true)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(1652)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(true)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(2102)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(true)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(2202)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(true)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(2403)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(true)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(2652)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(true)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(3102)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(true)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(3652)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(true)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(3202)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(1926)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(5101)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(5202)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(5401)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(5403)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(5405)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(true)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(5655)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(5656)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(true)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(5926)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(5949)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),

                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(6101)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),

                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(6102)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(6202)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                 FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(6401)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                 FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(6403)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                  FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(6404)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                  FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(6655)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                  FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(6656)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                  FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(6933)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                  FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(6949)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                   FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(7102)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                   FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(7202)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
                   FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(7654)
                    .SetarMovimentaEstoque(true)
                    .SetarMovimentaFinanceiro(true)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),

                   Obter5929(),
                   FluentFactory<OperacaoFiscalFactory>.Init()
                    .SetarCodigoCFOP(6929)
                    .SetarMovimentaEstoque(false)
                    .SetarMovimentaFinanceiro(false)
                    .SetarCompoeTotalNota(true)
                    .SetarGeraCreditoPisCofins(false)
                    .SetarGeraComissao(true)
                    .Criar(),
            };
        }

        /// <summary>
        /// Builds the 5929 record. It passes the same id string to SetarId on every call, and
        /// because Obter includes this record, it is the one entry in that list with an id set.
        /// MovimentaEstoque and MovimentaFinanceiro are false here, while CompoeTotalNota and
        /// GeraComissao stay true and GeraCreditoPisCofins is false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OperacaoFiscal Obter5929()
        {
            // SetarId comes first in this chain, and Criar closes it and yields the OperacaoFiscal
            // returned here. The inline chains in Obter never call SetarId.
            return FluentFactory<OperacaoFiscalFactory>.Init()
               .SetarId("59480209c1546a1778d730ee")
               .SetarCodigoCFOP(5929)
               .SetarMovimentaEstoque(false)
               .SetarMovimentaFinanceiro(false)
               .SetarCompoeTotalNota(true)
               .SetarGeraCreditoPisCofins(false)
               .SetarGeraComissao(true)
               .Criar();
        }

        /// <summary>
        /// Builds the 5102 record with its own fixed id string and passes true for all five flags,
        /// the same pattern as the first ten entries of Obter. It is not part of Obter's list, so a
        /// caller that takes only Obter's records never receives it and must call this method
        /// directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OperacaoFiscal Obter5102()
        {
            // Like Obter5929, every call passes the same id string, so records created by separate
            // calls carry the same id value.
            return FluentFactory<OperacaoFiscalFactory>.Init()
               .SetarId("592d6788c1546a28146a1135")
               .SetarCodigoCFOP(5102)
               .SetarMovimentaEstoque(true)
               .SetarMovimentaFinanceiro(true)
               .SetarCompoeTotalNota(true)
               .SetarGeraCreditoPisCofins(true)
               .SetarGeraComissao(true)
               .Criar();
        }

        /// <summary>
        /// Builds the 5933 record with a fixed id string. MovimentaEstoque, MovimentaFinanceiro,
        /// CompoeTotalNota and GeraComissao are true and GeraCreditoPisCofins is false, the same
        /// pattern as entries such as 5101 in Obter. Like Obter5102, it stands outside Obter's list
        /// and must be requested directly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static OperacaoFiscal Obter5933()
        {
            // Apart from the code and the id string, this chain differs from Obter5102 only in
            // passing false to SetarGeraCreditoPisCofins.
            return FluentFactory<OperacaoFiscalFactory>.Init()
               .SetarId("592d6788c1546a28146a1136")
               .SetarCodigoCFOP(5933)
               .SetarMovimentaEstoque(true)
               .SetarMovimentaFinanceiro(true)
               .SetarCompoeTotalNota(true)
               .SetarGeraCreditoPisCofins(false)
               .SetarGeraComissao(true)
               .Criar();
        }
    }
}
