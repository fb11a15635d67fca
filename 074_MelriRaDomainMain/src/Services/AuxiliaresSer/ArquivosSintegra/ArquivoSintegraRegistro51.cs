/*
 * Builds Sintegra record 51 entries carrying IPI totals for a fiscal document, and adds them to
 * the sintegra's Registro10. The header values come from the document and its person. The product
 * items are grouped by CFOP and IPI rate, and each group fills in the CFOP and IPI value fields.
 */
namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSintegra
{
	using System.Linq;
	using System.Runtime.CompilerServices;
	using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
	using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
	using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
	using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
	using MelriRa.Infrastructure.Crosscutting.Helper;
	using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
	using MelriRa.Infrastructure.Crosscutting.Sintegra.Classes;
	using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
	using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

	public static class ArquivoSintegraRegistro51
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static void GerarRegistro51(this DocumentoFiscal documentoFiscal, SintegraDefault sintegra)
		{
			// Documents that are not concluded, or whose IPI total is zero, leave sintegra
			// untouched.
			if (!documentoFiscal.Situacao.Is<Concluido>())
			{
				return;
			}

			if (documentoFiscal.TotalIpi == 0)
			{
				return;
			}

			// One record object is created here, and its header fields are set once. The loop then
			// overwrites only the CFOP and IPI value fields for each group.
			IRegistro51 registro51 = (IRegistro51)((IRegistro10)sintegra.Registro10).CriarRegistro51();

			registro51.Cnpj = documentoFiscal.Pessoa.CpfCnpj;
			registro51.InscricaoEstadual = documentoFiscal.Pessoa.Ie;
			registro51.ValorTotal = documentoFiscal.Total;
			registro51.DataDeEmissaoRecebimento = documentoFiscal.ObterDataEfetivacao();
			registro51.Serie = documentoFiscal.Serie;
			registro51.Numero = documentoFiscal.Numero;
			registro51.UnidadeDaFederacao = documentoFiscal.Pessoa.EnderecoPrincipal.ObterSiglaUf();
			registro51.Situacao = SituacaoDaNotaFiscal.Normal;

			// The grouping key is CFOP plus IPI rate, with a rate of 0 when the IPI is not
			// IIPITributado. Rate-0 groups are dropped. For example, two CFOP 5102 items at 10%
			// and one at 0% give a single group.
			using (var itens = documentoFiscal.Itens.OfType<IItemDocumentoFiscalProduto>()
				.GroupBy(x => new { Cfop = x.OperacaoFiscal.Cfop.Codigo, PercentualIpi = x.IPI.To<IIPITributado>() != null ? x.IPI.To<IIPITributado>().PercentualIpi : 0 })
				.ToListEmptyWhenNull()
				.Where(x => x.Key.PercentualIpi > 0)
				.GetEnumerator())
			{
				while (itens.MoveNext())
				{
					registro51.Cfop = itens.Current.Key.Cfop;
					// Only IPI objects that implement IValor are summed here and in OutrasIpi. The
					// exempt field sums the items' net totals instead of IPI values.
					registro51.ValorDoIpi = itens.Current.Where(x => x.IPI.CstIPI.IsCSTIPITributado).Select(x => x.IPI).OfType<IValor>().Sum(x => x.Valor);
					registro51.IsentaOuNaoTributadaIpi = itens.Current.Where(x => x.IPI.CstIPI.IsCSTIPINaoTributado).Sum(x => x.TotalLiquido);
					registro51.OutrasIpi = itens.Current.Where(x => x.IPI.CstIPI.IsCSTIPIOutras).Select(x => x.IPI).OfType<IValor>().Sum(x => x.Valor);

					((IRegistro10)sintegra.Registro10).AdicionarRegistro51(registro51);
				}
			}
		}
	}
}
