/*
 * Foreign identification type, sorted under Codigo 3 and edited with DocumentoBaseViewModel. It
 * overrides Sigla with the fixed value Id, and the factory adds it only for foreigners.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    // Concretização de TipoDocumento
    public class IdEstrangeiro : TipoDocumento
    {
        public override int Codigo => 3;

        public override string Sigla => "Id";

        public override string Descricao => "IdEstrangeiro - Passaporte ou Documento Legal";

        public override Type ViewModel => typeof (DocumentoBaseViewModel);
    }
}
