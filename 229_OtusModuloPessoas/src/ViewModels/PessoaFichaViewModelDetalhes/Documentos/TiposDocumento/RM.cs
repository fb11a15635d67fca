/*
 * Municipal registration type, sorted under Codigo 4 with DocumentoBaseViewModel; the factory may
 * add it for both legal and natural persons.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class RM : TipoDocumento
    {
        public override int Codigo => 4;

        public override string Descricao => "RM - Registro Municipal";

        public override Type ViewModel => typeof(DocumentoBaseViewModel);
    }
}
