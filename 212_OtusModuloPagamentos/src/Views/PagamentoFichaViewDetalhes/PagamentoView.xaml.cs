/*
 * Code-behind for the payment detail view. No base type is named here, so it comes from the XAML
 * root element, and the constructor only loads the layout.
 */
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using Otus.Infraestrutura.UserControls;
using Otus.Infraestrutura.Views.PredefinicaoLancamentosFinanceiros;
using Otus.Modulo.CentroCusto.Views;
using Otus.Modulo.Conta.Views;
using Otus.Modulo.PlanoConta.Views;
using Otus.Modulo.Pessoa.Views;

namespace Otus.Modulo.Pagamentos.Views.PagamentoFichaViewDetalhes
{
	/// <summary>
	/// Interação lógica para PagamentoView
	/// </summary>
	public partial class PagamentoView 
	{
		public PagamentoView()
		{
			InitializeComponent();
		}
	}
}
