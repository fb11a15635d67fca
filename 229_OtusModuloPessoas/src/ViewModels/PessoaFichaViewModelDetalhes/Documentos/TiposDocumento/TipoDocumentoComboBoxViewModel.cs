/*
 * Builds the document-type choice list. A document without a type gets every available type with
 * the first selected, while a typed document is limited to its own type.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class TipoDocumentoComboBoxViewModel : Lista<TipoDocumento>
    {
        public TipoDocumentoComboBoxViewModel(Documento documento, IEnumerable<TipoDocumento> tiposDocumentosDisponiveis)
        {
            if (HelperObject.IsNull(documento.TipoDocumento))
            {
                this.Adicionar(tiposDocumentosDisponiveis);
                this.PosicionarNoPrimeiro();
                return;
            }

            // The list then holds only the document's current type, so another type cannot be
            // chosen.
            this.Adicionar(documento.TipoDocumento);
        }
    }
}
