/*
 * Runs tax and product-registration maintenance for the configured company through
 * IManutencaoService, with one UI command per operation. Every command that reaches the service
 * does its work inside a BackgroundWorker. It sets MostrarProgressBar to Visible before starting
 * and back to Collapsed in the completion handler. Exceptions raised in DoWork come back as
 * args.Error and go to HelperException; otherwise a dialog is passed to DormirSync with 300. The
 * state of the company's address (UF IBGE code or UF object) and its Id are read from the shared
 * _configuracaoServidor at the moment each job runs. Exports write files to the user's desktop,
 * and imports write a result file there.
 */
using DevExpress.Mvvm.POCO;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Enum.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Constants;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Microsoft.Practices.ObjectBuilder2;
using Servidor.Infra.Interfaces;
using Servidor.Modulo.Configuracoes.Services;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    /// <summary>
    /// Maintenance screen's view model; Valido is fixed to true, so the base never sees this screen
    /// as invalid.
    /// </summary>
    public class ManutencaoTributacaoViewModel : ServicoViewModelBase<ConfiguracaoServidorDto>
    {
        /// <summary>
        /// Performs every data operation; this class only adds threading, files and dialogs around
        /// it.
        /// </summary>
        private readonly IManutencaoService _manutencaoService;
        /// <summary>
        /// Supplies the company whose Id and address UF drive the service calls; read inside
        /// DoWork, so a missing Empresa, address, Municipio or UF fails there and is reported as an
        /// error.
        /// </summary>
        private readonly Models.ConfiguracaoServidor _configuracaoServidor;

        public ManutencaoTributacaoViewModel(IManutencaoService manutencaoService, Models.ConfiguracaoServidor configuracaoServidor)
        {
            _manutencaoService = manutencaoService;
            _configuracaoServidor = configuracaoServidor;

            // Each command wraps a private method with no can-execute delegate, so the view can
            // invoke it at any time, including while an earlier run is still in progress.
            AtualizarDescricaoNcmNbsCommand = new DevExpress.Mvvm.DelegateCommand(AtualizarDescricaoNcmNbs);
            ExportarArquivoProdutosServicosCommand = new DevExpress.Mvvm.DelegateCommand(ExportarArquivoProdutosServicos);
            ImportarArquivoProdutosServicosCommand = new DevExpress.Mvvm.DelegateCommand(ImportarArquivoProdutosServicos);
            ExportarProdutosServicosAdvIntegraCommand = new DevExpress.Mvvm.DelegateCommand(ExportarProdutosServicosAdvIntegra);
            ImportarProdutosServicosAdvIntegraCommand = new DevExpress.Mvvm.DelegateCommand(ImportarProdutosServicosAdvIntegra);
            ReplicarTributacaoNaoContribuinteParaOutrosTiposDePessoaCommand = new DevExpress.Mvvm.DelegateCommand(ReplicarTributacaoNaoContribuinteParaOutrosTiposDePessoa);
            CorrelacionarNcmCommand = new DevExpress.Mvvm.DelegateCommand(CorrelacionarNcm);

            // Starts hidden; only the command methods below switch it on.
            MostrarProgressBar = Visibility.Collapsed;
        }

        /// <summary>
        /// Refreshes NCM/NBS descriptions for the company's state and company Id, then confirms
        /// with a dialog.
        /// </summary>
        private void AtualizarDescricaoNcmNbs()
        {
            MostrarProgressBar = Visibility.Visible;

            var background = new BackgroundWorker();

            background.DoWork += (sender, args) =>
            {
                _manutencaoService.AtualizarDescricaoNcmNbs(_configuracaoServidor.Empresa.EnderecoPrincipal.Municipio.UF.CodigoIbge, _configuracaoServidor.Empresa.Id);
            };

            background.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                // BackgroundWorker catches an exception thrown in DoWork and hands it here as
                // args.Error, so the success dialog is skipped and the error is shown instead.
                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error, "");
                    return;
                }
                DormirSync(300, () =>
                {
                    DialogoFactory.MostrarDialogoConfirma("Descrições atualizadas!");
                });
            };

            background.RunWorkerAsync();
        }

        /// <summary>
        /// Exports the company's products to a file in the desktop folder and offers to open that
        /// folder.
        /// </summary>
        private void ExportarArquivoProdutosServicos()
        {
            MostrarProgressBar = Visibility.Visible;

            // Captured before the worker starts so the completion message and explorer open the
            // same folder that DoWork writes to.
            var caminho = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var background = new BackgroundWorker();

            background.DoWork += (sender, args) =>
            {
                // The company Id is sent as a string here, while AtualizarDescricaoNcmNbs passes
                // it unconverted; the result goes through ToListEmptyWhenNull before Count is
                // read.
                var produtos = _manutencaoService.ObterProdutosParaExportarArquivo(_configuracaoServidor.Empresa.EnderecoPrincipal.Municipio.UF.CodigoIbge, _configuracaoServidor.Empresa.Id.ToStringEmptyWhenNull()).ToListEmptyWhenNull();
                if (produtos.Count == 0)
                {
                    // Throwing, rather than showing a dialog, routes the "no products" case
                    // through args.Error, so the user sees it as an error and no file is written.
                    throw new Exception("Nenhum produto foi encontrado.");
                }

                // The file is assembled in a fixed order: Criar, SetarCaminho, one Adicionar per
                // product, then Salvar. These are static calls, so they do not go through this
                // instance.
                ArquivoProdutosServicosService.Criar();
                ArquivoProdutosServicosService.SetarCaminho(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

                foreach (var produto in produtos)
                {
                    ArquivoProdutosServicosService.Adicionar(produto);
                }

                ArquivoProdutosServicosService.Salvar();
            };

            background.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error, "");
                    return;
                }
                DormirSync(300, () =>
                {
                    // Only a Yes answer starts explorer with the captured folder.
                    if (DialogoFactory.MostrarDialogoSimNao($"Arquivo gerado com sucesso em  {caminho}. Abrir o diretório?") == MessageBoxResult.Yes)
                    {
                        System.Diagnostics.Process.Start("explorer.exe", caminho);
                    }
                });
            };

            background.RunWorkerAsync();
        }

        /// <summary>
        /// Reads a product/service file, sends its records to the service with the company's UF
        /// object, and reports the outcome from the list it returns.
        /// </summary>
        private void ImportarArquivoProdutosServicos()
        {
            MostrarProgressBar = Visibility.Visible;

            var background = new BackgroundWorker();
            // Created outside DoWork so the completion handler can read what the worker added. It
            // is only read after DoWork has finished.
            var resultado = new List<RetornoInformacaoErro>();

            background.DoWork += (sender, args) =>
            {
                ArquivoRetornoProdutoServico arquivo;
                // A failure while reading the file shows a dialog from the worker thread and
                // returns normally. args.Error stays null and resultado stays empty, so the
                // completion handler then also shows the "no inclusion needed" message.
                try
                {
                    arquivo = ArquivoRetornoProdutoServico.Criar();
                }
                catch (Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma($"Erro no arquivo! {Environment.NewLine}{ex.Message}");
                    return;
                }

                // A null file skips the service call, which leaves resultado empty with the same
                // completion message.
                if (arquivo.IsNotNull())
                {
                    resultado.AddRange(_manutencaoService.AtualizarProdutoServico(arquivo.Registros, _configuracaoServidor.Empresa.EnderecoPrincipal.Municipio.UF));
                }
            };

            background.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error, "");
                    return;
                }
                DormirSync(300, () =>
                {
                    // An empty result means the service reported nothing, so no return file is
                    // written.
                    if (!resultado.Any())
                    {
                        DialogoFactory.MostrarDialogoConfirma("Nenhuma inclusão de tributação foi necessária. Campos atualizados.");
                        return;
                    }

                    // ArquivoRetorno.txt on the desktop is overwritten by each import and holds
                    // one line per returned entry's Informacao.
                    var caminho = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "ArquivoRetorno.txt");
                    File.WriteAllLines(caminho, resultado.Select(x => x.Informacao));

                    // One flagged entry is enough for the error message. For example, three
                    // entries with one IsErro give "Ocorreram erros"; all three clear gives the
                    // success text. The file is written in both cases.
                    if (resultado.Any(x => x.IsErro))
                    {
                        DialogoFactory.MostrarDialogoConfirma("Ocorreram erros ao importar. Verifique o arquivo " + caminho);
                        return;
                    }
                    DialogoFactory.MostrarDialogoConfirma("Cadastros atualizados com sucesso! Verifique o resultado no arquivo " + caminho);
                });
            };

            background.RunWorkerAsync();
        }

        /// <summary>
        /// Exports the same product list as ExportarArquivoProdutosServicos, but as a
        /// pipe-separated .csv. Its name is built from the company's CpfCnpj and Nome.
        /// </summary>
        private void ExportarProdutosServicosAdvIntegra()
        {
            MostrarProgressBar = Visibility.Visible;

            var caminho = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            var background = new BackgroundWorker();

            background.DoWork += (sender, args) =>
            {
                var produtos = _manutencaoService.ObterProdutosParaExportarArquivo(_configuracaoServidor.Empresa.EnderecoPrincipal.Municipio.UF.CodigoIbge, _configuracaoServidor.Empresa.Id.ToStringEmptyWhenNull()).ToListEmptyWhenNull();
                if (produtos.Count == 0)
                {
                    throw new Exception("Nenhum produto foi encontrado.");
                }

                var arquivo = new ArquivoFactory<ArquivoProdutoServicoAdvIntegra>();
                // The name depends on CpfCnpj and Nome, so two companies produce different files,
                // and a repeated export for one company targets the same name.
                arquivo.Arquivo.Nome = $"CNPJ_{_configuracaoServidor.Empresa.CpfCnpj}_RAZÃO SOCIAL_{_configuracaoServidor.Empresa.Nome}.csv";
                arquivo.Arquivo.CaminhoDoArquivo = caminho;

                foreach (var produto in produtos)
                {
                    // Each product DTO is mapped field by field through the builder. Note that
                    // produto.Cst feeds ComCstOuCsosn.
                    arquivo.Arquivo.AdicionarProdutoServicoAdvIntegra
                    (
                        ProdutoServicoAdvIntegra.Criar()
                        .ComIdProdutoServicoEmpresa(produto.Id)
                        .ComDescricao(produto.Descricao)
                        .ComCodigoBarras(produto.CodigoBarras)
                        .ComCfop(produto.Cfop)
                        .ComNcm(produto.Ncm)
                        .ComCest(produto.Cest)
                        .ComCstOuCsosn(produto.Cst)
                        .ComPercentualIcms(produto.PercentualIcms)
                        .ComCstCofins(produto.CstCofins)
                        .ComPercentualCofins(produto.PercentualCofins)
                        .ComCstPis(produto.CstPis)
                        .ComPercentualPis(produto.PercentualPis)
                        .ComCstIpi(produto.CstIpi)
                        .ComPercentualIpi(produto.PercentualIpi)
                        .ComCodigoNaturezaReceitaPis(produto.CodigoNaturezaReceitaPis)
                        .ComCodigoNaturezaReceitaCofins(produto.CodigoNaturezaReceitaCofins)
                        .Build()
                    );
                }
                // After Salvar, the file is read back from caminho plus Nome, which depends on
                // Salvar having written it to exactly that path.
                arquivo.Arquivo.Salvar();

                var lines = File.ReadAllLines(Path.Combine(caminho, arquivo.Arquivo.Nome)).ToList();
                // The header's 16 columns follow the order of the 16 builder calls above. If a
                // field is added or reordered in one place, the other must change with it or
                // columns will be mislabelled.
                lines.Insert(0, "IdProdutoServicoEmpresa|Descricao|Codigo Barras|CFOP|NCM|CEST|CST OU CSOSN|Aliq. ICMS|CST COFINS|Aliq. COFINS|CST PIS|Aliq. PIS|CST IPI|Aliq. IPI|Codigo Natureza Receita Pis|Codigo Natureza Receita Cofins");
                File.WriteAllLines(Path.Combine(caminho, arquivo.Arquivo.Nome), lines);
            };

            background.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error, "");
                    return;
                }
                DormirSync(300, () =>
                {
                    if (DialogoFactory.MostrarDialogoSimNao($"Arquivo gerado com sucesso em  {caminho}. Abrir o diretório?") == MessageBoxResult.Yes)
                    {
                        System.Diagnostics.Process.Start("explorer.exe", caminho);
                    }
                });
            };

            background.RunWorkerAsync();
        }

        /// <summary>
        /// Counterpart import for the AdvIntegra layout. It follows the same path as
        /// ImportarArquivoProdutosServicos, but uses RetornoInformacaoErroAdvIntegra entries and
        /// AtualizarProdutoServicoAdvIntegra.
        /// </summary>
        private void ImportarProdutosServicosAdvIntegra()
        {
            MostrarProgressBar = Visibility.Visible;

            var background = new BackgroundWorker();
            var resultado = new List<RetornoInformacaoErroAdvIntegra>();

            background.DoWork += (sender, args) =>
            {
                ArquivoRetornoProdutoServicoAdvIntegra arquivo;
                try
                {
                    // As in the other import, a read failure shows its dialog and returns
                    // normally, which leads to the "no inclusion needed" message in the completion
                    // handler.
                    arquivo = ArquivoRetornoProdutoServicoAdvIntegra.Criar();
                }
                catch (Exception ex)
                {
                    DialogoFactory.MostrarDialogoConfirma($"Erro no arquivo! {Environment.NewLine}{ex.Message}");
                    return;
                }

                // A null file ends DoWork with an empty resultado.
                if (arquivo.IsNull())
                {
                    return;
                }
                resultado.AddRange(_manutencaoService.AtualizarProdutoServicoAdvIntegra(arquivo.Registros, _configuracaoServidor.Empresa.EnderecoPrincipal.Municipio.UF));
            };

            background.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error, "");
                    return;
                }
                DormirSync(300, () =>
                {
                    if (!resultado.Any())
                    {
                        DialogoFactory.MostrarDialogoConfirma("Nenhuma inclusão de tributação foi necessária. Campos atualizados.");
                        return;
                    }

                    // The same ArquivoRetorno.txt as the other import, so whichever import ran
                    // last overwrites it.
                    var caminho = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "ArquivoRetorno.txt");
                    File.WriteAllLines(caminho, resultado.Select(x => x.Informacao));

                    if (resultado.Any(x => x.IsErro))
                    {
                        DialogoFactory.MostrarDialogoConfirma("Ocorreram erros ao importar. Verifique o arquivo " + caminho);
                        return;
                    }
                    DialogoFactory.MostrarDialogoConfirma("Cadastros atualizados com sucesso! Verifique o resultado no arquivo " + caminho);
                });
            };

            background.RunWorkerAsync();
        }

        /// <summary>
        /// Has the service copy non-contributor state taxation to the other person types; no
        /// company data is passed.
        /// </summary>
        private void ReplicarTributacaoNaoContribuinteParaOutrosTiposDePessoa()
        {
            MostrarProgressBar = Visibility.Visible;

            var background = new BackgroundWorker();

            background.DoWork += (sender, args) =>
            {
                _manutencaoService.ReplicarTributacaoNaoContribuinteParaOutrosTiposDePessoa();
            };

            background.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                if (args.Error != null)
                {
                    HelperException.ShowLastException(args.Error, "");
                    return;
                }
                DormirSync(300, () =>
                {
                    DialogoFactory.MostrarDialogoConfirma("Tributações estaduais atualizadas!");
                });
            };

            background.RunWorkerAsync();
        }

        /// <summary>
        /// Re-maps product NCMs through the service after two dialogs on the UI thread. The
        /// progress bar only appears once both are answered.
        /// </summary>
        private void CorrelacionarNcm()
        {
            // Any answer other than Yes cancels before anything runs.
            if (DialogoFactory.MostrarDialogoSimNao("Atenção! É recomendado realizar um backup da base de dados antes de prosseguir, uma vez que este processo é irreversível. Deseja continuar?") != MessageBoxResult.Yes)
            {
                return;
            }

            // The combo lists three rules for an old NCM that matches several current codes. The
            // selected pair's Value text, not its numeric key, is what CorrelacionarNcms receives;
            // for example, picking key 3 sends "Manter o atual NCM".
            var procedimentoAAdotarEmCasoDeVariosResultados = DialogoFactory.MostrarDialogoComboBox<KeyValuePair<int, string>>("Em caso do NCM antigo ter relação com mais de um código atual. O que deve ser feito:", "Atenção!", new Dictionary<int, string>()
            {
                { 1, "Assumir o primeiro NCM correlativo" },
                { 2, "Assumir o último NCM correlativo" },
                { 3, "Manter o atual NCM" },
            }, "Value", true);
            // An empty Value ends the command here, before the progress bar is shown or the worker
            // is created.
            if (procedimentoAAdotarEmCasoDeVariosResultados.IsNull() || string.IsNullOrEmpty(procedimentoAAdotarEmCasoDeVariosResultados.Value))
            {
                return;
            }

            MostrarProgressBar = Visibility.Visible;

            var background = new BackgroundWorker();

            background.DoWork += (sender, args) =>
            {
                var retorno = _manutencaoService.CorrelacionarNcms(procedimentoAAdotarEmCasoDeVariosResultados.Value);
                // Zero changed products is raised as an exception, so the completion handler shows
                // it as an error and no correlation file is created.
                if (retorno.Count == 0)
                {
                    throw new Exception("Nenhum produto precisou de alteração.");
                }

                // Follows the same Criar, SetarCaminho, Adicionar, Salvar order as the product
                // export, writing into the desktop folder.
                ArquivoCorrelacaoNcmService.Criar();
                ArquivoCorrelacaoNcmService.SetarCaminho(Environment.GetFolderPath(Environment.SpecialFolder.Desktop));

                foreach (var item in retorno)
                {
                    ArquivoCorrelacaoNcmService.Adicionar(item);
                }
                ArquivoCorrelacaoNcmService.Salvar();

                // Unlike the other commands, the success dialog is shown from DoWork itself. Its
                // path text names ArquivoCorrelacaoNcm.txt in the desktop folder.
                DialogoFactory.MostrarDialogoConfirma("Correlacionamentos de NCMs concluído! Verifique os produtos onde o NCM teve relação com mais de um código atual no arquivo " + string.Format("{0}", Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Desktop), "ArquivoCorrelacaoNcm.txt")));
            };

            // Only hides the bar and reports errors, because the success message has already been
            // shown inside DoWork.
            background.RunWorkerCompleted += (sender, args) =>
            {
                MostrarProgressBar = Visibility.Collapsed;
                var error = args.Error;
                if (error != null)
                {
                    HelperException.ShowLastException(error, "");
                    return;
                }
            };

            background.RunWorkerAsync();
        }

        /// <summary>
        /// Bound by the view. Every command sets it Visible when work starts and Collapsed in its
        /// completion handler; the value goes through the base class's GetProperty and SetProperty.
        /// </summary>
        public Visibility MostrarProgressBar
        {
            get { return GetProperty(() => MostrarProgressBar); }
            set { SetProperty(() => MostrarProgressBar, value); }
        }

        /// <summary>
        /// Assigned once in the constructor; the public setters would let other code replace a
        /// command after construction.
        /// </summary>
        public System.Windows.Input.ICommand AtualizarDescricaoNcmNbsCommand { get; set; }

        public System.Windows.Input.ICommand ExportarArquivoProdutosServicosCommand { get; set; }

        public System.Windows.Input.ICommand ImportarArquivoProdutosServicosCommand { get; set; }

        public System.Windows.Input.ICommand ExportarProdutosServicosAdvIntegraCommand { get; set; }

        public System.Windows.Input.ICommand ImportarProdutosServicosAdvIntegraCommand { get; set; }

        public System.Windows.Input.ICommand ReplicarTributacaoNaoContribuinteParaOutrosTiposDePessoaCommand { get; set; }

        public System.Windows.Input.ICommand CorrelacionarNcmCommand { get; set; }

        public override bool Valido => true;
    }
}
