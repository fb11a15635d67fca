/*
 * Prescriber document type for nursing registration, listed under Codigo 17.
 * DocumentosPrescritor.Obter returns it for prescriber code 2, and its UF must be filled in.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class COREN : DocumentoPrescritor
    {
        public override string Descricao
        {
            get { return "COREN - Conselho Regional de Enfermagem"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoValidaUFViewModel); }
        }

        public override int Codigo => 17;

        public override int CodigoDocumentoPrescritor => 2;
    }
}
