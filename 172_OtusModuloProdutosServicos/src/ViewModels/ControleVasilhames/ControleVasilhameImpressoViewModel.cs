/*
 * Shows a printable container ticket tab for one product. The constructor binds the print command,
 * and ProjectedAsViewModel puts the given DTO into Vasilhame and resets the quantity to zero. The
 * command then builds a TicketVasilhame from those two bound values and opens it.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using DevExpress.XtraReports.UI;
using Otus.Modulo.ProdutosServicos.ViewModels.ControleVasilhames.Reports;

namespace Otus.Modulo.ProdutosServicos.ViewModels.ControleVasilhames
{
    public class ControleVasilhameImpressoViewModel : Otus.Infraestrutura.ViewModels.ViewModelBase<ProdutoServicoEmpresaDto>,
        IViewModelInformacaoAba, IViewModelBase
    {
        private readonly ProdutoServicoEmpresaDto _produtoServicoEmpresaDto;

        public ControleVasilhameImpressoViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresaDto)
            : base(produtoServicoEmpresaDto)
        {
            _produtoServicoEmpresaDto = produtoServicoEmpresaDto;
            ImprimirTicketVasilhameCommand = new DelegateCommand(ImprimirTicketVasilhame);
        }


        private void ImprimirTicketVasilhame()
        {
            // QuantidadeAAlterar holds whatever the user has bound since projection, or zero if
            // untouched. The ticket shows it as typed, and nothing is written to stock here.
            var ticketVasilhame = new TicketVasilhame(Vasilhame, QuantidadeAAlterar);

            // ShowPreviewDialog from DevExpress XtraReports opens a modal preview of the report
            // that Processar returns, so this call blocks until the preview is closed.
            ticketVasilhame.Processar().ShowPreviewDialog();
        }

        public ProdutoServicoEmpresaDto Vasilhame
        {
            get { return GetProperty(() => Vasilhame); }
            set { SetProperty(() => Vasilhame, value); }
        }

        public decimal QuantidadeAAlterar
        {
            get { return GetProperty(() => QuantidadeAAlterar); }
            set { SetProperty(() => QuantidadeAAlterar, value); }
        }

        public override void ProjectedAsViewModel()
        {
            Vasilhame = _produtoServicoEmpresaDto;

            QuantidadeAAlterar = decimal.Zero;
        }

        public ICommand AjustarQuantidadeVasilhameCommand { get; set; }

        public ICommand ImprimirTicketVasilhameCommand { get; set; }

        public override bool Valido
        {
            get { return true; }
        }

        public string Titulo
        {
            get { return "TICKET"; }
        }

        public string SubTitulo
        {
            get { return "Imprimir ticket de vasilhame"; }
        }
    }
}
