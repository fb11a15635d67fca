/*
 * Builds the tab set for a Medicamento and links two of its tabs. The medicine and stock view
 * models are kept in fields so that the constructor can subscribe the stock model to the medicine
 * model's AlterouClasseTerapeuticaEvent and Dispose can undo it. The instances that get linked are
 * the same ones wrapped in tabs, so an event raised by the medicine tab reaches the stock tab.
 */
using System;
using Otus.Modulo.ProdutosServicos.ViewModels.Estoques;
using Otus.Modulo.ProdutosServicos.ViewModels.Medicamentos;
using Otus.Modulo.ProdutosServicos.ViewModels.Precos;
using Otus.Modulo.ProdutosServicos.ViewModels.Produtos;
using Otus.Modulo.ProdutosServicos.ViewModels.ReformasTributaria;
using Otus.Modulo.ProdutosServicos.ViewModels.Tributacoes;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Model.ClassesTerapeuticas;
using MelriRa.Infrastructure.Crosscutting.Service.CEST;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.ProdutosServicos.ViewModels.TiposCadastro
{
    public class Medicamento : TipoProduto
    {
        private readonly MedicamentoViewModel _medicamentoViewModel;
        private readonly EstoqueMedicamentoViewModel _estoqueViewModel;

        public Medicamento(ProdutoServicoEmpresaDto produtoServicoEmpresaDto, bool empresaIsMatriz, Action<string> validarIdentificadores, ICestService cestService)
            : base(produtoServicoEmpresaDto, empresaIsMatriz, validarIdentificadores, cestService)
        {
            _medicamentoViewModel = new MedicamentoViewModel(ProdutoServicoEmpresaDto, EmpresaIsMatriz);
            _estoqueViewModel = new EstoqueMedicamentoViewModel(ProdutoServicoEmpresaDto);
            // The subscription is made before the tabs are added, on the same instances the tabs
            // will wrap.
            _medicamentoViewModel.AlterouClasseTerapeuticaEvent += _estoqueViewModel.OnAlterouClasseTerapeuticaEvent;
            // Medicines use PrecoMedicamentoViewModel instead of the PrecoProdutoViewModel used by
            // the other product types.
            AdicionarAba(new PrecoAbaViewModel(new PrecoMedicamentoViewModel(ProdutoServicoEmpresaDto, EmpresaIsMatriz)));
            AdicionarAba(new MedicamentoAbaViewModel(_medicamentoViewModel));
            AdicionarAba(new EstoqueAbaViewModel(_estoqueViewModel));
        }

        public override TipoProdutoServico Tipo { get { return TipoProdutoServico.Medicamento; } }

        public override void Dispose()
        {
            // Unsubscribes while both fields are still set and then lets the base clear the tab
            // list. Without this step the medicine model would keep holding a reference to the
            // stock model.
            _medicamentoViewModel.AlterouClasseTerapeuticaEvent -= _estoqueViewModel.OnAlterouClasseTerapeuticaEvent;
            base.Dispose();
        }
    }
}
