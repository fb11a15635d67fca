/*
 * Builds Sintegra register 50 entries on the register-10 object of a SintegraDefault. Entries come
 * either from a range of voided invoice numbers or from the product items of a fiscal document,
 * grouped by CFOP and ICMS rate. Each entry is obtained from CriarRegistro50 and only becomes part
 * of the file once it is passed to AdicionarRegistro50. For a cancelled or denied document a
 * single entry carrying only header fields is written. For other documents, values are summed per
 * group, with ICMS zeroed for purchase invoices when requested and all values blanked for CFOP
 * 5929 and 6929.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Inutilizacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    /// <summary>
    /// Registro 50
    /// NOTA FISCAL MODELO 1/1-A (CÓDIGO 01), 1-B (CÓDIGO 02,2-D (CÓDIGO 13 E 2-E (CÓDIGO 14))
    /// </summary>
    public static class ArquivoSintegraRegistro50
   {
        /// <summary>
        /// Adds one entry for every number from NumeroInicial through NumeroFinal inclusive, so 10
        /// to 12 gives three entries. No entry is added when NumeroInicial is greater than
        /// NumeroFinal. Each entry takes its date from the voiding history and is marked as
        /// own-issued and voided, with no value fields set.
        /// </summary>
        public static void GerarRegistro50(this Inutilizacao inutilizacao, SintegraDefault sintegra)
        {
            var numeroNota = inutilizacao.NumeroInicial;

            while (numeroNota <= inutilizacao.NumeroFinal)
            {
                var registro50 = (IRegistro50)sintegra.Registro10.CriarRegistro50();

                registro50.DataDeEmissaoOuRecebimento = inutilizacao.Historico.DataHora;
                registro50.Modelo = inutilizacao.Modelo.ToString();
                registro50.Serie = inutilizacao.Serie;
                registro50.Numero = numeroNota;
                registro50.Emitente = EmitenteDoDocumentoFiscal.Proprio;
                registro50.Situacao = SituacaoDaNotaFiscal.Inutilizada;

                sintegra.Registro10.AdicionarRegistro50(registro50);

                numeroNota++;
            }
        }

        /// <summary>
        /// The header fields are filled once before the loop. For each item group, the loop then
        /// overwrites the CFOP and value fields and calls AdicionarRegistro50 again.
        /// </summary>
        public static void GerarRegistro50(this DocumentoFiscal documentoFiscal,
            SintegraDefault sintegra,
            bool zerarValoresIcmsEntradas,
            bool escriturarReducaoComoIsentoNaoTributado)
        {
            #region Declaration

            bool
                estadoMG = false;

            #endregion

            #region Prepare

            var cupom = documentoFiscal;

            #endregion

            #region Work

            var estado =
                cupom.Pessoa.EnderecoPrincipal.ObterSiglaUf();

            // A missing state abbreviation counts as not MG, so the registration is left
            // untouched.
            estadoMG = estado != null && estado.Equals("MG");

            var registro50 = (IRegistro50)sintegra.Registro10.CriarRegistro50();

            registro50.Cnpj = cupom.Pessoa.CpfCnpj;

            registro50.Modelo = cupom.Modelo.Modelo;

            registro50.Serie = cupom.Serie;

            registro50.Numero = cupom.Numero;

            registro50.Emitente = cupom.Is<NotaFiscalCompra>() ? EmitenteDoDocumentoFiscal.Terceiros : EmitenteDoDocumentoFiscal.Proprio;

            registro50.Situacao = cupom.ObterSituacaoSintegra();

            registro50.DataDeEmissaoOuRecebimento = cupom.ObterDataEfetivacao();

            registro50.UnidadeDaFederacao = estado;

            // For an MG party, a registration that is present, not empty and not "ISENTO" in any
            // letter case is passed through PreencherComCaractereEsquerda with width 13 and '0'.
            // In every other case, including null or ISENTO, the value is copied unchanged.
            registro50.InscricaoEstadual = (estadoMG
                                                && cupom.Pessoa.Ie != null
                                                && !cupom.Pessoa.Ie.ToUpper().Equals("ISENTO")
                                                && !cupom.Pessoa.Ie.IsNullOrEmpty())
                                               ? cupom.Pessoa.Ie.PreencherComCaractereEsquerda(13, '0')
                                               : cupom.Pessoa.Ie;

            // Cancelled and denied documents skip the item grouping, so their entry has no CFOP,
            // rate or amounts.
            if (registro50.Situacao == SituacaoDaNotaFiscal.CanceladaAposEfetivacao
                || registro50.Situacao == SituacaoDaNotaFiscal.Denegada)
            {
                sintegra.Registro10.AdicionarRegistro50(registro50);

                return;
            }

            // The rate key is zero for a purchase invoice when zeroing is requested, and also for
            // any item whose rate is not IPercentualTributado. Base and ICMS sums include only
            // taxed rates. ValorTotal uses TotalLiquido, while the exempt figure uses Total. Under
            // the normal regime with the flag set, the exempt amount is total minus taxed base
            // minus non-taxed totals; for example, 100 total with a 60 base gives 40. Without the
            // flag it is only the non-taxed totals, and under other regimes it is zero.
            foreach (var r50 in cupom
                                .Itens
                                .OfType<IItemDocumentoFiscalProduto>()
                                .GroupBy(x => new
                                {
                                    Cfop = x.OperacaoFiscal.Cfop.Codigo,

                                    Percentual = cupom.Is<NotaFiscalCompra>()
                                                 && zerarValoresIcmsEntradas
                                        ? decimal.Zero
                                        : x
                                            .Percentual
                                            .To<IPercentualTributado>()
                                            ?.PercentualIcms
                                            ?? decimal.Zero
                                })
                                .Select(s => new
                                {
                                    s.Key.Cfop,

                                    s.Key.Percentual,

                                    ValorTotal = s.Sum(i => i.TotalLiquido),

                                    BaseCalculoIcms = s.Select(i => i.Percentual).OfType<IPercentualTributado>().Sum(i => i.ValorBaseCalculo),

                                    ValorIcms = s.Select(i => i.Percentual).OfType<IPercentualTributado>().Sum(i => i.Valor),

                                    IsentoNaoTributado = cupom.Empresa.RegimeTributario.Is<RegimeNormal>()
                                        ? escriturarReducaoComoIsentoNaoTributado
                                            ? s.Sum(i => i.Total) - s.Sum(i => i.Percentual.To<IPercentualTributado>()?.ValorBaseCalculo ?? decimal.Zero) - s.Where(i => i.Percentual.Is<IPercentualNaoTributado>()).Sum(i => i.Total)
                                            : s.Where(i => i.Percentual.Is<IPercentualNaoTributado>()).Sum(i => i.Total)
                                        : decimal.Zero
                                }))
            {
                // These two CFOPs keep their code and rate, but every amount below is forced to
                // zero.
                var cfopSemValores = r50.Cfop == 5929 || r50.Cfop == 6929;

                var zerarIcms = cupom.Is<NotaFiscalCompra>() && zerarValoresIcmsEntradas;

                registro50.Cfop = r50.Cfop;

                registro50.Aliquota = zerarIcms
                                          ? decimal.Zero
                                          : r50.Percentual;

                registro50.ValorTotal = cfopSemValores ? decimal.Zero : r50.ValorTotal;

                registro50.BaseDeCalculoDoIcms = cfopSemValores || zerarIcms ? decimal.Zero : r50.BaseCalculoIcms;

                registro50.ValorDoIcms = cfopSemValores || zerarIcms ? decimal.Zero : r50.ValorIcms;

                registro50.IsentaOuNaoTributada = cfopSemValores ? decimal.Zero : r50.IsentoNaoTributado;

                // Outras is whatever remains after the base and the exempt amount. With total 100,
                // base 60 and exempt 40 it is 0; with exempt 0 it is 40.
                registro50.Outras = cfopSemValores
                                        ? decimal.Zero
                                        : registro50.ValorTotal - registro50.BaseDeCalculoDoIcms - registro50.IsentaOuNaoTributada;

                sintegra.Registro10.AdicionarRegistro50(registro50);
            }

            #endregion
        }

        /// <summary>
        /// Situation code 4 maps to cancelled after effectuation, and codes 6 and 7 map to denied.
        /// Any other code is reported as a normal own document.
        /// </summary>
        static SituacaoDaNotaFiscal ObterSituacaoSintegra(this DocumentoFiscal documentoFiscal)
        {
            switch (documentoFiscal.Situacao.Codigo)
            {
                case 4:
                    return SituacaoDaNotaFiscal.CanceladaAposEfetivacao;

                case 6:
                case 7:
                    return SituacaoDaNotaFiscal.Denegada;

                default:
                    return SituacaoDaNotaFiscal.NormalPropria;
            }
        }
    }
}
