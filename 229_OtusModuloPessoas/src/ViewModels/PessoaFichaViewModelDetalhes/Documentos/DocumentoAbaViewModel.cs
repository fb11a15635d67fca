/*
 * Defines the documents tab by passing the base class a fixed title, a subtitle listing document
 * kinds, and the supplied view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos
{
    public class DocumentoAbaViewModel : AbaAuxiliarViewModelBase
    {
        public DocumentoAbaViewModel(IViewModelDtoBase viewModel)
            : base("DOCUMENTOS", "CNPJ, CPF, RG, IE, CRM", viewModel)
        { }
    }
}
