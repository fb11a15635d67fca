/*
 * Form model for the accounting-file screen: it wraps the DTO and owns the shared view model on
 * which its single tab is built.
 */
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models.Icones;
using System.ComponentModel.DataAnnotations;

namespace Otus.Modulo.GeradorArquivosContabilidade.ViewModels
{
    public class GeradorArquivoContabilidadeFormulario : FormularioEntity<GeradorArquivoContabilidadeDto>
    {
        public GeradorArquivoContabilidadeFormulario(GeradorArquivoContabilidadeDto dto, IImpressaoRelatorioService impressaoRelatorioService) : base(dto)
        {
            // The view model is created before CriarAbas because the tab receives it in its
            // constructor.
            GeradorArquivoContabilidadeViewModel = new GeradorArquivoContabilidadeViewModel(impressaoRelatorioService);
            CriarAbas();
        }

        private void CriarAbas()
        {
            AdicionarProjetarAbas(new IAbaViewModelBase[]
            {
                new GeradorArquivoContabilidadeAbaViewModel(GeradorArquivoContabilidadeViewModel)
            });
        }

        /// <summary>
        /// Set once in the constructor; the tab keeps the instance it was given when it was
        /// created.
        /// </summary>
        public GeradorArquivoContabilidadeViewModel GeradorArquivoContabilidadeViewModel { get; protected set; }
    }
}
