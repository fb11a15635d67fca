/*
 * Writes the Sintegra record 54 lines of a concluded fiscal document into the Registro10 of the
 * given Sintegra object. A single record object is created once, filled, added, then refilled and
 * added again for every line. Product items are grouped by CFOP code. Each group gets its item
 * lines first, then summary lines numbered 991, 992, 993 and 999. A summary line is added only
 * when its summed value is not zero.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
    public static class ArquivoSintegraRegistro54
    {
        public static void GerarRegistro54(this DocumentoFiscal documentoFiscal, SintegraDefault sintegra, bool zerarValoresIcmsEntradas,
            bool escriturarFcpNoRegistro54, bool escriturarPisCofinsNoRegistro54)
        {
            // Documents in any other situation add nothing and create no record.
            if (!documentoFiscal.Situacao.Is<Concluido>())
                return;

            // This object is reused for every line below, so the model, number, series and CNPJ
            // set next hold for all of them. Each line only overwrites the fields it needs before
            // being added.
            var registro54 = sintegra.Registro10.CriarRegistro54();

            registro54.Modelo = documentoFiscal.Modelo.Modelo;
            registro54.Numero = documentoFiscal.Numero;
            registro54.Serie = documentoFiscal.Serie;
            registro54.Cnpj = documentoFiscal.Pessoa.CpfCnpj;

            var escriturarPisCofinsNoRegistro54Campo = escriturarPisCofinsNoRegistro54;
            var escriturarFcpNoRegistro54Campo = escriturarFcpNoRegistro54;

            // OfType drops items that are not products, and each CFOP code becomes one group. The
            // Cfop field is set once per group and is kept by that group's item and summary lines.
            foreach (var itens in documentoFiscal.Itens.OfType<IItemDocumentoFiscalProduto>().GroupBy(x => x.OperacaoFiscal.Cfop.Codigo))
            {
                registro54.Cfop = itens.Key;

                // Item lines leave out items that do not compose the note total and items with
                // CFOP codes 5929 and 6929. ICMS values are zeroed only when the flag is set and
                // every item in the group is an entry item, so a group that mixes entries with
                // other items keeps its ICMS values.
                registro54.GerarArquivoSintegraRegistro54(
                    itens.Where(i => i.CompoeTotalNota && i.OperacaoFiscal.Cfop.Codigo != 5929 && i.OperacaoFiscal.Cfop.Codigo != 6929),
                    sintegra,
                    zerarValoresIcmsEntradas && itens.All(x => x is IItemEntradaProduto));

                // Summary lines sum over the whole group, including the items left out of the item
                // lines.
                registro54.GerarArquivoSintegraRegistro54<Registro991>(itens, sintegra, i => i.Frete);
                registro54.GerarArquivoSintegraRegistro54<Registro992>(itens, sintegra, i => i.Seguro);
                registro54.GerarArquivoSintegraRegistro54<Registro993>(itens, sintegra, i =>
                {
                    if (!escriturarPisCofinsNoRegistro54Campo)
                        return 0;

                    var pis = i.PIS.To<IValor>()?.Valor ?? 0;
                    var cofins = i.COFINS.To<IValor>()?.Valor ?? 0;
                    return pis + cofins;
                });
                // Other expenses are always included. With FCP on, an item with 10 of other
                // expenses, 1.5 of FCP and 0.5 of FCP ST adds 12.
                registro54.GerarArquivoSintegraRegistro54<Registro999>(itens, sintegra, i =>
                {
                    if (!escriturarFcpNoRegistro54Campo)
                        return i.TotalOutrasDespesas;

                    var fcp = i.Percentual.To<IPercentualTributado>()?.ValorFundoCombatePobrezaInterno ?? 0;
                    var fcpSt = i.Percentual.To<IPercentualSubstituicaoTributaria>()?.ValorFundoCombatePobrezaStInterno ?? 0;
                    return i.TotalOutrasDespesas + fcp + fcpSt;
                });
            }
        }

        /// <summary>
        /// Lets the generic method read a line number from new T() without taking the number as an
        /// argument.
        /// </summary>
        private interface IRegistro99
        {
            int Numero { get; }
        }

        private struct Registro991 : IRegistro99
        {
            public int Numero => 991;
        }

        private struct Registro992 : IRegistro99
        {
            public int Numero => 992;
        }

        private struct Registro993 : IRegistro99
        {
            public int Numero => 993;
        }

        private struct Registro999 : IRegistro99
        {
            public int Numero => 999;
        }

        /// <summary>
        /// Sums the selector over the items and writes that total as a summary line. It zeroes
        /// quantity, values, bases, IPI and rate, and puts the total in the
        /// discount/accessory-expense field. Cst and product code are not set here, so they keep
        /// whatever the record last held.
        /// </summary>
        private static void GerarArquivoSintegraRegistro54<T>(this object registro54, System.Collections.Generic.IEnumerable<IItemDocumentoFiscalProduto> itens, object sintegra, Func<IItemDocumentoFiscalProduto, decimal> somarValor) where T : IRegistro99, new()
        {
            var valor = itens.Sum(somarValor);

            // Only an exact zero is skipped, so a negative total still produces a line.
            if (valor == 0)
                return;

            ((IRegistro54)registro54).NumeroDoItem = new T().Numero;
            ((IRegistro54)registro54).Quantidade = 0;
            ((IRegistro54)registro54).ValorDoProduto = 0;
            ((IRegistro54)registro54).BaseCalculoIcms = 0;
            ((IRegistro54)registro54).BaseCalculoIcmsSt = 0;
            ((IRegistro54)registro54).ValorIpi = 0;
            ((IRegistro54)registro54).AliquotaIcms = 0;
            ((IRegistro54)registro54).ValorDoDescontoDespesaAcessoria = valor;
            ((SintegraDefault)sintegra).Registro10.AdicionarRegistro54(((IRegistro54)registro54));
        }

        /// <summary>
        /// For each item, fills the shared record from the item and adds it, then registers the
        /// item's product reference.
        /// </summary>
        private static void GerarArquivoSintegraRegistro54(this object registro54, System.Collections.Generic.IEnumerable<IItemDocumentoFiscalProduto> itens, object sintegra, bool zerarValoresIcmsEntradas)
        {
            // An empty sequence adds no item lines, but the group's summary lines can still be
            // written.
            foreach (var item in itens)
            {
                ((IRegistro54)registro54).Cst = TributacaoArquivoFiscal.CodigoCstIcms(item.Percentual);
                ((IRegistro54)registro54).NumeroDoItem = item.Numero;
                ((IRegistro54)registro54).CodigoDoProdutoOuServico = item.Produto.CodigoInterno;
                ((IRegistro54)registro54).Quantidade = item.Quantidade;
                ((IRegistro54)registro54).ValorDoProduto = item.TotalBruto;
                ((IRegistro54)registro54).ValorDoDescontoDespesaAcessoria = item.TotalDesconto;

                ((IRegistro54)registro54).BaseCalculoIcms = !zerarValoresIcmsEntradas ? item.Percentual.To<IPercentualTributado>()?.ValorBaseCalculo ?? 0 : 0;

                ((IRegistro54)registro54).BaseCalculoIcmsSt =
                    !zerarValoresIcmsEntradas ? item.Percentual.To<IPercentualSubstituicaoTributaria>()?.ValorBaseCalculoSt ?? 0 : 0;

                ((IRegistro54)registro54).ValorIpi = item.IPI.To<IValor>()?.Valor ?? 0;

                ((IRegistro54)registro54).AliquotaIcms = !zerarValoresIcmsEntradas ? item.Percentual.To<IPercentualTributado>()?.PercentualIcms ?? 0 : 0;

                ((SintegraDefault)sintegra).Registro10.AdicionarRegistro54(((IRegistro54)registro54));
                ((SintegraDefault)sintegra).Registro10.AdicionarProdutoServicoEmpresaReferencia(item.ProdutoServicoEmpresaReferencia.ToString());
            }
        }
    }
}
