/*
 * Describes the Suframa document type with a fixed description and code 18, edited through the
 * shared DocumentoBaseViewModel, with the class name as its default abbreviation.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class Suframa : TipoDocumento
    {
        public override string Descricao => "Suframa - Superintendência da Zona Franca de Manaus";

        public override Type ViewModel => typeof(DocumentoBaseViewModel);

        public override int Codigo => 18;
    }
}
