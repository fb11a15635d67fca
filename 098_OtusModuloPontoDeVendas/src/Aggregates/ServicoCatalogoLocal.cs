/*
 * Catalog entry for a service that hands selling to an inner ServicoLocal, built from the same
 * selector and company record with an empty search text.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Servicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Helpers;
using Otus.Modulo.PontoDeVendas.ViewModels;
using Otus.Modulo.PontoDeVendas.ViewModels.Paineis;
using System.Windows;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class ServicoCatalogoLocal : ProdutoServicoCatalogoLocal
    {
        private readonly ServicoLocal _servicoLocal;

        public ServicoCatalogoLocal(Seletor<IPainel> seletor, ProdutoServicoEmpresa produtoServicoEmpresa)
            : base(seletor, produtoServicoEmpresa)
        {
            // The as cast yields null for a record that is not a ServicoEmpresa, and the
            // ServicoLocal constructor reads that record at once.
            _servicoLocal = new ServicoLocal(seletor, produtoServicoEmpresa as ServicoEmpresa, string.Empty);
        }

        /// <summary>
        /// capturouPeso is not forwarded. The inner service's configuration checks and dialogs
        /// decide whether anything is sold.
        /// </summary>
        public override void Vender(decimal quantidade, bool capturouPeso = false)
        {
            _servicoLocal.Vender(quantidade);
        }
    }
}
