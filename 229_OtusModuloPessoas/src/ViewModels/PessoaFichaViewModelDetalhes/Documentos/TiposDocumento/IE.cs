/*
 * State registration type, sorted under Codigo 2. DocumentoUFViewModel lets a UF be chosen, and
 * the factory fills it from Ie.Uf.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    // Concretização de TipoDocumento
    public class IE : TipoDocumento
    {
        public override int Codigo => 2;

        public override string Descricao => "IE - Inscrição Estadual";

        public override Type ViewModel => typeof(DocumentoUFViewModel);
    }
}
