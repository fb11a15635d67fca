/*
 * Lists Scanntech promotions through active and inactive sources, with add and update sheets
 * opened by view name. Two commands ask the module service to fetch promotions from Scanntech or
 * to remove all of them. Both calls run asynchronously through a service channel. On failure the
 * last exception is shown; on success the user is told to repeat the search.
 */
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.PromocoesScanntech.Views;

namespace Otus.Modulo.PromocoesScanntech.ViewModels
{
    public class PromocaoScanntechListaViewModel : ListaReferenciaAtualizar<PromocaoScanntechDto, PromocaoScanntechViewModel, IPromocaoScanntechModuleService, PromocaoScanntech>
    {
        public PromocaoScanntechListaViewModel(ISessao sessao, IWService service, IEntityAtivos<PromocaoScanntechDto, IPromocaoScanntechModuleService> ativos, IEntityInativos<PromocaoScanntechDto, IPromocaoScanntechModuleService> inativos)
            : base(sessao, typeof(PromocaoScanntechFichaAdicionarView).Name, typeof(PromocaoScanntechFichaAtualizarView).Name, service, ativos, inativos)
        {
            ObterPromocoesScanntechCommand = new DelegateCommand(ObterPromocoesScanntech);
            RemoverPromocoesScanntechCommand = new DelegateCommand(RemoverPromocoesScanntech);
        }

        /// <summary>
        /// Adding returns true only for an administrator session that also holds the Adicionar
        /// permission on PromocaoScanntech.
        /// </summary>
        protected override bool PodeAdicionar() => DadosSistema.IsAdministrador && DadosSistema.VerificarPermissao<PromocaoScanntech, Adicionar>();

        private void ObterPromocoesScanntech()
        {
            // Without valid Scanntech credentials in the general configuration, the user is shown
            // where to set them and no request is sent.
            if (!DadosSistema.ConfiguracaoDto.Geral.ScanntechValido)
            {
                DialogoFactory.MostrarDialogoConfirma("Credenciais não informadas!\nPara configurar acesse Auxiliares > Configurações > Geral > Clube de promoções - Scanntech");
                return;
            }

            DadosSistema.GetService().Canal<IPromocaoScanntechModuleService>(async service =>
            {
                // ContinueWith runs once the request ends, whether or not it succeeded. A faulted
                // task shows the exception and skips the success message.
                await service.ObterPromocoesScanntech().ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }
                    DialogoFactory.MostrarDialogoConfirma("Promoções obtidas com sucesso. Refaça a pesquisa!");
                });
            });
        }

        private void RemoverPromocoesScanntech()
        {
            // Removal affects every promotion, so it proceeds only on an explicit Yes. Any other
            // answer does nothing.
            var resultado = DialogoFactory.MostrarDialogoSimNao("Tem certeza que deseja remover todas as promoções?");
            if (resultado == System.Windows.MessageBoxResult.Yes)
            {
                DadosSistema.GetService().Canal<IPromocaoScanntechModuleService>(async service =>
            {
                await service.RemoverPromocoesScanntech().ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }
                    DialogoFactory.MostrarDialogoConfirma("Promoções removidas com sucesso. Refaça a pesquisa!");
                });
            });
            }
        }

        public ICommand ObterPromocoesScanntechCommand { get; set; }

        public ICommand RemoverPromocoesScanntechCommand { get; set; }
    }
}
