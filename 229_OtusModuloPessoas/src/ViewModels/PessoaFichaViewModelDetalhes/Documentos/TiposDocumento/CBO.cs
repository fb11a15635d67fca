/*
 * Prescriber document type listed under Codigo 22. DocumentosPrescritor.Obter returns it for
 * prescriber code 6, and its view model makes the UF mandatory.
 */
using System;
using Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.FichaDetalhes;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Documentos.TiposDocumento
{
    public class CBO : DocumentoPrescritor
    {
        public override string Descricao
        {
            get { return "CBO - Conselho Brasileiro de Oftalmologia"; }
        }

        public override Type ViewModel
        {
            get { return typeof(DocumentoValidaUFViewModel); }
        }

        public override int Codigo => 22;

        public override int CodigoDocumentoPrescritor => 6;
    }
}
