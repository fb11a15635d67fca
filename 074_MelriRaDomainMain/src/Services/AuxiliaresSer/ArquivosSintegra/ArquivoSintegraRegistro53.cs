/*
 * Builds SINTEGRA type 53 records, which carry ICMS tax-substitution data, from a fiscal document
 * through an extension method on DocumentoFiscal. It writes the document-level fields once on a
 * record obtained from sintegra.Registro10. It then fills the CFOP-dependent fields for each CFOP
 * group that has a positive substitution base and passes the record to AdicionarRegistro53.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    #region Usings

    using Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using Aggregates.MovimentacoesAgg;
    using Aggregates.MovimentacoesAgg.Entradas;
    using Aggregates.MovimentacoesAgg.Itens;
    using Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
    using Aggregates.MovimentacoesAgg.PessoasHistorico;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Interfaces;
    using Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using Infrastructure.Crosscutting.Sintegra.Classes;
    using Infrastructure.Crosscutting.Sintegra.Interfaces;
    using Infrastructure.Crosscutting.Sintegra.Types;
    using System.Linq;
    using System.Runtime.CompilerServices;

    #endregion
    #pragma warning disable 1591

    public static class ArquivoSintegraRegistro53
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void GerarRegistro53(this DocumentoFiscal documentoFiscal, SintegraDefault sintegra)
        {
            // Documents whose Situacao is not Concluido produce no record.
            if (!documentoFiscal.Situacao.Is<Concluido>())
                return;

            // A document with no substitution total is skipped before any record is created.
            if (documentoFiscal.TotalSubstituicaoTributaria == decimal.Zero)
                return;

            var registro = (IRegistro53)sintegra.Registro10.CriarRegistro53();

            registro.DataDeEmissaoRecebimento = documentoFiscal.ObterDataEfetivacao();
            registro.Cnpj = documentoFiscal.Pessoa.CpfCnpj;
            registro.InscricaoEstadual = documentoFiscal.Pessoa.Ie;
            registro.UnidadeDaFederacao = documentoFiscal.Pessoa.EnderecoPrincipal.ObterSiglaUf();
            registro.Modelo = documentoFiscal.Modelo.Modelo;
            registro.Serie = documentoFiscal.Serie;
            registro.Numero = documentoFiscal.Numero;
            // A purchase invoice (NotaFiscalCompra) counts as issued by third parties; every other
            // document type counts as issued by the company itself.
            registro.Emitente = documentoFiscal.Is<NotaFiscalCompra>() ? EmitenteDoDocumentoFiscal.Terceiros : EmitenteDoDocumentoFiscal.Propia;
            registro.CodigoDaAntecipacao = CodigoDaAntecipacao.NaoInformar;
            registro.Situacao = SituacaoDaNotaFiscal.Normal;

            // Groups product items by CFOP code and keeps only groups whose summed substitution
            // base is above zero. Items whose Percentual is not IPercentualSubstituicaoTributaria
            // add nothing to that sum. For example, two CFOP 5405 items with bases 100 and 50 form
            // one group with base 150.
            var agrupamentoPorCfop = documentoFiscal.Itens.OfType<IItemDocumentoFiscalProduto>()
                .GroupBy(x => new { Cfop = x.OperacaoFiscal.Cfop.Codigo })
                .Where(x => x.Select(y => y.Percentual).OfType<IPercentualSubstituicaoTributaria>().Sum(y => y.ValorBaseCalculoSt) > decimal.Zero);
            foreach (var agrupamento in agrupamentoPorCfop)
            {
                // The same record instance receives each group's values before it is passed on.
                registro.Cfop = agrupamento.Key.Cfop;

                registro.BaseCalculoIcmsSt =
                    agrupamento.Select(x => x.Percentual).OfType<IPercentualSubstituicaoTributaria>().Sum(
                        x => x.ValorBaseCalculoSt);

                registro.IcmsRetido =
                    agrupamento.Select(x => x.Percentual).OfType<IPercentualSubstituicaoTributaria>().Sum(
                        x => x.ValorSt);

                // Other expenses are summed over every item in the group, including items without
                // a substitution percentual.
                registro.DespesasAcessorias = agrupamento.Sum(x => x.TotalOutrasDespesas);

                sintegra.Registro10.AdicionarRegistro53(registro);
            }
        }
    }

    #pragma warning restore 1591
}
