/*
 * Lists label configurations and adds import and export of a single configuration as an XML file.
 * Import asks for a file, reads it through the XML file factory and adds the result as a new
 * entry. Export asks for a folder, writes the selected configuration there under its description,
 * then opens that folder in Explorer. Both catch any exception and show its message in a dialog.
 * The export command and the ExportarVisivel flag depend on whether a valid item is selected.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.Etiquetas.Views;

namespace Otus.Modulo.Etiquetas.ViewModels {
    public class EtiquetaConfiguracaoListaViewModel :
        ListaEntity
        <EtiquetaConfiguracaoDto, EtiquetaConfiguracaoViewModel, IEtiquetaConfiguracaoModuleService, Etiqueta> {
        public EtiquetaConfiguracaoListaViewModel(ISessao sessao, IEntityAtivos<EtiquetaConfiguracaoDto, IEtiquetaConfiguracaoModuleService> ativos
            , IEntityInativos<EtiquetaConfiguracaoDto, IEtiquetaConfiguracaoModuleService> inativos) :
            base(sessao, typeof (EtiquetaConfiguracaoFichaAdicionarView).Name,
                typeof(EtiquetaConfiguracaoFichaAtualizarView).Name, ativos, inativos) {

                ImportarCommand = new DelegateCommand(Importar, PodeImportar, true);
                ExportarCommand = new DelegateCommand(Exportar, PodeExportar, true);
        }

        protected override void SelecionadoOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs) {
            // Only a change of "Selecionado" refreshes ExportarVisivel; other property changes are
            // ignored.
            if (!propertyChangedEventArgs.PropertyName.Equals("Selecionado"))
                return;
            RaisePropertyChanged(() => ExportarVisivel);
        }

        private void Importar() {
            try {
                var arquivo = ObterArquivoImportacao();
                // The factory's current instance is replaced before Create, so Create returns a
                // file object bound to the chosen path.
                XmlFileFactory.SetCurrent(new XmlEtiquetaFileFactory(arquivo));
                var xmlFile = XmlFileFactory.Create();
                Adicionar(xmlFile.Read<EtiquetaConfiguracaoDto>());
            } catch (Exception ex) {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
        }

        private string ObterArquivoImportacao() {
            using (var janela = new OpenFileDialog()) {
                janela.DefaultExt = ".xml";
                janela.Filter = "Arquivos xml (*.xml)|*.xml";
                
                // Cancelling the dialog raises an exception, so Importar's catch shows the message
                // and nothing is added.
                if(janela.ShowDialog() != DialogResult.OK) 
                    throw new ApplicationException("Arquivo não foi informado!");

                return janela.FileName;
            }
        }

        private bool PodeImportar() {
            // Import is allowed under the same condition as adding an entry by hand.
            return PodeAdicionar();
        }

        private void Exportar() {
            try {
                var path = ObterDiretorioExportacao();
                // The file name is the selected item's description plus ".xml" inside the chosen
                // folder; for example, the description "Caixa" in folder D gives D\Caixa.xml.
                XmlFileFactory.SetCurrent(new XmlEtiquetaFileFactory(Path.Combine(path, $"{Itens.Selecionado.Descricao}.xml")));
                var xmlFile = XmlFileFactory.Create();
                xmlFile.Save(ObterDto());
                Process.Start("explorer.exe", path);
            } catch (Exception ex) {
                DialogoFactory.MostrarDialogoConfirma(ex.Message, false);
            }
        }

        /// <summary>
        /// Builds a new DTO holding only these six properties, read from the selected item's DTO;
        /// that DTO is what gets saved to the file.
        /// </summary>
        private EtiquetaConfiguracaoDto ObterDto() {
            var configuracao = new EtiquetaConfiguracaoDto();
            configuracao.Ativo = Itens.Selecionado.Dto.Ativo;
            configuracao.CodigoOrigemDado = Itens.Selecionado.Dto.CodigoOrigemDado;
            configuracao.Descricao = Itens.Selecionado.Dto.Descricao;
            configuracao.Pagina = Itens.Selecionado.Dto.Pagina;
            configuracao.Etiqueta = Itens.Selecionado.Dto.Etiqueta;
            configuracao.Campos = Itens.Selecionado.Dto.Campos;
            return configuracao;
        }

        private string ObterDiretorioExportacao() {
            using (var janela = new FolderBrowserDialog()) {                
                // Cancelling raises an exception, which Exportar catches and shows, so no file is
                // written.
                if (janela.ShowDialog() != DialogResult.OK)
                    throw new ApplicationException("Diretório não foi informado!");

                return janela.SelectedPath;
            }
        }

        private bool PodeExportar() {
            // Returns false when Itens is null, and otherwise returns whether the current
            // selection is valid.
            return Itens?.SelecionadoValido ?? false;
        }

        public bool ExportarVisivel
        {
            get { return PodeExportar(); }
        }

        public ICommand ImportarCommand { get; set; }

        public ICommand ExportarCommand { get; set; }
    }
}
