/*
 * Lets the user look up a product and hand it back to the calling view. Adicionar is enabled while
 * the form exists and is valid. It asks the ConsultaProdutoFormulario for a
 * ProdutoServicoEmpresaDto, keeps it in _parametro and closes the view. When navigation returns,
 * OnParametroRetornado adds it under "ConsultaProduto" for the caller. Confirmation on close is
 * turned off in the constructor, on return and in Adicionar.
 */
using System;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.ProdutosServicos.ViewModels.ConsultasProdutos
{
    public class ProdutoServicoFichaConsultaViewModel : FichaBase<ProdutoServicoEmpresaDto, ConsultaProdutoViewModel>
    {
        private ProdutoServicoEmpresaDto _parametro;

        public ProdutoServicoFichaConsultaViewModel() : base("Consulta por código de barras")
        {
            AdicionarCommand = new DelegateCommand(Adicionar, PodeAdicionar);
            // The subscription is removed again in Dispose.
            ParametroRetornado += OnParametroRetornado;
            DisableConfirmOnClose();
        }

        private void OnParametroRetornado(object sender, NavigationContext navigationContext)
        {
            DisableConfirmOnClose();

            // When the view closes without Adicionar, nothing is added and the caller finds no
            // "ConsultaProduto" entry.
            if (!_parametro.IsNull())
                navigationContext.Parameters.Add("ConsultaProduto", _parametro);
        }

        private void Adicionar()
        {
            DisableConfirmOnClose();

            // If the cast or ObterProdutoServicoEmpresaDto throws, the exception is discarded.
            // _parametro keeps its earlier value and the view stays open.
            try
            {
                _parametro = ((ConsultaProdutoFormulario)Formulario).ObterProdutoServicoEmpresaDto();
                FecharView();
            }
            catch (Exception)
            {
                
            }
        }

        private bool PodeAdicionar()
        {
            return Formulario != null && Formulario.Valido;
        }

        public ICommand AdicionarCommand { get; set; }

        public override void Dispose()
        {
            // The handler is detached before the base cleanup runs.
            ParametroRetornado -= OnParametroRetornado;
            base.Dispose();
        }
    }
}
